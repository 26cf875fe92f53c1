using System;
using System.Net;
using OutlookAddIn2.Properties;

namespace OutlookAddIn2
{
    /// <summary>
    /// Готовит запрос к серверу бронирования: метод и JSON в заголовках.
    /// </summary>
    public class RequestHeader
    {
        // Запрос с заголовком авторизации из настроек (если он задан)
        public HttpWebRequest NewRequest(Uri uri, string method)
        {
            var request = NewRequestNoHeadersAuthorization(uri, method);
            if (!string.IsNullOrEmpty(Settings.Default.defaultAuthorization))
                request.Headers[HttpRequestHeader.Authorization] = Settings.Default.defaultAuthorization;
            return request;
        }

        // Запрос без авторизации: до входа в систему (OTP-код, настройки)
        public HttpWebRequest NewRequestNoHeadersAuthorization(Uri uri, string method)
        {
            var request = (HttpWebRequest)WebRequest.Create(uri);
            request.Method = method;
            request.ContentType = "application/json";
            request.Accept = "application/json";
            return request;
        }
    }
}
