/*
 * Looks up the booking server address for a domain name with one blocking GET to the license
 * server, and returns it through the ref parameter with a trailing slash. Every failure ends in
 * one catch instead of escaping: a network error, an HTTP error status that GetResponse throws, or
 * JSON without serverUrl.
 */
using System;
using System.IO;
using System.Net;
using System.Web.Script.Serialization;

namespace OutlookAddIn2
{
    /// <summary>
    /// GET-запросы к серверу лицензий (SaaS).
    /// </summary>
    public class RestGet
    {
        // Ответ сервера лицензий об экземпляре сервиса
        public class SaaSInstanceRoot
        {
            public string serverUrl;
        }

        /// <summary>
        /// Находит адрес сервера бронирования по доменному имени. При любой ошибке
        /// errorRest.Status = true, а serverUrl остаётся пустым.
        /// </summary>
        public void GetSaaSServerUrl(string licenseServerUrl, string domainName, ref string serverUrl, ref ErrorRestRoot errorRest)
        {
            serverUrl = string.Empty;
            try
            {
                // No separator is inserted, so licenseServerUrl must already end where domainName
                // should follow.
                var request = (HttpWebRequest)WebRequest.Create(new Uri(licenseServerUrl + domainName));
                request.Method = "GET";
                request.Accept = "application/json";
                string text;
                using (var response = (HttpWebResponse)request.GetResponse())
                using (var reader = new StreamReader(response.GetResponseStream()))
                    text = reader.ReadToEnd();

                var instance = new JavaScriptSerializer().Deserialize<SaaSInstanceRoot>(text);
                if (string.IsNullOrEmpty(instance?.serverUrl))
                    throw new WebException(LocalizationTools.ErrorStringJsonDeserializeError);
                serverUrl = instance.serverUrl.EndsWith("/") ? instance.serverUrl : instance.serverUrl + "/";
            }
            catch (Exception)
            {
                serverUrl = string.Empty;
                // errorRest must not be null, and Status is only ever set to true here, never
                // reset on success.
                errorRest.Status = true;
            }
        }
    }
}
