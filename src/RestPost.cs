using System;
using System.Net;
using System.Text;
using System.Web.Script.Serialization;
using Microsoft.Office.Interop.Outlook;
using Newtonsoft.Json;
using OutlookAddIn2.Properties;
using Exception = System.Exception;

namespace OutlookAddIn2
{
    public class RestPost
    {
        /// <summary>
        /// Попытка использования REST POST запроса метода rest/outlookPluginAuthorizationGetTokenByEmail
        /// </summary>
        /// <param name="serverUrl">URL головного </param>
        /// <param name="userMail">Введеные пользователем данные</param>
        /// <param name="lc">Локаль</param>
        /// <param name="successResponse">Объект в который может быть десериализован REST ответ в случае успеха </param>
        /// <param name="failResponse">Объект в который может быть десериализован REST ответ в случае если code=400</param>
        /// <param name="response">Результат который приходит от сервера</param>
        public void GetTokenByEmail(string serverUrl, string userMail, string lc,
            ref PostGetSuccessResponse successResponse, ref PostFAILURERoot failResponse, ref string response)
        {
            //инициализация Url-адресса
            var uri = new Uri(serverUrl + "rest/outlookPluginAuthorizationGetTokenByEmail");
            // NewRequest is the variant the booking calls use, while the one-time-code calls use
            // NewRequestNoHeadersAuthorization; only the name shows the difference, so check
            // RequestHeader before swapping one for the other.
            HttpWebRequest request = new RequestHeader().NewRequest(uri, "POST");
            //тело запроса
            var localeAndMail = new LocaleAndMail()
            {
                locale = lc,
                email = userMail.ToLower()
            };

            // создаем Json
            var jsonString = JsonConvert.SerializeObject(localeAndMail);
            // ContentLength must match the bytes written below. ASCII encoding turns every
            // character into exactly one byte, so the string length equals the byte count. Any
            // character outside ASCII, such as a Cyrillic letter in the e-mail or locale, is sent
            // as '?'.
            request.ContentLength = jsonString.Length;
            // This must use the same single-byte-per-character encoding that the ContentLength
            // above assumes. Switching to UTF-8 without recomputing the length from the byte array
            // would send a body whose length disagrees with the header whenever non-ASCII text is
            // present.
            var data = Encoding.ASCII.GetBytes(jsonString);

            try
            {
                // The body has to be written and the stream closed before GetResponse is called.
                // HttpWebRequest only sends a POST once the declared ContentLength bytes have been
                // supplied.
                var stream = request.GetRequestStream();
                stream.Write(data, 0, data.Length);
                stream.Close();

                // GetResponse throws a WebException for 4xx and 5xx codes, so those never reach
                // the status check below. That check only turns other non-200 success codes, such
                // as 201 or 204, into an error whose message is the numeric code, for example
                // "204".
                var httpWebResponse = (HttpWebResponse)request.GetResponse();
                //получаем ответ REST сервера
                var responseStream = httpWebResponse.GetResponseStream();
                //если ответ не 200 значит произошла ошибка и мы ее выводим.
                if (httpWebResponse.StatusCode != HttpStatusCode.OK)
                    throw new WebException(((int)httpWebResponse.StatusCode).ToString());
                //если потмо ответа пуст, то ошибка
                if (responseStream == null)
                    throw new WebException(HttpWebResponseGetResponseStreamIsnull);

                //читаем ответ
                var reader = new System.IO.StreamReader(responseStream);
                // The raw body is kept in response even if deserialization fails next. A
                // successful call leaves the server JSON there, and a failed call overwrites it
                // with the exception message.
                var readerString = reader.ReadToEnd();
                response = readerString;
                // десериализовываем его
                var javaScriptSerializer = new JavaScriptSerializer();
                // A parse failure is rethrown as a WebException so the single catch below handles
                // it. That WebException carries no Response, so it falls into the branch that
                // keeps only the localized message.
                try {
                    successResponse = javaScriptSerializer.Deserialize<PostGetSuccessResponse>(readerString); 
                }
                catch(Exception)  {
                    throw new WebException(LocalizationTools.ErrorStringJsonDeserializeError);
                }
                
             }
            catch (WebException webException)
            {
                // From here on, response holds the exception text rather than a server body. It
                // becomes RESULT_FAILURE whenever the error body cannot be read or parsed.
                response = webException.Message;
                //проверяем вернул ли REST ответ что-нибудь
                var httpWebResponse = (HttpWebResponse)webException.Response;
                // This stays unassigned unless the body is read, and every path that fails to read
                // it returns before the parse step that uses it.
                string errorString;
                try
                {
                    //читаем тело ответа
                    if (httpWebResponse != null)
                    {
                        // The header value and status code are read but not used in this method.
                        // They also fail over to the catch below if the response is not an
                        // HttpWebResponse.
                        var headerApiError= httpWebResponse.Headers["X-API-ERROR"];

                        var responceCode = 
                            (int) ((HttpWebResponse) webException.Response).StatusCode;
                        // A null response stream turns into InvalidOperationException, which is
                        // caught below and handled like any other unreadable error body.
                        using (var streamReader = new System.IO.StreamReader(webException.Response.GetResponseStream()
                                                                      ?? throw new InvalidOperationException()))
                        {
                            errorString = streamReader.ReadToEnd();
                        }
                    }
                    else
                    {
                        // A rethrow with no server response, such as a timeout, DNS failure or one
                        // of the WebExceptions raised above, lands in the outer catch so the
                        // caller gets only the message.
                        throw;
                    }
                }
                catch
                {
                    // This is the only exit that skips parsing the error body. The caller then
                    // sees RESULT_FAILURE as the exception message, with no error code.
                    failResponse = new PostFAILURERoot {RESULT_FAILURE = response};
                    return;
                }
                //если REST ответ не перустый, значит скорее его сформировал НАШ сервер, так что выводим текст.
                try
                {
                    //если нам нечего было сериализовать выводим exception.message поскольку нашего результата fault нет.
                    var javaScriptSerializer = new JavaScriptSerializer();
                    // An empty or non-JSON error body, such as an HTML page from a proxy, throws
                    // here and falls back to the message. A JSON "null" body makes failResponse
                    // null instead, because the serializer returns null for it without throwing.
                    failResponse = javaScriptSerializer.Deserialize<PostFAILURERoot>(errorString);
                }
                catch
                {
                    failResponse = new PostFAILURERoot { RESULT_FAILURE = response };
                }
            }
        }


        /// <summary>
        /// This is shared as the message text for a missing response stream.
        /// </summary>
        private const string HttpWebResponseGetResponseStreamIsnull =
            "httpWebResponse.GetResponseStream() is null";

        /// <summary>
        /// This is the message used when checkAuthUserCode answers 200 but without a usable uuid or
        /// labelId. The caller receives it through response and RESULT_FAILURE.
        /// </summary>
        private const string ResponceCheckAuthUserCodeError = "ResponceCheckAuthUserCodeError";

        /// <summary>
        /// Попытка использования REST POST запроса метода /rest/getAuthUserCode
        /// </summary>
        /// <param name="userMail">Введеные пользователем данные</param>
        /// <param name="successResponse">Объект в который может быть десериализован REST ответ в случае успеха </param>
        /// <param name="failResponse">Объект в который может быть десериализован REST ответ в случае если code=400</param>
        /// <param name="response">Результат который приходит от сервера</param>
        public void GetOtpCode(string serverUrl, string userMail, ref PostGetSuccessResponse successResponse, ref PostFAILURERoot failResponse, ref string response)
        {
            //инициализация Url-адресса
            var uri = new Uri(serverUrl + "rest/getAuthUserCode");
            //создание запроса
            HttpWebRequest request = new RequestHeader().NewRequestNoHeadersAuthorization(uri, "POST");
            //тело запроса
            var bodyGetAuthUserCode = new BodyGetAuthUserCode()
            {
                authKeyType = "EMAIL",
                authKey = userMail.ToLower(),
                deviceId = "test_api_dummy_device",
                deviceOs = "OUTLOOK_PLUGIN"
            };

            // создаем Json
            var jsonString = JsonConvert.SerializeObject(bodyGetAuthUserCode);
            // The same one-byte-per-character rule as in GetTokenByEmail applies. The lower-cased
            // e-mail is the only user text in this body.
            request.ContentLength = jsonString.Length;
            // Characters outside ASCII in the address become '?', so such an address reaches the
            // server altered.
            var data = Encoding.ASCII.GetBytes(jsonString);
            // On every failure path this method fills failResponse and returns normally. Callers
            // tell success from failure by which ref object was set.
            try
            {
                // The body must be fully written and the stream closed before GetResponse,
                // otherwise the request is not sent.
                var stream = request.GetRequestStream();
                stream.Write(data, 0, data.Length);
                stream.Close();

                //получаем ответ REST сервера
                var httpWebResponse = (HttpWebResponse)request.GetResponse();
                // The stream is taken before the status check. For any non-200 status it is
                // abandoned when the exception below is thrown.
                var responseStream = httpWebResponse.GetResponseStream();
                //если ответ не 200 значит произошла ошибка и мы ее выводим.
                if (httpWebResponse.StatusCode != HttpStatusCode.OK)
                    throw new WebException(((int)httpWebResponse.StatusCode).ToString());
                //если потмо ответа пуст, то ошибка
                if (responseStream == null)
                    throw new WebException(HttpWebResponseGetResponseStreamIsnull);

                //читаем ответ
                var reader = new System.IO.StreamReader(responseStream);
                // The raw JSON is returned to the caller through response before parsing, so it is
                // still available if parsing succeeds but the content is unexpected.
                var readerString = reader.ReadToEnd();
                // On success, response carries the server JSON. The catch below replaces it with
                // the exception text.
                response = readerString;

                // десериализовываем его
                var javaScriptSerializer = new JavaScriptSerializer();
                // Only parse errors are converted here, into a WebException with a localized
                // message and no Response attached.
                try
                {
                    successResponse = javaScriptSerializer.Deserialize<PostGetSuccessResponse>(readerString);
                }
                catch (Exception)
                {
                    // Because this WebException has no Response, it is reported through the
                    // message-only path below.
                    throw new WebException(LocalizationTools.ErrorStringJsonDeserializeError);
                }
            }
            catch (WebException webException)
            {
                // The exception message is what callers see if the error body cannot be read or
                // parsed.
                response = webException.Message;
                //проверяем вернул ли REST ответ что-нибудь
                var httpWebResponse = (HttpWebResponse)webException.Response;
                // This is assigned only when the error body is read successfully; the other paths
                // return first.
                string errorString;
                try
                {
                    //читаем тело ответа
                    if (httpWebResponse != null)
                    {
                        // The header and code are unused here. An exception while reading them
                        // still routes to the message-only fallback.
                        var headerApiError = httpWebResponse.Headers["X-API-ERROR"];

                        var responceCode =
                            (int)((HttpWebResponse)webException.Response).StatusCode;
                        // A null stream becomes InvalidOperationException, which the bare catch
                        // below absorbs.
                        using (var streamReader = new System.IO.StreamReader(webException.Response.GetResponseStream()
                                                                               ?? throw new InvalidOperationException()))
                        {
                            // The whole error body is read, because a server-side error JSON is
                            // expected in it.
                            errorString = streamReader.ReadToEnd();
                        }
                    }
                    else
                    {
                        // A missing Response, as with network failures or the self-thrown
                        // exceptions above, is turned into the message-only fallback.
                        throw;
                    }
                }
                catch
                {
                    // RESULT_FAILURE carries the exception message; no ERROR_CODE is set on this
                    // path.
                    failResponse = new PostFAILURERoot { RESULT_FAILURE = response };
                    // The method returns here so the parse step never sees an unassigned
                    // errorString.
                    return;
                }
                //если REST ответ не перустый, значит скорее его сформировал НАШ сервер, так что выводим текст.
                try
                {
                    //если нам нечего было сериализовать выводим exception.message поскольку нашего результата fault нет.
                    var javaScriptSerializer = new JavaScriptSerializer();
                    // A JSON error body replaces failResponse wholesale, so fields the server
                    // omits stay at their defaults.
                    failResponse = javaScriptSerializer.Deserialize<PostFAILURERoot>(errorString);
                }
                catch
                {
                    // An unparsable error body falls back to the exception message, the same as
                    // when no body could be read.
                    failResponse = new PostFAILURERoot { RESULT_FAILURE = response };
                }
            }
        }

        /// <summary>
        /// Попытка обращения к Rest Api по адресу POST rest/checkAuthUserCode
        /// </summary>
        /// <param name="otpCode">Веедеынный otp код</param>
        /// <param name="successResponse">Объект в который может быть десериализован REST ответ в случае успех</param>
        /// <param name="failResponse">Объект в который может быть десериализован REST ответ в случае если code=400</param>
        /// <param name="response">Результат который приходит от сервера</param>
        /// <returns>или вернетеся tokenUUID и labelId и это запишется в Settings.Default или будет Exception</returns>
        public void CheckOtpCode(string otpCode, ref PostGetSuccessResponse successResponse, ref PostFAILURERoot failResponse, ref string response)
        {
            //инициализация Url-адресса
            var uri = new Uri(Settings.Default.defaultUrlServer + "rest/checkAuthUserCode");
            //содание запроса
            HttpWebRequest request = new RequestHeader().NewRequestNoHeadersAuthorization(uri, "POST");
            //тело запроса
            var bodyCheckAuthUserCode = new BodyCheckAuthUserCode()
            {
                authKeyType = "EMAIL",
                authKey = Settings.Default.defaultMail.ToLower(),
                authCode = otpCode,
                deviceId = "test_api_dummy_device",
                deviceOs = "OUTLOOK_PLUGIN"
            };

            // создаем Json
            var jsonString = JsonConvert.SerializeObject(bodyCheckAuthUserCode);
            // The byte count equals the character count only because ASCII encoding yields one
            // byte per character. This body includes the stored e-mail and the typed code.
            request.ContentLength = jsonString.Length;
            // Non-ASCII characters in the code or address are sent as '?'.
            var data = Encoding.ASCII.GetBytes(jsonString);
            // Any failure, including a 200 reply without uuid or labelId, ends in the catch below.
            // The settings are then left untouched.
            try
            {
                // The body must be written and closed before the response is requested.
                var stream = request.GetRequestStream();
                stream.Write(data, 0, data.Length);
                stream.Close();

                //получаем ответ REST сервера
                var httpWebResponse = (HttpWebResponse)request.GetResponse();
                // The response stream is obtained before the status check and is not read when the
                // status is not 200.
                var responseStream = httpWebResponse.GetResponseStream();
                //если ответ не 200 значит произошла ошибка и мы ее выводим.
                if (httpWebResponse.StatusCode != HttpStatusCode.OK)
                    throw new WebException(((int)httpWebResponse.StatusCode).ToString());
                //если потмо ответа пуст, то ошибка
                if (responseStream == null)
                    throw new WebException(HttpWebResponseGetResponseStreamIsnull);

                //читаем ответ
                var reader = new System.IO.StreamReader(responseStream);
                // The raw JSON is exposed to the caller before validation, so on a 200 reply that
                // is then rejected the catch still replaces it with the error message.
                var readerString = reader.ReadToEnd();
                // It is overwritten by the exception message if the reply fails validation below.
                response = readerString;

                // десериализовываем его
                var javaScriptSerializer = new JavaScriptSerializer();
                // This is a separate type from PostGetSuccessResponse; only this call reads uuid
                // and labelId.
                ResponceCheckAuthUserCode responseCheckAuthUserCode;
                try {
                    // Parse errors surface as a message-only WebException through the catch below.
                    responseCheckAuthUserCode = javaScriptSerializer.Deserialize<ResponceCheckAuthUserCode>(readerString);
                }
                catch(Exception)  {
                    throw new WebException(LocalizationTools.ErrorStringJsonDeserializeError);
                }

                //если в ответе нет uuid или labelId значит ошибка
                if (responseCheckAuthUserCode == null || responseCheckAuthUserCode.uuid == null || responseCheckAuthUserCode.labelId == 0 || String.IsNullOrEmpty(responseCheckAuthUserCode.uuid.Trim()))
                    throw new WebException(ResponceCheckAuthUserCodeError);
                //заполняем Settings
                Settings.Default.defaultLabelId = responseCheckAuthUserCode.labelId;
                // The settings are written only after every check above passes, so a rejected
                // reply never overwrites a previously stored token. A labelId of 0 counts as
                // missing.
                Settings.Default.defaultTokenUUID = responseCheckAuthUserCode.uuid;
                // This flag together with the stored token is what marks the session as signed in
                // for later runs.
                Settings.Default.isLoginByDefaultTokenUUID = true;
                // The settings are saved before LogIn is set, so the persisted state is in place
                // before the in-memory sign-in flag changes.
                Settings.Default.Save();
                //помечаем что мы вошли с учетной записью пользователя
                LogIn.Value = true;
            }
            catch (WebException webException)
            {
                // On failure, LogIn and the settings are not touched. Only response and
                // failResponse change.
                response = webException.Message;
                //проверяем вернул ли REST ответ что-нибудь
                var httpWebResponse = (HttpWebResponse)webException.Response;

                // This is assigned only when the error body is read; the unread case returns
                // before it is used.
                string errorString;
                // A missing Response, including the ResponceCheckAuthUserCodeError thrown above,
                // goes to the message-only fallback.
                try
                {
                    //читаем тело ответа
                    if (httpWebResponse != null)
                    {
                        // The header and status code are unused here.
                        var headerApiError = httpWebResponse.Headers["X-API-ERROR"];

                        // The cast repeats the one above and also fails over to the catch if
                        // Response is not HTTP.
                        var responceCode =
                            (int)((HttpWebResponse)webException.Response).StatusCode;
                        // A null stream is turned into an exception so the bare catch handles it.
                        using (var streamReader = new System.IO.StreamReader(webException.Response.GetResponseStream()
                                                                               ?? throw new InvalidOperationException()))
                        {
                            // The error body is read to the end for the JSON parse below.
                            errorString = streamReader.ReadToEnd();
                        }
                    }
                    else
                    {
                        // The rethrow is caught immediately by the bare catch below.
                        throw;
                    }
                }
                catch
                {
                    // When the reply was 200 but lacked a token, the caller sees
                    // ResponceCheckAuthUserCodeError here.
                    failResponse = new PostFAILURERoot { RESULT_FAILURE = response };
                    // The method returns early so errorString is never read unassigned.
                    return;
                }

                //если REST ответ не перустый, значит скорее его сформировал НАШ сервер, так что выводим текст.
                try
                {
                    //если нам нечего было сериализовать выводим exception.message поскольку нашего результата fault нет.
                    var javaScriptSerializer = new JavaScriptSerializer();
                    // A JSON "null" body yields a null failResponse without throwing.
                    failResponse = javaScriptSerializer.Deserialize<PostFAILURERoot>(errorString);
                }
                catch
                {
                    // An unparsable body falls back to the exception message.
                    failResponse = new PostFAILURERoot { RESULT_FAILURE = response };
                }
            }
        }


        /// <summary>
        /// Попытка обращения к Rest Api по адресу POST rest/outlookPluginGetSupportContacts
        /// </summary>
        /// <param name="successResponse">Объект в который может быть десериализован REST ответ в случае успех</param>
        /// <param name="failResponse">Объект в который может быть десериализован REST ответ в случае если code=400</param>
        /// <param name="email">Почта на которую производится отправка лог файла</param>
        public void GetOutlookPluginGetSupportContacts(ref PostGetSuccessResponseOutlookPluginGetSupportContacts
                                                           successResponse,
                                                       ref PostFAILURERoot failResponse, ref string email)
        {
            //инициализация Url-адресса
            var uri = new Uri(Settings.Default.defaultUrlServer + "rest/outlookPluginGetSupportContacts");
            //содание запроса
            HttpWebRequest request = new RequestHeader().NewRequest(uri, "POST");

            //создаем Json
            var jsonString = "";
            // The body is empty, so ContentLength is 0 and the write below sends nothing. The
            // server is expected to identify the caller from the headers NewRequest adds.
            request.ContentLength = jsonString.Length;
            // This produces a zero-length array, kept so the write sequence matches the other
            // calls.
            var data = Encoding.ASCII.GetBytes(jsonString);
            // email ends up as either the server value or string.Empty, never the value passed in.
            try
            {
                // The stream is still opened and closed with zero bytes, which completes the empty
                // POST body.
                var stream = request.GetRequestStream();
                stream.Write(data, 0, data.Length);
                stream.Close();

                //получаем ответ REST сервера
                var httpWebResponse = (HttpWebResponse)request.GetResponse();
                // The stream is unread when the status is not 200.
                var responseStream = httpWebResponse.GetResponseStream();
                //если ответ не 200 значит произошла ошибка и мы ее выводим.
                if (httpWebResponse.StatusCode != HttpStatusCode.OK)
                    throw new WebException(((int)httpWebResponse.StatusCode).ToString());
                //если потмо ответа пуст, то ошибка
                if (responseStream == null)
                    throw new WebException(HttpWebResponseGetResponseStreamIsnull);

                //читаем ответ
                var reader = new System.IO.StreamReader(responseStream);
                // The raw text is not returned to the caller here; only the parsed supportMails
                // value leaves this method.
                var readerString = reader.ReadToEnd();

                // десериализовываем его
                var javaScriptSerializer = new JavaScriptSerializer();
                // Parse errors are converted into a message-only WebException.
                try
                {
                    // A JSON "null" reply leaves successResponse null, and the next line then
                    // throws a NullReferenceException, which is not a WebException and is not
                    // caught here.
                    successResponse = javaScriptSerializer
                        .Deserialize<PostGetSuccessResponseOutlookPluginGetSupportContacts>(readerString);
                }
                catch (Exception)
                {
                    // Reported through the message-only path below.
                    throw new WebException(LocalizationTools.ErrorStringJsonDeserializeError);
                }
                // This copies supportMails into the caller's email.
                email = successResponse.supportMails;
            }
            catch (WebException webException)
            {
                // The e-mail is cleared first, so a failed call never leaves a stale address in
                // the caller's variable.
                email = string.Empty;
                // Unlike the other methods, this message stays local and is exposed only through
                // failResponse.
                var response = webException.Message;
                //проверяем вернул ли REST ответ что-нибудь
                var httpWebResponse = (HttpWebResponse)webException.Response;

                // This is assigned only when the body is read; the other paths return early.
                string errorString;
                // A missing Response or an unreadable body ends in the bare catch.
                try
                {
                    //читаем тело ответа
                    if (httpWebResponse != null)
                    {
                        // The header and code are unused here.
                        var headerApiError = httpWebResponse.Headers["X-API-ERROR"];

                        // The repeated cast fails over to the catch if Response is not HTTP.
                        var responceCode =
                            (int)((HttpWebResponse)webException.Response).StatusCode;
                        // A null stream becomes an exception for the catch below.
                        using (var streamReader = new System.IO.StreamReader(webException.Response.GetResponseStream()
                                                                               ?? throw new InvalidOperationException()))
                        {
                            // The whole error body is read for parsing.
                            errorString = streamReader.ReadToEnd();
                        }
                    }
                    else
                    {
                        // Rethrown into the bare catch just below.
                        throw;
                    }
                }
                catch
                {
                    // The caller sees the exception message, with no error code.
                    failResponse = new PostFAILURERoot {RESULT_FAILURE = response};
                    // The early return keeps errorString from being read unassigned.
                    return;
                }

                //если REST ответ не перустый, значит скорее его сформировал НАШ сервер, так что выводим текст.
                try
                {
                    //если нам нечего было сериализовать выводим exception.message поскольку нашего результата fault нет.
                    var javaScriptSerializer = new JavaScriptSerializer();
                    // A JSON body replaces failResponse entirely.
                    failResponse = javaScriptSerializer.Deserialize<PostFAILURERoot>(errorString);
                }
                catch
                {
                    // The fallback is the exception message.
                    failResponse = new PostFAILURERoot {RESULT_FAILURE = response};
                }
            }
        }


        /// <summary>
        /// Попытка обращения к Rest Api по адресу POST rest/outlookPluginGetSettings
        /// </summary>
        /// <param name="restData">Куда пишутся состояние запроса, ответ сервера и полученные настройки</param>
        public void OutlookPluginGetSettings(ref RestData restData)
        {
            //инициализация Url-адресса
            var uri = new Uri(Settings.Default.defaultUrlServer + "rest/outlookPluginGetSettings");
            //содание запроса
            HttpWebRequest request = new RequestHeader().NewRequestNoHeadersAuthorization(uri, "POST");
            // The request is sent with no body and no ContentLength, using the variant without an
            // authorization header, so it can run before sign-in.
            try
            {
                // The request stream is opened and closed with nothing written, which sends an
                // empty POST.
                var stream = request.GetRequestStream();
                // Closing the empty stream finalizes the request before GetResponse.
                stream.Close();

                //получаем ответ REST сервера
                var httpWebResponse = (HttpWebResponse)request.GetResponse();
                // The stream is unread when the status is not 200.
                var responseStream = httpWebResponse.GetResponseStream();
                //если ответ не 200 значит произошла ошибка и мы ее выводим.
                if (httpWebResponse.StatusCode != HttpStatusCode.OK)
                    throw new WebException(((int)httpWebResponse.StatusCode).ToString());
                //если потмо ответа пуст, то ошибка
                if (responseStream == null)
                    throw new WebException(HttpWebResponseGetResponseStreamIsnull);

                //читаем ответ
                var reader = new System.IO.StreamReader(responseStream);
                // The raw text is not stored in restData on success; Answer is set to empty below.
                var readerString = reader.ReadToEnd();

                // десериализовываем его
                PostGetSuccessResponseOutlookGetSettings settingsResponse;
                // Parse errors are converted into a message-only WebException.
                var javaScriptSerializer = new JavaScriptSerializer();
                // Only a parse error reaches the catch from here.
                try
                {
                    // A JSON "null" reply stores a null Object with State Good.
                    settingsResponse = javaScriptSerializer.Deserialize<PostGetSuccessResponseOutlookGetSettings>(readerString);
                }
                catch (Exception)
                {
                    // Reported through the message-only path below.
                    throw new WebException(LocalizationTools.ErrorStringJsonDeserializeError);
                }
                // State, Answer and Object are set together only after a successful parse. Object
                // is left unchanged on every error path.
                restData.State = RestStateType.Good;
                // Answer is string.Empty on success, which callers can tell apart from the null
                // set at the start of the error path.
                restData.Answer = string.Empty;
                // The settings object is handed over as object, so callers cast it back to
                // PostGetSuccessResponseOutlookGetSettings.
                restData.Object = settingsResponse;
            }
            catch (WebException webException)
            {
                // State is marked as an error first, so every exit below reports failure whatever
                // Answer ends up holding.
                restData.State = RestStateType.Error;
                // Answer is cleared so a previous value cannot survive a failure whose body turns
                // out to be unreadable.
                restData.Answer = null;
                // The exception message is used when no server text is available.
                var response = webException.Message;
                //проверяем вернул ли REST ответ что-нибудь
                var httpWebResponse = (HttpWebResponse)webException.Response;

                // This is assigned only when the body is read; other paths return first.
                string errorString;
                // Here failResponse is local. Only its EXCEPTION text is copied into restData.
                PostFAILURERoot failResponse;
                // A missing Response or an unreadable body goes to the bare catch.
                try
                {
                    //читаем тело ответа
                    if (httpWebResponse != null)
                    {
                        // The header and code are unused here.
                        var headerApiError = httpWebResponse.Headers["X-API-ERROR"];

                        // The repeated cast fails over to the catch if Response is not HTTP.
                        var responceCode =
                            (int)((HttpWebResponse)webException.Response).StatusCode;
                        // A null stream becomes an exception for the catch below.
                        using (var streamReader = new System.IO.StreamReader(webException.Response.GetResponseStream()
                                                                               ?? throw new InvalidOperationException()))
                        {
                            // The whole error body is read.
                            errorString = streamReader.ReadToEnd();
                            // The raw error body is stored first, so it remains as Answer if JSON
                            // parsing throws before the fallback assigns the message.
                            restData.Answer = errorString;
                        }
                    }
                    else
                    {
                        // Rethrown into the bare catch just below.
                        throw;
                    }
                }
                catch
                {
                    // This method reports through EXCEPTION, unlike the other calls, which use
                    // RESULT_FAILURE.
                    failResponse = new PostFAILURERoot { EXCEPTION = response };
                    // Answer becomes the exception message.
                    restData.Answer = failResponse.EXCEPTION;
                    // The early return keeps errorString from being read unassigned.
                    return;
                }

                //если REST ответ не перустый, значит скорее его сформировал НАШ сервер, так что выводим текст.
                try
                {
                    // A new serializer is used because none is in scope in the catch.
                    var javaScriptSerializer = new JavaScriptSerializer();
                    // A JSON "null" body makes failResponse null, and the next line then throws,
                    // which lands in the fallback.
                    failResponse = javaScriptSerializer.Deserialize<PostFAILURERoot>(errorString);
                    // A parsed error without EXCEPTION leaves Answer null.
                    restData.Answer = failResponse.EXCEPTION;
                }
                catch
                {
                    // The fallback replaces the raw body stored above with the exception message.
                    failResponse = new PostFAILURERoot { EXCEPTION = response };
                    // Answer becomes the exception message.
                    restData.Answer = failResponse.EXCEPTION;
                }
            }
        }


        /// <summary>
        /// Попытка обращения к Rest Api по адресу POST rest/cancelWorkplaceReservation/
        /// </summary>
        /// <param name="successResponse">Объект в который может быть десериализован REST ответ в случае успех</param>
        /// <param name="failResponse">Объект в который может быть десериализован REST ответ в случае если code=400</param>
        /// <param name="response">Результат который приходит от сервера</param>
        /// <param name="workplaceReservationId">Id резервирование рабочего места</param>
        public void CancelWorkplaceReservation(ref PostGetSuccessResponse successResponse, ref PostFAILURERoot failResponse, ref string response, ref int workplaceReservationId)
        {
            //инициализация Url-адресса
            var uri = new Uri(Settings.Default.defaultUrlServer + "rest/cancelWorkplaceReservation/");
            //содание запроса
            HttpWebRequest request = new RequestHeader().NewRequest(uri, "POST");
            //тело запроса
            var bodyCancelWorkplaceReservation = new BodyCancelWorkplaceReservation()
            {
                tokenUUID = Settings.Default.defaultTokenUUID,
                workplaceReservationId = workplaceReservationId
            };

            // создаем Json
            var jsonString = JsonConvert.SerializeObject(bodyCancelWorkplaceReservation);
            // One byte per ASCII character keeps the length in step with the data written.
            request.ContentLength = jsonString.Length;
            // The body holds only the token and a number, so the ASCII conversion changes nothing
            // as long as the token is ASCII.
            var data = Encoding.ASCII.GetBytes(jsonString);
            // On failure this method fills failResponse and returns normally.
            try
            {
                // The body must be written and closed before the response is requested.
                var stream = request.GetRequestStream();
                stream.Write(data, 0, data.Length);
                stream.Close();

                //получаем ответ REST сервера
                var httpWebResponse = (HttpWebResponse)request.GetResponse();
                // The stream is unread when the status is not 200.
                var responseStream = httpWebResponse.GetResponseStream();
                //если ответ не 200 значит произошла ошибка и мы ее выводим.
                if (httpWebResponse.StatusCode != HttpStatusCode.OK)
                    throw new WebException(((int)httpWebResponse.StatusCode).ToString());
                //если потмо ответа пуст, то ошибка
                if (responseStream == null)
                    throw new WebException(HttpWebResponseGetResponseStreamIsnull);

                //читаем ответ
                var reader = new System.IO.StreamReader(responseStream);
                // The raw JSON goes to the caller through response.
                var readerString = reader.ReadToEnd();
                // The catch below overwrites it with the exception message.
                response = readerString;

                // десериализовываем его
                var javaScriptSerializer = new JavaScriptSerializer();
                // Parse errors become a message-only WebException.
                try
                {
                    successResponse = javaScriptSerializer.Deserialize<PostGetSuccessResponse>(readerString);
                }
                catch (Exception)
                {
                    // Reported through the fallback below.
                    throw new WebException(LocalizationTools.ErrorStringJsonDeserializeError);
                }
            }
            catch (WebException webException)
            {
                // From here on, response holds the exception text.
                response = webException.Message;
                //проверяем вернул ли REST ответ что-нибудь
                var httpWebResponse = (HttpWebResponse)webException.Response;

                // This is assigned only when the body is read.
                string errorString;
                // Without the null check used elsewhere, a missing Response throws here, and that
                // is also absorbed by the bare catch, so the outcome is the same message-only
                // fallback.
                try
                {
                    //читаем тело ответа
                    var headerApiError = httpWebResponse.Headers["X-API-ERROR"];

                    // The code is unused here.
                    var responceCode =(int)((HttpWebResponse)webException.Response).StatusCode;
                    // A null stream becomes an exception for the catch.
                    using (var streamReader = new System.IO.StreamReader(webException.Response.GetResponseStream()
                                                                               ?? throw new InvalidOperationException()))
                    {
                        // The whole error body is read.
                        errorString = streamReader.ReadToEnd();
                    }
                }
                catch
                {
                    // The fallback is the exception message, with no error code.
                    failResponse = new PostFAILURERoot { RESULT_FAILURE = response };
                    // The early return keeps errorString from being read unassigned.
                    return;
                }

                //если REST ответ не перустый, значит скорее его сформировал НАШ сервер, так что выводим текст.
                try
                {
                    //если нам нечего было сериализовать выводим exception.message поскольку нашего результата fault нет.
                    var javaScriptSerializer = new JavaScriptSerializer();
                    // A JSON body replaces failResponse wholesale.
                    failResponse = javaScriptSerializer.Deserialize<PostFAILURERoot>(errorString);
                }
                catch
                {
                    // The fallback is the exception message.
                    failResponse = new PostFAILURERoot { RESULT_FAILURE = response };
                }
            }
        }


        /// <summary>
        /// Попытка обращения к Rest Api по адресу  POST rest/cancelParkingLotReservation/
        /// </summary>
        /// <param name="successResponse">Объект в который может быть десериализован REST ответ в случае успех</param>
        /// <param name="failResponse">Объект в который может быть десериализован REST ответ в случае если code=400</param>
        /// <param name="response">Результат который приходит от сервера</param>
        /// <param name="id">Id резервирование парковки</param>
        public void CancelParkingLotReservation(ref PostGetSuccessResponse successResponse, ref PostFAILURERoot failResponse, ref string response, ref int id)
        {
            //инициализация Url-адресса
            var uri = new Uri(Settings.Default.defaultUrlServer + "rest/cancelParkingLotReservation/");
            //содание запроса
            HttpWebRequest request = new RequestHeader().NewRequest(uri, "POST");
            //тело запроса
            var bodyCancelParkingLotReservation = new BodyCancelParkingLotReservation()
            {
                tokenUUID = Settings.Default.defaultTokenUUID,
                parkingLotReservationId = id
            };

            // создаем Json
            var jsonString = JsonConvert.SerializeObject(bodyCancelParkingLotReservation);
            // One byte per ASCII character keeps the length in step with the data written.
            request.ContentLength = jsonString.Length;
            // The body holds only the token and a number.
            var data = Encoding.ASCII.GetBytes(jsonString);
            // On failure this method fills failResponse and returns normally.
            try
            {
                // The body must be written and closed before the response is requested.
                var stream = request.GetRequestStream();
                stream.Write(data, 0, data.Length);
                stream.Close();

                //получаем ответ REST сервера
                var httpWebResponse = (HttpWebResponse)request.GetResponse();
                // The stream is unread when the status is not 200.
                var responseStream = httpWebResponse.GetResponseStream();
                //если ответ не 200 значит произошла ошибка и мы ее выводим.
                if (httpWebResponse.StatusCode != HttpStatusCode.OK)
                    throw new WebException(((int)httpWebResponse.StatusCode).ToString());
                //если потмо ответа пуст, то ошибка
                if (responseStream == null)
                    throw new WebException(HttpWebResponseGetResponseStreamIsnull);

                //читаем ответ
                var reader = new System.IO.StreamReader(responseStream);
                // The raw JSON goes to the caller through response.
                var readerString = reader.ReadToEnd();
                // The catch overwrites it with the exception message.
                response = readerString;

                // десериализовываем его
                var javaScriptSerializer = new JavaScriptSerializer();
                // Parse errors become a message-only WebException.
                try
                {
                    successResponse = javaScriptSerializer.Deserialize<PostGetSuccessResponse>(readerString);
                }
                catch (Exception)
                {
                    // Reported through the fallback below.
                    throw new WebException(LocalizationTools.ErrorStringJsonDeserializeError);
                }
            }
            catch (WebException webException)
            {
                // From here on, response holds the exception text.
                response = webException.Message;
                //проверяем вернул ли REST ответ что-нибудь
                var httpWebResponse = (HttpWebResponse)webException.Response;

                // This is assigned only when the body is read.
                string errorString;
                // A null Response throws a NullReferenceException inside this try and ends in the
                // same message-only fallback.
                try
                {
                    //читаем тело ответа
                    var headerApiError = httpWebResponse.Headers["X-API-ERROR"];

                    // The code is unused here.
                    var responceCode =(int)((HttpWebResponse)webException.Response).StatusCode;
                    // A null stream becomes an exception for the catch.
                    using (var streamReader = new System.IO.StreamReader(webException.Response.GetResponseStream()
                                                                               ?? throw new InvalidOperationException()))
                    {
                        // The whole error body is read.
                        errorString = streamReader.ReadToEnd();
                    }
                }
                catch
                {
                    // The fallback is the exception message.
                    failResponse = new PostFAILURERoot { RESULT_FAILURE = response };
                    // The early return keeps errorString from being read unassigned.
                    return;
                }

                //если REST ответ не перустый, значит скорее его сформировал НАШ сервер, так что выводим текст.
                try
                {
                    //если нам нечего было сериализовать выводим exception.message поскольку нашего результата fault нет.
                    var javaScriptSerializer = new JavaScriptSerializer();
                    // A JSON body replaces failResponse wholesale.
                    failResponse = javaScriptSerializer.Deserialize<PostFAILURERoot>(errorString);
                }
                catch
                {
                    // The fallback is the exception message.
                    failResponse = new PostFAILURERoot { RESULT_FAILURE = response };
                }
            }
        }


        /// <summary>
        /// Deletes the appointment given by its string id. The body always sends
        /// isUpdateAllRecurrentAppointmentsChain as false, so only that one occurrence is targeted.
        /// Failures are reported through failResponse and response, never thrown.
        /// </summary>
        public void DeleteAppointmentV2(ref PostGetSuccessResponse successResponse, ref PostFAILURERoot failResponse, ref string response, ref string id)
        {
            //инициализация Url-адресса
            var uri = new Uri(Settings.Default.defaultUrlServer + "rest/deleteAppointmentV2/");
            //содание запроса
            HttpWebRequest request = new RequestHeader().NewRequest(uri, "POST");
            //тело запроса
            var bodyDeleteAppointmentV2 = new BodyDeleteAppointmentV2()
            {
                tokenUUID = Settings.Default.defaultTokenUUID,
                appointmentId = id,
                isUpdateAllRecurrentAppointmentsChain = false
            };

            // создаем Json
            var jsonString = JsonConvert.SerializeObject(bodyDeleteAppointmentV2);
            // One byte per ASCII character keeps the length in step with the data written.
            request.ContentLength = jsonString.Length;
            // Non-ASCII characters in the id would be sent as '?'.
            var data = Encoding.ASCII.GetBytes(jsonString);
            // On failure this method fills failResponse and returns normally.
            try
            {
                // The body must be written and closed before the response is requested.
                var stream = request.GetRequestStream();
                stream.Write(data, 0, data.Length);
                stream.Close();

                //получаем ответ REST сервера
                var httpWebResponse = (HttpWebResponse)request.GetResponse();
                // The stream is unread when the status is not 200.
                var responseStream = httpWebResponse.GetResponseStream();
                //если ответ не 200 значит произошла ошибка и мы ее выводим.
                if (httpWebResponse.StatusCode != HttpStatusCode.OK)
                    throw new WebException(((int)httpWebResponse.StatusCode).ToString());
                //если потмо ответа пуст, то ошибка
                if (responseStream == null)
                    throw new WebException(HttpWebResponseGetResponseStreamIsnull);

                //читаем ответ
                var reader = new System.IO.StreamReader(responseStream);
                // The raw JSON goes to the caller through response.
                var readerString = reader.ReadToEnd();
                // The catch overwrites it with the exception message.
                response = readerString;

                // десериализовываем его
                var javaScriptSerializer = new JavaScriptSerializer();
                // Parse errors become a message-only WebException.
                try
                {
                    successResponse = javaScriptSerializer.Deserialize<PostGetSuccessResponse>(readerString);
                }
                catch (Exception)
                {
                    // Reported through the fallback below.
                    throw new WebException(LocalizationTools.ErrorStringJsonDeserializeError);
                }
            }
            catch (WebException webException)
            {
                // From here on, response holds the exception text.
                response = webException.Message;
                //проверяем вернул ли REST ответ что-нибудь
                var httpWebResponse = (HttpWebResponse)webException.Response;

                // This is assigned only when the body is read.
                string errorString;
                // A null Response throws inside this try and ends in the message-only fallback.
                try
                {
                    //читаем тело ответа
                    var headerApiError = httpWebResponse.Headers["X-API-ERROR"];

                    // The code is unused here.
                    var responceCode =(int)((HttpWebResponse)webException.Response).StatusCode;
                    // A null stream becomes an exception for the catch.
                    using (var streamReader = new System.IO.StreamReader(webException.Response.GetResponseStream()
                                                                               ?? throw new InvalidOperationException()))
                    {
                        // The whole error body is read.
                        errorString = streamReader.ReadToEnd();
                    }
                }
                catch
                {
                    // The fallback is the exception message.
                    failResponse = new PostFAILURERoot { RESULT_FAILURE = response };
                    // The early return keeps errorString from being read unassigned.
                    return;
                }

                //если REST ответ не перустый, значит скорее его сформировал НАШ сервер, так что выводим текст.
                try
                {
                    //если нам нечего было сериализовать выводим exception.message поскольку нашего результата fault нет.
                    var javaScriptSerializer = new JavaScriptSerializer();
                    // A JSON body replaces failResponse wholesale.
                    failResponse = javaScriptSerializer.Deserialize<PostFAILURERoot>(errorString);
                }
                catch
                {
                    // The fallback is the exception message.
                    failResponse = new PostFAILURERoot { RESULT_FAILURE = response };
                }
            }
        }


        /// <summary>
        /// Попытка обращения к Rest Api по адресу POST rest/changeWorkplaceReservation/
        /// </summary>
        /// <param name="successResponse">Объект в который может быть десериализован REST ответ в случае успех</param>
        /// <param name="failResponse">Объект в который может быть десериализован REST ответ в случае если code=400</param>
        /// <param name="response">Результат который приходит от сервера</param>
        /// <param name="workplaceReservationId">Id резервирования рабочего места</param>
        /// <param name="workplaceId">Id рабочего места</param>
        /// <param name="dateTimeFrom">Дата и время начала брони</param>
        /// <param name="dateTimeTo">Дата и время конца брони</param>
        public void ChangeWorkplaceReservation(ref PostGetSuccessResponse successResponse, ref PostFAILURERoot failResponse, ref string  response, ref int workplaceReservationId, ref int workplaceId, ref string dateTimeFrom, ref string dateTimeTo)
        {
            //инициализация Url-адресса
            var uri = new Uri(Settings.Default.defaultUrlServer + "rest/changeWorkplaceReservation/");
            //содание запроса
            HttpWebRequest request = new RequestHeader().NewRequest(uri, "POST");
            //тело запроса
            var bodyChangeWorkplaceReservation = new BodyChangeWorkplaceReservation()
            {
                tokenUUID = Settings.Default.defaultTokenUUID,
                deviceId = Settings.Default.defaultDeviceId,
                locale = Settings.Default.defaultLocale,
                workplaceReservationId = workplaceReservationId,
                workplaceId = workplaceId,
                labelId = Settings.Default.defaultLabelId,
                dateTimeFrom = dateTimeFrom,
                dateTimeTo = dateTimeTo
            };

            // создаем Json
            var jsonString = JsonConvert.SerializeObject(bodyChangeWorkplaceReservation);
            // One byte per ASCII character keeps the length in step with the data written. The
            // date strings and the locale are the parts most likely to carry other characters.
            request.ContentLength = jsonString.Length;
            // Any character outside ASCII would go out as '?'.
            var data = Encoding.ASCII.GetBytes(jsonString);
            // On failure this method fills failResponse, reports quality -1 and returns normally.
            try
            {
                // The body must be written and closed before the response is requested.
                var stream = request.GetRequestStream();
                stream.Write(data, 0, data.Length);
                stream.Close();

                //получаем ответ REST сервера
                var httpWebResponse = (HttpWebResponse)request.GetResponse();
                // The stream is unread when the status is not 200.
                var responseStream = httpWebResponse.GetResponseStream();
                //если ответ не 200 значит произошла ошибка и мы ее выводим.
                if (httpWebResponse.StatusCode != HttpStatusCode.OK)
                    throw new WebException(((int)httpWebResponse.StatusCode).ToString());
                //если потмо ответа пуст, то ошибка
                if (responseStream == null)
                    throw new WebException(HttpWebResponseGetResponseStreamIsnull);

                //читаем ответ
                var reader = new System.IO.StreamReader(responseStream);
                // The raw JSON goes to the caller through response.
                var readerString = reader.ReadToEnd();
                // The catch overwrites it with the exception message.
                response = readerString;

                // десериализовываем его
                var javaScriptSerializer = new JavaScriptSerializer();
                // A malformed reply becomes a message-only WebException, as in the other calls.
                try {
                    successResponse = javaScriptSerializer.Deserialize<PostGetSuccessResponse>(readerString);
                }
                catch(Exception)  {
                    throw new WebException(LocalizationTools.ErrorStringJsonDeserializeError);
                }
                // Quality is reported as good only after the reply has been parsed.
                ThisAddIn.SetQuality(1);
            }
            catch (WebException webException)
            {
                // Quality is reported as -1 before anything else, so every WebException path
                // counts as a failure.
                ThisAddIn.SetQuality(-1);
                // From here on, response holds the exception text.
                response = webException.Message;
                //проверяем вернул ли REST ответ что-нибудь
                var httpWebResponse = (HttpWebResponse)webException.Response;

                // This is assigned only when the body is read.
                string errorString;
                // A null Response throws inside this try and ends in the message-only fallback.
                try
                {
                    //читаем тело ответа
                    var headerApiError = httpWebResponse.Headers["X-API-ERROR"];

                    // The code is unused here.
                    var responceCode =(int)((HttpWebResponse)webException.Response).StatusCode;
                    // A null stream becomes an exception for the catch.
                    using (var streamReader = new System.IO.StreamReader(webException.Response.GetResponseStream()
                                                                               ?? throw new InvalidOperationException()))
                    {
                        // The whole error body is read.
                        errorString = streamReader.ReadToEnd();
                    }
                }
                catch
                {
                    // The fallback is the exception message.
                    failResponse = new PostFAILURERoot { RESULT_FAILURE = response };
                    // The early return keeps errorString from being read unassigned.
                    return;
                }

                //если REST ответ не перустый, значит скорее его сформировал НАШ сервер, так что выводим текст.
                try
                {
                    //если нам нечего было сериализовать выводим exception.message поскольку нашего результата fault нет.
                    var javaScriptSerializer = new JavaScriptSerializer();
                    // A JSON body replaces failResponse wholesale.
                    failResponse = javaScriptSerializer.Deserialize<PostFAILURERoot>(errorString);
                }
                catch
                {
                    // The fallback is the exception message.
                    failResponse = new PostFAILURERoot { RESULT_FAILURE = response };
                }
            }
        }


        /// <summary>
        /// Попытка обращения к Rest Api по адресу POST /rest/changeParkingLotReservation/
        /// </summary>
        /// <param name="successResponse">Объект в который может быть десериализован REST ответ в случае успех</param>
        /// <param name="failResponse">Объект в который может быть десериализован REST ответ в случае если code=400</param>
        /// <param name="response">Результат который приходит от сервера</param>
        /// <param name="reservationId">Id резервирования парковочного места</param>
        /// <param name="id">Id парковочного места</param>
        /// <param name="dateTimeFrom">Дата и время начала брони</param>
        /// <param name="dateTimeTo">Дата и время конца брони</param>
        public void ChangeParkingLotReservation(ref PostGetSuccessResponse successResponse, ref PostFAILURERoot failResponse, ref string response, ref int reservationId, ref int id, ref string dateTimeFrom, ref string dateTimeTo)
        {
            //инициализация Url-адресса
            var uri = new Uri(Settings.Default.defaultUrlServer + "rest/changeParkingLotReservation/");
            //содание запроса
            HttpWebRequest request = new RequestHeader().NewRequest(uri, "POST");
            //тело запроса
            var bodyChangeParkingLotReservation = new BodyChangeParkingLotReservation()
            {
                tokenUUID = Settings.Default.defaultTokenUUID,
                deviceId = Settings.Default.defaultDeviceId,
                locale = Settings.Default.defaultLocale,
                parkingLotReservationId = reservationId,
                parkingLotId = id,
                labelId = Settings.Default.defaultLabelId,
                dateTimeFrom = dateTimeFrom,
                dateTimeTo = dateTimeTo
            };

            // создаем Json
            var jsonString = JsonConvert.SerializeObject(bodyChangeParkingLotReservation);
            // One byte per ASCII character keeps the length in step with the data written.
            request.ContentLength = jsonString.Length;
            // Any character outside ASCII would go out as '?'.
            var data = Encoding.ASCII.GetBytes(jsonString);
            // On failure this method fills failResponse, reports quality -1 and returns normally.
            try
            {
                // The body must be written and closed before the response is requested.
                var stream = request.GetRequestStream();
                stream.Write(data, 0, data.Length);
                stream.Close();

                //получаем ответ REST сервера
                var httpWebResponse = (HttpWebResponse)request.GetResponse();
                // The stream is unread when the status is not 200.
                var responseStream = httpWebResponse.GetResponseStream();
                //если ответ не 200 значит произошла ошибка и мы ее выводим.
                if (httpWebResponse.StatusCode != HttpStatusCode.OK)
                    throw new WebException(((int)httpWebResponse.StatusCode).ToString());
                //если потмо ответа пуст, то ошибка
                if (responseStream == null)
                    throw new WebException(HttpWebResponseGetResponseStreamIsnull);

                //читаем ответ
                var reader = new System.IO.StreamReader(responseStream);
                // The raw JSON goes to the caller through response.
                var readerString = reader.ReadToEnd();
                // The catch overwrites it with the exception message.
                response = readerString;

                // десериализовываем его
                var javaScriptSerializer = new JavaScriptSerializer();
                // A malformed reply becomes a message-only WebException, as in the other calls.
                try {
                    successResponse = javaScriptSerializer.Deserialize<PostGetSuccessResponse>(readerString);
                }
                catch(Exception)  {
                    throw new WebException(LocalizationTools.ErrorStringJsonDeserializeError);
                }
                // Quality is reported as good only after the reply has been parsed.
                ThisAddIn.SetQuality(1);
            }
            catch (WebException webException)
            {
                // Quality is reported as -1 first on every WebException path.
                ThisAddIn.SetQuality(-1);
                // From here on, response holds the exception text.
                response = webException.Message;
                //проверяем вернул ли REST ответ что-нибудь
                var httpWebResponse = (HttpWebResponse)webException.Response;

                // This is assigned only when the body is read.
                string errorString;
                // A null Response throws inside this try and ends in the message-only fallback.
                try
                {
                    //читаем тело ответа
                    var headerApiError = httpWebResponse.Headers["X-API-ERROR"];

                    // The code is unused here.
                    var responceCode =(int)((HttpWebResponse)webException.Response).StatusCode;
                    // A null stream becomes an exception for the catch.
                    using (var streamReader = new System.IO.StreamReader(webException.Response.GetResponseStream()
                                                                               ?? throw new InvalidOperationException()))
                    {
                        // The whole error body is read.
                        errorString = streamReader.ReadToEnd();
                    }
                }
                catch
                {
                    // The fallback is the exception message.
                    failResponse = new PostFAILURERoot { RESULT_FAILURE = response };
                    // The early return keeps errorString from being read unassigned.
                    return;
                }

                //если REST ответ не перустый, значит скорее его сформировал НАШ сервер, так что выводим текст.
                try
                {
                    //если нам нечего было сериализовать выводим exception.message поскольку нашего результата fault нет.
                    var javaScriptSerializer = new JavaScriptSerializer();
                    // A JSON body replaces failResponse wholesale.
                    failResponse = javaScriptSerializer.Deserialize<PostFAILURERoot>(errorString);
                }
                catch
                {
                    // The fallback is the exception message.
                    failResponse = new PostFAILURERoot { RESULT_FAILURE = response };
                }
            }
        }


        /// <summary>
        /// Moves an appointment to a new time range. Unlike the workplace and parking versions, it
        /// sends no object id, only the appointment id, and it has the same quality reporting as
        /// the other change calls.
        /// </summary>
        public void ChangeAppointmentV2(ref PostGetSuccessResponse successResponse, ref PostFAILURERoot failResponse, ref string response, ref string reservationId, ref string dateTimeFrom, ref string dateTimeTo)
        {
            //инициализация Url-адресса
            var uri = new Uri(Settings.Default.defaultUrlServer +"rest/changeAppointmentV2/");
            //содание запроса
            HttpWebRequest request = new RequestHeader().NewRequest(uri, "POST");
            //тело запроса
            var bodyChangeAppointmentV2 = new BodyChangeAppointmentV2()
            {
                tokenUUID = Settings.Default.defaultTokenUUID,
                deviceId = Settings.Default.defaultDeviceId,
                locale = Settings.Default.defaultLocale,
                appointmentId = reservationId,
                labelId = Settings.Default.defaultLabelId,
                dateTimeFrom = dateTimeFrom,
                dateTimeTo = dateTimeTo
            };

            // создаем Json
            var jsonString = JsonConvert.SerializeObject(bodyChangeAppointmentV2);
            // One byte per ASCII character keeps the length in step with the data written.
            request.ContentLength = jsonString.Length;
            // Any character outside ASCII would go out as '?'.
            var data = Encoding.ASCII.GetBytes(jsonString);
            // On failure this method fills failResponse, reports quality -1 and returns normally.
            try
            {
                // The body must be written and closed before the response is requested.
                var stream = request.GetRequestStream();
                stream.Write(data, 0, data.Length);
                stream.Close();

                //получаем ответ REST сервера
                var httpWebResponse = (HttpWebResponse)request.GetResponse();
                // The stream is unread when the status is not 200.
                var responseStream = httpWebResponse.GetResponseStream();
                //если ответ не 200 значит произошла ошибка и мы ее выводим.
                if (httpWebResponse.StatusCode != HttpStatusCode.OK)
                    throw new WebException(((int)httpWebResponse.StatusCode).ToString());
                //если потмо ответа пуст, то ошибка
                if (responseStream == null)
                    throw new WebException(HttpWebResponseGetResponseStreamIsnull);

                //читаем ответ
                var reader = new System.IO.StreamReader(responseStream);
                // The raw JSON goes to the caller through response.
                var readerString = reader.ReadToEnd();
                // The catch overwrites it with the exception message.
                response = readerString;

                // десериализовываем его
                var javaScriptSerializer = new JavaScriptSerializer();
                // A malformed reply becomes a message-only WebException, as in the other calls.
                try {
                    successResponse = javaScriptSerializer.Deserialize<PostGetSuccessResponse>(readerString);
                }
                catch(Exception)  {
                    throw new WebException(LocalizationTools.ErrorStringJsonDeserializeError);
                }
                // Quality is reported as good only after the reply has been parsed.
                ThisAddIn.SetQuality(1);
            }
            catch (WebException webException)
            {
                // Quality is reported as -1 first on every WebException path.
                ThisAddIn.SetQuality(-1);
                // From here on, response holds the exception text.
                response = webException.Message;
                //проверяем вернул ли REST ответ что-нибудь
                var httpWebResponse = (HttpWebResponse)webException.Response;

                // This is assigned only when the body is read.
                string errorString;
                // A null Response throws inside this try and ends in the message-only fallback.
                try
                {
                    //читаем тело ответа
                    var headerApiError = httpWebResponse.Headers["X-API-ERROR"];

                    // The code is unused here.
                    var responceCode =(int)((HttpWebResponse)webException.Response).StatusCode;
                    // A null stream becomes an exception for the catch.
                    using (var streamReader = new System.IO.StreamReader(webException.Response.GetResponseStream()
                                                                               ?? throw new InvalidOperationException()))
                    {
                        // The whole error body is read.
                        errorString = streamReader.ReadToEnd();
                    }
                }
                catch
                {
                    // The fallback is the exception message.
                    failResponse = new PostFAILURERoot { RESULT_FAILURE = response };
                    // The early return keeps errorString from being read unassigned.
                    return;
                }

                //если REST ответ не перустый, значит скорее его сформировал НАШ сервер, так что выводим текст.
                try
                {
                    //если нам нечего было сериализовать выводим exception.message поскольку нашего результата fault нет.
                    var javaScriptSerializer = new JavaScriptSerializer();
                    // A JSON body replaces failResponse wholesale.
                    failResponse = javaScriptSerializer.Deserialize<PostFAILURERoot>(errorString);
                }
                catch
                {
                    // The fallback is the exception message.
                    failResponse = new PostFAILURERoot { RESULT_FAILURE = response };
                }
            }
        }

        /// <summary>
        /// Попытка обращения к Rest Api по адресу POST rest/getWorkplaceReservations/
        /// </summary>
        /// <param name="successResponse">Объект в который может быть десериализован REST ответ в случае успех</param>
        /// <param name="failResponse">Объект в который может быть десериализован REST ответ в случае если code=400</param>
        /// <param name="response">Результат который приходит от сервера</param>
        /// <param name="foundWorkplacesReservations">бронирования рабочих мест</param>
        /// <param name="errorInRest">Куда пишется результат запроса False error, True Good</param>
        public void GetWorkplaceReservations(ref PostGetSuccessResponse successResponse, ref PostFAILURERoot failResponse, ref string response, ref WorkplacesReservationRoot foundWorkplacesReservations, ref bool errorInRest)
        {
            //инициализация Url-адресса
            var uri = new Uri(Settings.Default.defaultUrlServer + "rest/getWorkplaceReservations/");
            //содание запроса
            HttpWebRequest request = new RequestHeader().NewRequest(uri, "POST");
            // The list is filtered to the signed-in label only, because labelIds holds just the
            // stored defaultLabelId.
            var bodyGetWorkplaceReservations = new BodyGetWorkplaceReservations
            {
                tokenUUID = Settings.Default.defaultTokenUUID,
            };
            // Only reservations in these three statuses are requested. Any other status the server
            // knows is left out of the list.
            var strings = new System.Collections.Generic.List<string>
            {
                "NEW", "APPROVED", "CONFIRMED"
            };
            // The statuses are assigned after construction. The order makes no difference to the
            // serialized JSON.
            bodyGetWorkplaceReservations.statuses = strings;
            // This is a one-element list, so a defaultLabelId of 0, as before sign-in, sends [0].
            var items = new System.Collections.Generic.List<int> { Settings.Default.defaultLabelId };
            // The filter is set before serialization below. Anything assigned after that point
            // would not be sent.
            bodyGetWorkplaceReservations.labelIds = items;

            // создаем Json
            var jsonString = JsonConvert.SerializeObject(bodyGetWorkplaceReservations);
            // One byte per ASCII character keeps the length in step with the data written.
            request.ContentLength = jsonString.Length;
            // The body holds only the token, the status words and numbers.
            var data = Encoding.ASCII.GetBytes(jsonString);
            // errorInRest is only ever set to true, on failure. The caller must reset it to false
            // before each call.
            try
            {
                // The body must be written and closed before the response is requested.
                var stream = request.GetRequestStream();
                stream.Write(data, 0, data.Length);
                stream.Close();

                //получаем ответ REST сервера
                var httpWebResponse = (HttpWebResponse)request.GetResponse();
                // The stream is unread when the status is not 200.
                var responseStream = httpWebResponse.GetResponseStream();
                //если ответ не 200 значит произошла ошибка и мы ее выводим.
                if (httpWebResponse.StatusCode != HttpStatusCode.OK)
                    throw new WebException(((int)httpWebResponse.StatusCode).ToString());
                //если потмо ответа пуст, то ошибка
                if (responseStream == null)
                    throw new WebException(HttpWebResponseGetResponseStreamIsnull);

                //читаем ответ
                var reader = new System.IO.StreamReader(responseStream);
                // The same JSON text is parsed twice below, once for the common result fields and
                // once for the reservation list.
                var readerString = reader.ReadToEnd();
                // response equals readerString at this point, and the second parse reads it.
                response = readerString;

                // десериализовываем его
                try {
                    // Both parses share one try, so a failure in either one reports the whole call
                    // as a parse error.
                    var javaScriptSerializer = new JavaScriptSerializer();
                    // This parse yields only the common result fields.
                    successResponse = javaScriptSerializer.Deserialize<PostGetSuccessResponse>(readerString);
                    // The same text is read into the reservation model.
                    // On a JSON "null" reply both outputs become null without an exception.
                    foundWorkplacesReservations =
                        javaScriptSerializer.Deserialize<WorkplacesReservationRoot>(response);
                }
                catch(Exception)  {
                    // Reported through the fallback below, which also sets errorInRest.
                    throw new WebException(LocalizationTools.ErrorStringJsonDeserializeError);
                }

                // Quality is reported as good only after both parses succeed.
                ThisAddIn.SetQuality(1);
            }
            catch (WebException webException)
            {
                // The error flag is set before anything else in the catch, so it is true on every
                // failure path.
                errorInRest = true;

                // Quality is then reported as -1.
                ThisAddIn.SetQuality(-1);
                // From here on, response holds the exception text.
                response = webException.Message;
                //проверяем вернул ли REST ответ что-нибудь
                var httpWebResponse = (HttpWebResponse)webException.Response;

                // This is assigned only when the body is read.
                string errorString;
                // A missing Response goes to the bare catch below.
                try
                {
                    //читаем тело ответа
                    if (httpWebResponse != null)
                    {
                        // The header and code are unused here.
                        var headerApiError = httpWebResponse.Headers["X-API-ERROR"];

                        // The repeated cast fails over to the catch if Response is not HTTP.
                        var responceCode =
                            (int)((HttpWebResponse)webException.Response).StatusCode;
                        // A null stream becomes an exception for the catch.
                        using (var streamReader = new System.IO.StreamReader(webException.Response.GetResponseStream()
                                                                               ?? throw new InvalidOperationException()))
                        {
                            // The whole error body is read.
                            errorString = streamReader.ReadToEnd();
                        }
                    }
                    else
                    {
                        // Rethrown into the bare catch just below.
                        throw;
                    }
                }
                catch
                {
                    // The fallback is the exception message.
                    failResponse = new PostFAILURERoot { RESULT_FAILURE = response };
                    // The early return keeps errorString from being read unassigned.
                    return;
                }

                //если REST ответ не перустый, значит скорее его сформировал НАШ сервер, так что выводим текст.
                try
                {
                    //если нам нечего было сериализовать выводим exception.message поскольку нашего результата fault нет.
                    var javaScriptSerializer = new JavaScriptSerializer();
                    // A JSON body replaces failResponse wholesale.
                    failResponse = javaScriptSerializer.Deserialize<PostFAILURERoot>(errorString);
                }
                catch
                {
                    // The fallback is the exception message.
                    failResponse = new PostFAILURERoot { RESULT_FAILURE = response };
                }
            }
        }


        /// <summary>
        /// Попытка обращения к Rest Api по адресу POST rest/outlookPluginGetObjectsReservations/
        /// </summary>
        /// <param name="successResponse">Объект в который может быть десериализован REST ответ в случае успех</param>
        /// <param name="failResponse">Объект в который может быть десериализован REST ответ в случае если code=400</param>
        /// <param name="response">Результат который приходит от сервера</param>
        /// <param name="foundObjectsReservations">бронирования помещений</param>
        /// <param name="errorInRest">Куда пишется результат запроса False error, True Good</param>
        public void GetObjectsReservations(ref PostGetSuccessResponse successResponse, ref PostFAILURERoot failResponse, ref string response, ref ObjectsReservationRoot foundObjectsReservations, ref bool errorInRest)
        {
            //инициализация Url-адресса
            var uri = new Uri(Settings.Default.defaultUrlServer + "rest/outlookPluginGetObjectsReservations/");
            //содание запроса
            HttpWebRequest request = new RequestHeader().NewRequest(uri, "POST");
            // Here labelId is a single field rather than the list used for workplace reservations.
            var bodyGetObjectsReservations = new BodyGetObjectsReservations
            {
                tokenUUID = Settings.Default.defaultTokenUUID,
                labelId = Settings.Default.defaultLabelId
            };
            // Only these three statuses are requested.
            var strings = new System.Collections.Generic.List<string>
            {
                "NEW", "APPROVED", "CONFIRMED"
            };
            // The statuses must be set before the serialization below.
            bodyGetObjectsReservations.statuses = strings;
            // создаем Json
            var jsonString = JsonConvert.SerializeObject(bodyGetObjectsReservations);
            // One byte per ASCII character keeps the length in step with the data written.
            request.ContentLength = jsonString.Length;
            // The body holds only the token, the status words and a number.
            var data = Encoding.ASCII.GetBytes(jsonString);
            // errorInRest is only ever set to true, on failure. The caller resets it.
            try
            {
                // The body must be written and closed before the response is requested.
                var stream = request.GetRequestStream();
                stream.Write(data, 0, data.Length);
                stream.Close();

                //получаем ответ REST сервера
                var httpWebResponse = (HttpWebResponse)request.GetResponse();
                // The stream is unread when the status is not 200.
                var responseStream = httpWebResponse.GetResponseStream();
                //если ответ не 200 значит произошла ошибка и мы ее выводим.
                if (httpWebResponse.StatusCode != HttpStatusCode.OK)
                    throw new WebException(((int)httpWebResponse.StatusCode).ToString());
                //если потмо ответа пуст, то ошибка
                if (responseStream == null)
                    throw new WebException(HttpWebResponseGetResponseStreamIsnull);

                //читаем ответ
                var reader = new System.IO.StreamReader(responseStream);
                // The same text is parsed twice below.
                var readerString = reader.ReadToEnd();
                // The second parse reads response, which equals readerString here.
                response = readerString;

                // десериализовываем его
                try {
                    // Both parses share one try, so either failure reports the whole call as a
                    // parse error.
                    var javaScriptSerializer = new JavaScriptSerializer();
                    // This parse yields the common result fields.
                    successResponse = javaScriptSerializer.Deserialize<PostGetSuccessResponse>(readerString);
                    // The same text is read into ObjectsReservationRoot.
                    // On a JSON "null" reply both outputs become null.
                    foundObjectsReservations =
                        javaScriptSerializer.Deserialize<ObjectsReservationRoot>(response);
                }
                catch(Exception)  {
                    // Reported through the fallback below.
                    throw new WebException(LocalizationTools.ErrorStringJsonDeserializeError);
                }

                // Quality is reported as good only after both parses succeed.
                ThisAddIn.SetQuality(1);
            }
            catch (WebException webException)
            {
                // The error flag is set first in the catch, so it is true on every failure path.
                errorInRest = true;

                // Quality is then reported as -1.
                ThisAddIn.SetQuality(-1);
                // From here on, response holds the exception text.
                response = webException.Message;
                //проверяем вернул ли REST ответ что-нибудь
                var httpWebResponse = (HttpWebResponse)webException.Response;

                // This is assigned only when the body is read.
                string errorString;
                // A missing Response goes to the bare catch below.
                try
                {
                    //читаем тело ответа
                    if (httpWebResponse != null)
                    {
                        // The header and code are unused here.
                        var headerApiError = httpWebResponse.Headers["X-API-ERROR"];

                        // The repeated cast fails over to the catch if Response is not HTTP.
                        var responceCode =
                            (int)((HttpWebResponse)webException.Response).StatusCode;
                        // A null stream becomes an exception for the catch.
                        using (var streamReader = new System.IO.StreamReader(webException.Response.GetResponseStream()
                                                                               ?? throw new InvalidOperationException()))
                        {
                            // The whole error body is read.
                            errorString = streamReader.ReadToEnd();
                        }
                    }
                    else
                    {
                        // Rethrown into the bare catch just below.
                        throw;
                    }
                }
                catch
                {
                    // The fallback is the exception message.
                    failResponse = new PostFAILURERoot { RESULT_FAILURE = response };
                    // The early return keeps errorString from being read unassigned.
                    return;
                }

                //если REST ответ не перустый, значит скорее его сформировал НАШ сервер, так что выводим текст.
                try
                {
                    //если нам нечего было сериализовать выводим exception.message поскольку нашего результата fault нет.
                    var javaScriptSerializer = new JavaScriptSerializer();
                    // A JSON body replaces failResponse wholesale.
                    failResponse = javaScriptSerializer.Deserialize<PostFAILURERoot>(errorString);
                }
                catch
                {
                    // The fallback is the exception message.
                    failResponse = new PostFAILURERoot { RESULT_FAILURE = response };
                }
            }
        }


        /// <summary>
        /// Попытка обращения к Rest Api по адресу POST rest/outlookPluginGetAddressByWorkplaceReservationId/
        /// </summary>
        /// <param name="successResponse">Объект в который может быть десериализован REST ответ в случае успех</param>
        /// <param name="failResponse">Объект в который может быть десериализован REST ответ в случае если code=400</param>
        /// <param name="response">Результат который приходит от сервера</param>
        /// <param name="foundAddressWorkplaceReservation">Найденный адресс рабочего места</param>
        /// <param name="id">Id рабочего места</param>
        /// <param name="errorInRest">Куда пишется результат запроса False error, True Good</param>
        public void GetOutlookPluginAddressByWorkplaceReservationId(ref PostGetSuccessResponse successResponse, ref PostFAILURERoot failResponse, ref string response, ref FoundAdressWorkplacesReservationRoot  foundAddressWorkplaceReservation, int id, ref bool errorInRest)
        {
            //инициализация Url-адресса
            var uri = new Uri(Settings.Default.defaultUrlServer + "rest/outlookPluginGetAddressByWorkplaceReservationId/");
            //содание запроса
            HttpWebRequest request = new RequestHeader().NewRequest(uri, "POST");
            //тело запроса
            var bodyGetOutlookPluginAddressByWorkplaceReservation = new BodyGetOutlookPluginAddressByWorkplaceReservation()
            {
                tokenUUID = Settings.Default.defaultTokenUUID,
                workplaceReservationId = id
            };

            // создаем Json
            var jsonString = JsonConvert.SerializeObject(bodyGetOutlookPluginAddressByWorkplaceReservation);
            // One byte per ASCII character keeps the length in step with the data written.
            request.ContentLength = jsonString.Length;
            // The body holds only the token and a number.
            var data = Encoding.ASCII.GetBytes(jsonString);
            // errorInRest is only ever set to true, on failure.
            try
            {
                // The body must be written and closed before the response is requested.
                var stream = request.GetRequestStream();
                stream.Write(data, 0, data.Length);
                stream.Close();

                //получаем ответ REST сервера
                var httpWebResponse = (HttpWebResponse)request.GetResponse();
                // The stream is unread when the status is not 200.
                var responseStream = httpWebResponse.GetResponseStream();
                //если ответ не 200 значит произошла ошибка и мы ее выводим.
                if (httpWebResponse.StatusCode != HttpStatusCode.OK)
                    throw new WebException(((int)httpWebResponse.StatusCode).ToString());
                //если потмо ответа пуст, то ошибка
                if (responseStream == null)
                    throw new WebException(HttpWebResponseGetResponseStreamIsnull);

                //читаем ответ
                var reader = new System.IO.StreamReader(responseStream);
                // The same text is parsed twice below.
                var readerString = reader.ReadToEnd();
                // The second parse reads response, which equals readerString here.
                response = readerString;

                // десериализовываем его
                try {
                    // Both parses share one try.
                    var javaScriptSerializer = new JavaScriptSerializer();
                    // This parse yields the common result fields.
                    successResponse = javaScriptSerializer.Deserialize<PostGetSuccessResponse>(readerString);
                    // This parse fills the address model.
                    // On a JSON "null" reply both outputs become null.
                    foundAddressWorkplaceReservation =
                        javaScriptSerializer.Deserialize<FoundAdressWorkplacesReservationRoot>(response);
                }
                catch(Exception)  {
                    // Reported through the fallback below.
                    throw new WebException(LocalizationTools.ErrorStringJsonDeserializeError);
                }
                
                // Quality is reported as good only after both parses succeed.
                ThisAddIn.SetQuality(1);
            }
            catch (WebException webException)
            {
                // The error flag is set first in the catch, so it is true on every failure path,
                // including the DPA case below.
                errorInRest = true;
                // Quality is reported as -1 here, but the DPA branch below can raise it back to 1.
                ThisAddIn.SetQuality(-1);
                // From here on, response holds the exception text.
                response = webException.Message;
                //проверяем вернул ли REST ответ что-нибудь
                var httpWebResponse = (HttpWebResponse)webException.Response;

                // This is assigned only when the body is read.
                string errorString;
                // A null Response throws inside this try and ends in the message-only fallback.
                try
                {
                    //читаем тело ответа
                    var headerApiError = httpWebResponse.Headers["X-API-ERROR"];

                    // The code is unused here.
                    var responceCode =(int)((HttpWebResponse)webException.Response).StatusCode;
                    // A null stream becomes an exception for the catch.
                    using (var streamReader = new System.IO.StreamReader(webException.Response.GetResponseStream()
                                                                               ?? throw new InvalidOperationException()))
                    {
                        // The whole error body is read.
                        errorString = streamReader.ReadToEnd();
                    }
                }
                catch
                {
                    // The fallback is the exception message.
                    failResponse = new PostFAILURERoot { RESULT_FAILURE = response };
                    // The early return keeps errorString from being read unassigned.
                    return;
                }

                //если REST ответ не перустый, значит скорее его сформировал НАШ сервер, так что выводим текст.
                try
                {
                    //если нам нечего было сериализовать выводим exception.message поскольку нашего результата fault нет.
                    var javaScriptSerializer = new JavaScriptSerializer();
                    // A JSON "null" body yields null, which the check below guards.
                    failResponse = javaScriptSerializer.Deserialize<PostFAILURERoot>(errorString);
                    // The null check keeps a "null" body from throwing on ERROR_CODE.
                    if (failResponse != null)
                    {
                        // An unsigned-DPA error is reported as quality 1, overriding the -1 above,
                        // so it is not counted as a failure. errorInRest stays true.
                        if (failResponse.ERROR_CODE == LocalizationTools.ErrorCodeDpaNotSigned)
                        {
                            // This must come after the -1 above, because the later SetQuality call
                            // is the one that stands.
                            ThisAddIn.SetQuality(1);
                        }
                    }
                }
                catch
                {
                    // The fallback is the exception message.
                    failResponse = new PostFAILURERoot { RESULT_FAILURE = response };
                }
            }
        }


        /// <summary>
        /// Попытка обращения к Rest Api по адресу POST rest/outlookPluginGetAddressByParkingLotReservationId/
        /// </summary>
        /// <param name="successResponse">Объект в который может быть десериализован REST ответ в случае успех</param>
        /// <param name="failResponse">Объект в который может быть десериализован REST ответ в случае если code=400</param>
        /// <param name="response">Результат который приходит от сервера</param>
        /// <param name="foundAddressReservation">Найденный адресс парковочного места</param>
        /// <param name="id">Id парковочного места</param>
        /// <param name="errorInRest">Куда пишется результат запроса False error, True Good</param>
        public void GetOutlookPluginAddressByParkingLotReservationId(ref PostGetSuccessResponse successResponse, ref PostFAILURERoot failResponse, ref string response, ref FoundAdressParkingLotReservationRoot foundAddressReservation, int id, ref bool errorInRest)
        {
            //инициализация Url-адресса
            var uri = new Uri(Settings.Default.defaultUrlServer + "rest/outlookPluginGetAddressByParkingLotReservationId/");
            //содание запроса
            HttpWebRequest request = new RequestHeader().NewRequest(uri, "POST");
            //тело запроса
            var bodyGetOutlookPluginAddressByParkingLotReservation = new BodyGetOutlookPluginAddressByParkingLotReservation()
            {
                tokenUUID = Settings.Default.defaultTokenUUID,
                parkingLotReservationId = id
            };

            // создаем Json
            var jsonString = JsonConvert.SerializeObject(bodyGetOutlookPluginAddressByParkingLotReservation);
            // One byte per ASCII character keeps the length in step with the data written.
            request.ContentLength = jsonString.Length;
            // The body holds only the token and a number.
            var data = Encoding.ASCII.GetBytes(jsonString);
            // errorInRest is only ever set to true, on failure.
            try
            {
                // The body must be written and closed before the response is requested.
                var stream = request.GetRequestStream();
                stream.Write(data, 0, data.Length);
                stream.Close();

                //получаем ответ REST сервера
                var httpWebResponse = (HttpWebResponse)request.GetResponse();
                // The stream is unread when the status is not 200.
                var responseStream = httpWebResponse.GetResponseStream();
                //если ответ не 200 значит произошла ошибка и мы ее выводим.
                if (httpWebResponse.StatusCode != HttpStatusCode.OK)
                    throw new WebException(((int)httpWebResponse.StatusCode).ToString());
                //если потмо ответа пуст, то ошибка
                if (responseStream == null)
                    throw new WebException(HttpWebResponseGetResponseStreamIsnull);

                //читаем ответ
                var reader = new System.IO.StreamReader(responseStream);
                // The same text is parsed twice below.
                var readerString = reader.ReadToEnd();
                // The second parse reads response, which equals readerString here.
                response = readerString;

                // десериализовываем его
                try {
                    // Both parses share one try.
                    var javaScriptSerializer = new JavaScriptSerializer();
                    // This parse yields the common result fields.
                    successResponse = javaScriptSerializer.Deserialize<PostGetSuccessResponse>(readerString);
                    // This parse fills the parking address model.
                    // On a JSON "null" reply both outputs become null.
                    foundAddressReservation =
                        javaScriptSerializer.Deserialize<FoundAdressParkingLotReservationRoot>(response);
                }
                catch(Exception)  {
                    // Reported through the fallback below.
                    throw new WebException(LocalizationTools.ErrorStringJsonDeserializeError);
                }
                
                // Quality is reported as good only after both parses succeed.
                ThisAddIn.SetQuality(1);
            }
            catch (WebException webException)
            {
                // The error flag is set first in the catch, so it is true on every failure path,
                // including the DPA case.
                errorInRest = true;
                // Quality is reported as -1 here; the DPA branch below can raise it back to 1.
                ThisAddIn.SetQuality(-1);
                // From here on, response holds the exception text.
                response = webException.Message;
                //проверяем вернул ли REST ответ что-нибудь
                var httpWebResponse = (HttpWebResponse)webException.Response;

                // This is assigned only when the body is read.
                string errorString;
                // A null Response throws inside this try and ends in the message-only fallback.
                try
                {
                    //читаем тело ответа
                    var headerApiError = httpWebResponse.Headers["X-API-ERROR"];

                    // The code is unused here.
                    var responceCode =(int)((HttpWebResponse)webException.Response).StatusCode;
                    // A null stream becomes an exception for the catch.
                    using (var streamReader = new System.IO.StreamReader(webException.Response.GetResponseStream()
                                                                               ?? throw new InvalidOperationException()))
                    {
                        // The whole error body is read.
                        errorString = streamReader.ReadToEnd();
                    }
                }
                catch
                {
                    // The fallback is the exception message.
                    failResponse = new PostFAILURERoot { RESULT_FAILURE = response };
                    // The early return keeps errorString from being read unassigned.
                    return;
                }

                //если REST ответ не перустый, значит скорее его сформировал НАШ сервер, так что выводим текст.
                try
                {
                    //если нам нечего было сериализовать выводим exception.message поскольку нашего результата fault нет.
                    var javaScriptSerializer = new JavaScriptSerializer();
                    // A JSON "null" body yields null, which the check below guards.
                    failResponse = javaScriptSerializer.Deserialize<PostFAILURERoot>(errorString);
                    // The null check keeps a "null" body from throwing on ERROR_CODE.
                    if (failResponse != null)
                    {
                        // An unsigned-DPA error counts as quality 1, not as a failure.
                        if (failResponse.ERROR_CODE == LocalizationTools.ErrorCodeDpaNotSigned)
                        {
                            // This must come after the -1 above, because the last SetQuality call
                            // is the one that stands.
                            ThisAddIn.SetQuality(1);
                        }
                    }
                }
                catch
                {
                    // The fallback is the exception message.
                    failResponse = new PostFAILURERoot { RESULT_FAILURE = response };
                }
            }
        }

        /// <summary>
        /// Fetches the address for an appointment by its appointmentV2Id. The DPA quality rule
        /// matches the workplace and parking versions.
        /// </summary>
        public void GetOutlookPluginAddressByAppointmentV2Id(ref PostGetSuccessResponse successResponse, ref PostFAILURERoot failResponse, ref string response,
            ref FoundAdressRoomReservationRoot foundAddressReservation, string appointmentV2Id,ref bool errorInRest)
        {
            //инициализация Url-адресса
            var uri = new Uri(Settings.Default.defaultUrlServer + "rest/outlookPluginGetAddressByAppointmentV2Id/");
            //содание запроса
            HttpWebRequest request = new RequestHeader().NewRequest(uri, "POST");
            //тело запроса
            var bodyGetOutlookPluginAddressByAppointmentV2Id = new BodyGetOutlookPluginAddressByAppointmentV2Id()
            {
                tokenUUID = Settings.Default.defaultTokenUUID,
                appointmentV2Id = appointmentV2Id
            };

            // создаем Json
            var jsonString = JsonConvert.SerializeObject(bodyGetOutlookPluginAddressByAppointmentV2Id);
            // One byte per ASCII character keeps the length in step with the data written.
            request.ContentLength = jsonString.Length;
            // Non-ASCII characters in the id would be sent as '?'.
            var data = Encoding.ASCII.GetBytes(jsonString);
            // errorInRest is only ever set to true, on failure.
            try
            {
                // The body must be written and closed before the response is requested.
                var stream = request.GetRequestStream();
                stream.Write(data, 0, data.Length);
                stream.Close();

                //получаем ответ REST сервера
                var httpWebResponse = (HttpWebResponse)request.GetResponse();
                // The stream is unread when the status is not 200.
                var responseStream = httpWebResponse.GetResponseStream();
                //если ответ не 200 значит произошла ошибка и мы ее выводим.
                if (httpWebResponse.StatusCode != HttpStatusCode.OK)
                    throw new WebException(((int)httpWebResponse.StatusCode).ToString());
                //если потмо ответа пуст, то ошибка
                if (responseStream == null)
                    throw new WebException(HttpWebResponseGetResponseStreamIsnull);

                //читаем ответ
                var reader = new System.IO.StreamReader(responseStream);
                // The same text is parsed twice below.
                var readerString = reader.ReadToEnd();
                // The second parse reads response, which equals readerString here.
                response = readerString;

                // десериализовываем его
                try {
                    // Both parses share one try.
                    var javaScriptSerializer = new JavaScriptSerializer();
                    // This parse yields the common result fields.
                    successResponse = javaScriptSerializer.Deserialize<PostGetSuccessResponse>(readerString);
                    // This parse fills the room address model.
                    // On a JSON "null" reply both outputs become null.
                    foundAddressReservation =
                        javaScriptSerializer.Deserialize<FoundAdressRoomReservationRoot>(response);
                }
                catch(Exception)  {
                    // Reported through the fallback below.
                    throw new WebException(LocalizationTools.ErrorStringJsonDeserializeError);
                }
                
                // Quality is reported as good only after both parses succeed.
                ThisAddIn.SetQuality(1);
            }
            catch (WebException webException)
            {
                // The error flag is set first in the catch, so it is true on every failure path.
                errorInRest = true;
                // Quality is reported as -1 here; the DPA branch below can raise it back to 1.
                ThisAddIn.SetQuality(-1);
                // From here on, response holds the exception text.
                response = webException.Message;
                //проверяем вернул ли REST ответ что-нибудь
                var httpWebResponse = (HttpWebResponse)webException.Response;

                // This is assigned only when the body is read.
                string errorString;
                // A null Response throws inside this try and ends in the message-only fallback.
                try
                {
                    //читаем тело ответа
                    var headerApiError = httpWebResponse.Headers["X-API-ERROR"];

                    // The code is unused here.
                    var responceCode =(int)((HttpWebResponse)webException.Response).StatusCode;
                    // A null stream becomes an exception for the catch.
                    using (var streamReader = new System.IO.StreamReader(webException.Response.GetResponseStream()
                                                                               ?? throw new InvalidOperationException()))
                    {
                        // The whole error body is read.
                        errorString = streamReader.ReadToEnd();
                    }
                }
                catch
                {
                    // The fallback is the exception message.
                    failResponse = new PostFAILURERoot { RESULT_FAILURE = response };
                    // The early return keeps errorString from being read unassigned.
                    return;
                }

                //если REST ответ не перустый, значит скорее его сформировал НАШ сервер, так что выводим текст.
                try
                {
                    //если нам нечего было сериализовать выводим exception.message поскольку нашего результата fault нет.
                    var javaScriptSerializer = new JavaScriptSerializer();
                    // A JSON "null" body yields null, which the check below guards.
                    failResponse = javaScriptSerializer.Deserialize<PostFAILURERoot>(errorString);
                    // The null check keeps a "null" body from throwing on ERROR_CODE.
                    if (failResponse != null)
                    {
                        // An unsigned-DPA error counts as quality 1.
                        if (failResponse.ERROR_CODE == LocalizationTools.ErrorCodeDpaNotSigned)
                        {
                            // This must come after the -1 above, because the last SetQuality call
                            // is the one that stands.
                            ThisAddIn.SetQuality(1);
                        }
                    }
                }
                catch
                {
                    // The fallback is the exception message.
                    failResponse = new PostFAILURERoot { RESULT_FAILURE = response };
                }
            }
        }

       
        /// <summary>
        /// Попытка обращения к Rest Api по адресу POST rest/getLastDPA
        /// </summary>
        /// <param name="successResponse">Объект в который может быть десериализован REST ответ в случае успех</param>
        /// <param name="failResponse">Объект в который может быть десериализован REST ответ в случае если code=400</param>
        /// <param name="response">Результат который приходит от сервера</param>
        /// <param name="dpa">Объект который может в дальенйшем быть конвертирован в строку dpa</param>
        public void GetLastDpa(string serverUrl, ref PostGetSuccessResponse successResponse, ref PostFAILURERoot failResponse, ref string response, ref DPARoot dpa)
        {
          
            //инициализация Url-адресса
            var uri = new Uri(serverUrl + "rest/getLastDPA");

            //содание запроса
            HttpWebRequest request = new RequestHeader().NewRequest(uri, "POST");

            // This request has no body and sets no ContentLength. Unlike the other calls, it takes
            // the server address as an argument instead of reading it from the settings.
            try
            {
                // Only the request stream is fetched and closed here; nothing is written.
                request.GetRequestStream().Close();

                //получаем ответ REST сервера
                var httpWebResponse = (HttpWebResponse)request.GetResponse();
                // The stream is unread when the status is not 200.
                var responseStream = httpWebResponse.GetResponseStream();
                //если ответ не 200 значит произошла ошибка и мы ее выводим.
                if (httpWebResponse.StatusCode != HttpStatusCode.OK)
                    throw new WebException(((int)httpWebResponse.StatusCode).ToString());
                //если потмо ответа пуст, то ошибка
                if (responseStream == null)
                    throw new WebException(HttpWebResponseGetResponseStreamIsnull);

                //читаем ответ
                var reader = new System.IO.StreamReader(responseStream);
                // The same text is parsed twice below.
                var readerString = reader.ReadToEnd();
                // The second parse reads response, which equals readerString here.
                response = readerString;

                // десериализовываем его
                try {
                    // Both parses share one try.
                    var javaScriptSerializer = new JavaScriptSerializer();
                    // This parse yields the common result fields.
                    successResponse = javaScriptSerializer.Deserialize<PostGetSuccessResponse>(readerString);
                    // The same text fills the DPA model.
                    // On a JSON "null" reply dpa becomes null.
                    dpa = javaScriptSerializer.Deserialize<DPARoot>(response);
                }
                catch(Exception)  {
                    // Reported through the fallback below.
                    throw new WebException(LocalizationTools.ErrorStringJsonDeserializeError);
                }

                // Quality is reported as good only after both parses succeed.
                ThisAddIn.SetQuality(1);
            }
            catch (WebException webException)
            {
                // Quality is reported as -1 first on every WebException path.
                ThisAddIn.SetQuality(-1);
                // From here on, response holds the exception text.
                response = webException.Message;
                //проверяем вернул ли REST ответ что-нибудь
                var httpWebResponse = (HttpWebResponse)webException.Response;

                // This is assigned only when the body is read.
                string errorString;
                // A null Response throws inside this try and ends in the message-only fallback.
                try
                {
                    //читаем тело ответа
                    var headerApiError = httpWebResponse.Headers["X-API-ERROR"];

                    // The code is unused here.
                    var responceCode =(int)((HttpWebResponse)webException.Response).StatusCode;
                    // A null stream becomes an exception for the catch.
                    using (var streamReader = new System.IO.StreamReader(webException.Response.GetResponseStream()
                                                                               ?? throw new InvalidOperationException()))
                    {
                        // The whole error body is read.
                        errorString = streamReader.ReadToEnd();
                    }
                }
                catch
                {
                    // The fallback is the exception message.
                    failResponse = new PostFAILURERoot { RESULT_FAILURE = response };
                    // The early return keeps errorString from being read unassigned.
                    return;
                }
                //если REST ответ не перустый, значит скорее его сформировал НАШ сервер, так что выводим текст.
                try
                {
                    //если нам нечего было сериализовать выводим exception.message поскольку нашего результата fault нет.
                    var javaScriptSerializer = new JavaScriptSerializer();
                    // A JSON body replaces failResponse wholesale.
                    failResponse = javaScriptSerializer.Deserialize<PostFAILURERoot>(errorString);
                }
                catch
                {
                    // The fallback is the exception message.
                    failResponse = new PostFAILURERoot { RESULT_FAILURE = response };
                }
            }
        }

        /// <summary>
        /// Попытка обращения к Rest Api по адресу POST rest/assignDPA
        /// </summary>
        /// <param name="successResponse">Объект в который может быть десериализован REST ответ в случае успех</param>
        /// <param name="failResponse">Объект в который может быть десериализован REST ответ в случае если code=400</param>
        /// <param name="response">Результат который приходит от сервера</param>
        /// <param name="idLabel">Id  личности</param>
        /// <param name="idDpa">Id скана выбранного ДПА</param>
        public void AssignDpa(int idLabel, int idDpa, ref PostGetSuccessResponse successResponse, ref PostFAILURERoot failResponse, ref string response)
        {
            //инициализация Url-адресса
            var uri = new Uri(Settings.Default.defaultUrlServer + "rest/assignDPA");
            //содание запроса
            HttpWebRequest request = new RequestHeader().NewRequest(uri, "POST");
            //тело запроса
            var bodyAssignDpa = new BodyAssignDPA()
            {
                labelId = idLabel,
                dpaId = idDpa
            };

            // создаем Json
            var jsonString = JsonConvert.SerializeObject(bodyAssignDpa);
            // One byte per ASCII character keeps the length in step with the data written.
            request.ContentLength = jsonString.Length;
            // The body holds only two numbers and sends no token; the ids come from the caller,
            // not from the settings.
            var data = Encoding.ASCII.GetBytes(jsonString);
            // On failure this method fills failResponse and returns normally, and quality is not
            // reported.
            try
            {
                // The body must be written and closed before the response is requested.
                var stream = request.GetRequestStream();
                stream.Write(data, 0, data.Length);
                stream.Close();

                //получаем ответ REST сервера
                var httpWebResponse = (HttpWebResponse)request.GetResponse();
                // The stream is unread when the status is not 200.
                var responseStream = httpWebResponse.GetResponseStream();
                //если ответ не 200 значит произошла ошибка и мы ее выводим.
                if (httpWebResponse.StatusCode != HttpStatusCode.OK)
                    throw new WebException(((int)httpWebResponse.StatusCode).ToString());
                //если потмо ответа пуст, то ошибка
                if (responseStream == null)
                    throw new WebException(HttpWebResponseGetResponseStreamIsnull);

                //читаем ответ
                var reader = new System.IO.StreamReader(responseStream);
                // The raw JSON goes to the caller through response.
                var readerString = reader.ReadToEnd();
                // The catch overwrites it with the exception message.
                response = readerString;

                // десериализовываем его
                try {
                    // Parse errors become a message-only WebException.
                    var javaScriptSerializer = new JavaScriptSerializer();
                    // This parse yields only the common result fields.
                    successResponse = javaScriptSerializer.Deserialize<PostGetSuccessResponse>(readerString);
                }
                catch(Exception)  {
                    // Reported through the fallback below.
                    throw new WebException(LocalizationTools.ErrorStringJsonDeserializeError);
                }
                
            }
            catch (WebException webException)
            {
                // From here on, response holds the exception text.
                response = webException.Message;
                //проверяем вернул ли REST ответ что-нибудь
                var httpWebResponse = (HttpWebResponse)webException.Response;

                // This is assigned only when the body is read.
                string errorString;
                // A null Response throws inside this try and ends in the message-only fallback.
                try
                {
                    //читаем тело ответа
                    var headerApiError = httpWebResponse.Headers["X-API-ERROR"];

                    // The code is unused here.
                    var responceCode =(int)((HttpWebResponse)webException.Response).StatusCode;
                    // A null stream becomes an exception for the catch.
                    using (var streamReader = new System.IO.StreamReader(webException.Response.GetResponseStream()
                                                                               ?? throw new InvalidOperationException()))
                    {
                        // The whole error body is read.
                        errorString = streamReader.ReadToEnd();
                    }
                }
                catch
                {
                    // The fallback is the exception message.
                    failResponse = new PostFAILURERoot { RESULT_FAILURE = response };
                    // The early return keeps errorString from being read unassigned.
                    return;
                }

                //если REST ответ не перустый, значит скорее его сформировал НАШ сервер, так что выводим текст.
                try
                {
                    //если нам нечего было сериализовать выводим exception.message поскольку нашего результата fault нет.
                    var javaScriptSerializer = new JavaScriptSerializer();
                    // A JSON body replaces failResponse wholesale.
                    failResponse = javaScriptSerializer.Deserialize<PostFAILURERoot>(errorString);
                }
                catch
                {
                    // The fallback is the exception message.
                    failResponse = new PostFAILURERoot { RESULT_FAILURE = response };
                }
            }
        }


        /// <summary>
        /// Попытка обращения к Rest Api по адресу POST rest/outlookPluginGetAvailableBookingObjectsByTokenUUID
        /// </summary>
        /// <param name="floorMapId">Id плана этажа</param>
        /// <param name="dateTimeFrom">Начало выбранного периода бронирования в формате yyyy-MM-dd HH-mm-ss</param>
        /// <param name="dateTimeTo">Конец выбранного периода бронирования в формате yyyy-MM-dd HH-mm-ss</param>
        /// <param name="successResponse">Объект в который может быть десериализован REST ответ в случае успех</param>
        /// <param name="failResponse">Объект в который может быть десериализован REST ответ в случае если code=400</param>
        /// <param name="response">Результат который приходит от сервера</param>
        /// <param name="bookingObjects">Найденные объекты опреленного floorMapId</param>
        public void GetOutlookPluginGetAvailableBookingObjectsByTokenUuid(int floorMapId, string dateTimeFrom, string dateTimeTo,  ref PostGetSuccessResponse successResponse, ref PostFAILURERoot failResponse, ref string response, ref AvailableObjectForBookingRoot bookingObjects)
        {
            
            //инициализация Url-адресса
            var uri = new Uri(Settings.Default.defaultUrlServer + "rest/outlookPluginGetAvailableBookingObjectsByTokenUUID");
            //содание запроса
            HttpWebRequest request = new RequestHeader().NewRequest(uri, "POST");
            //тело запроса
            var bodyGetAvalibleBookingObjectsByUuid = new BodyGetAvalibleBookingObjectsByUuid()
            {
                tokenUUID = Settings.Default.defaultTokenUUID,
                floorMapId = floorMapId,
                dateTimeFrom = dateTimeFrom,
                dateTimeTo = dateTimeTo
            };

            // создаем Json
            var jsonString = JsonConvert.SerializeObject(bodyGetAvalibleBookingObjectsByUuid);
            // One byte per ASCII character keeps the length in step with the data written. The
            // date strings are passed through exactly as the caller formatted them.
            request.ContentLength = jsonString.Length;
            // Any character outside ASCII would go out as '?'.
            var data = Encoding.ASCII.GetBytes(jsonString);
            // On failure this method fills failResponse, reports quality -1 unless the DPA rule
            // applies, and returns normally.
            try
            {
                // The body must be written and closed before the response is requested.
                var stream = request.GetRequestStream();
                stream.Write(data, 0, data.Length);
                stream.Close();

                //получаем ответ REST сервера
                var httpWebResponse = (HttpWebResponse)request.GetResponse();
                // The stream is unread when the status is not 200.
                var responseStream = httpWebResponse.GetResponseStream();
                //если ответ не 200 значит произошла ошибка и мы ее выводим.
                if (httpWebResponse.StatusCode != HttpStatusCode.OK)
                    throw new WebException(((int)httpWebResponse.StatusCode).ToString());
                //если потмо ответа пуст, то ошибка
                if (responseStream == null)
                    throw new WebException(HttpWebResponseGetResponseStreamIsnull);

                //читаем ответ
                var reader = new System.IO.StreamReader(responseStream);
                // The same text is parsed twice below.
                var readerString = reader.ReadToEnd();
                // The second parse reads response, which equals readerString here.
                response = readerString;

                // десериализовываем его
                try {
                    // Both parses share one try.
                    var javaScriptSerializer = new JavaScriptSerializer();
                    // This parse yields the common result fields.
                    successResponse = javaScriptSerializer.Deserialize<PostGetSuccessResponse>(readerString);
                    // This parse fills the available-objects model.
                    // On a JSON "null" reply bookingObjects becomes null.
                    bookingObjects = javaScriptSerializer.Deserialize<AvailableObjectForBookingRoot>(response);
                }
                catch(Exception)  {
                    // Reported through the fallback below.
                    throw new WebException(LocalizationTools.ErrorStringJsonDeserializeError);
                }

                // Quality is reported as good only after both parses succeed.
                ThisAddIn.SetQuality(1);
            }
            catch (WebException webException)
            {
                // Quality is reported as -1 here; the DPA check below can raise it back to 1.
                ThisAddIn.SetQuality(-1);
                // From here on, response holds the exception text.
                response = webException.Message;
                //проверяем вернул ли REST ответ что-нибудь
                var httpWebResponse = (HttpWebResponse)webException.Response;

                // This is assigned only when the body is read.
                string errorString;
                // A null Response throws inside this try and ends in the message-only fallback.
                try
                {
                    //читаем тело ответа
                    var headerApiError = httpWebResponse.Headers["X-API-ERROR"];

                    // The code is unused here.
                    var responceCode =(int)((HttpWebResponse)webException.Response).StatusCode;
                    // A null stream becomes an exception for the catch.
                    using (var streamReader = new System.IO.StreamReader(webException.Response.GetResponseStream()
                                                                               ?? throw new InvalidOperationException()))
                    {
                        // The whole error body is read.
                        errorString = streamReader.ReadToEnd();
                    }
                }
                catch
                {
                    // The fallback is the exception message.
                    failResponse = new PostFAILURERoot { RESULT_FAILURE = response };
                    // The early return keeps errorString from being read unassigned.
                    return;
                }
                //если REST ответ не перустый, значит скорее его сформировал НАШ сервер, так что выводим текст.
                try
                {
                    //если нам нечего было сериализовать выводим exception.message поскольку нашего результата fault нет.
                    var javaScriptSerializer = new JavaScriptSerializer();
                    // If this yields null, the next line throws and the catch replaces
                    // failResponse with the message. The DPA rule then does not apply.
                    failResponse = javaScriptSerializer.Deserialize<PostFAILURERoot>(errorString);
                    // An unsigned-DPA error counts as quality 1, and it must come after the -1 set
                    // above.
                    if (failResponse.ERROR_CODE.Equals(LocalizationTools.ErrorCodeDpaNotSigned))
                        ThisAddIn.SetQuality(1);
                }
                catch
                {
                    // The fallback is the exception message.
                    failResponse = new PostFAILURERoot { RESULT_FAILURE = response };
                }
            }
        }

        /// <summary>
        /// Попытка обращения к Rest Api по адресу POST rest/outlookPluginGetFloorMapImageById
        /// </summary>
        /// <param name="floorMapId">Id плана этажа</param>
        /// <returns>изображение этажа</returns>
        public string GetOutlookPluginGetFloorMapImageById(int floorMapId)
        {
            //инициализация Url-адресса
            var uri = new Uri(Settings.Default.defaultUrlServer + "rest/outlookPluginGetFloorMapImageById");
            //содание запроса
            HttpWebRequest request = new RequestHeader().NewRequest(uri, "POST");
            //тело запроса
            var bodyOutlookPluginGetFloorMapInfoById = new BodyOutlookPluginGetFloorMapInfoById()
            {
                tokenUUID = Settings.Default.defaultTokenUUID,
                floorMapId = floorMapId
            };

            // создаем Json
            var jsonString = JsonConvert.SerializeObject(bodyOutlookPluginGetFloorMapInfoById);
            // One byte per ASCII character keeps the length in step with the data written.
            request.ContentLength = jsonString.Length;
            // The body holds only the token and a number.
            var data = Encoding.ASCII.GetBytes(jsonString);
            // Every failure returns string.Empty, so callers cannot tell an error apart from a
            // reply without an image.
            try
            {
                // The body must be written and closed before the response is requested.
                var stream = request.GetRequestStream();
                stream.Write(data, 0, data.Length);
                stream.Close();

                //получаем ответ REST сервера
                var httpWebResponse = (HttpWebResponse)request.GetResponse();
                // The stream is unread when the status is not 200.
                var responseStream = httpWebResponse.GetResponseStream();
                //если ответ не 200 значит произошла ошибка и мы ее выводим.
                if (httpWebResponse.StatusCode != HttpStatusCode.OK)
                    throw new WebException(((int)httpWebResponse.StatusCode).ToString());
                //если потмо ответа пуст, то ошибка
                if (responseStream == null)
                    throw new WebException(HttpWebResponseGetResponseStreamIsnull);

                //читаем ответ
                var reader = new System.IO.StreamReader(responseStream);
                // The whole image payload is read into memory as text.
                var readerString = reader.ReadToEnd();
                // Unlike the other calls, this response is local and never reaches the caller.
                var response = readerString;

                // десериализовываем его
                var javaScriptSerializer = new JavaScriptSerializer()
                {
                    MaxJsonLength = int.MaxValue
                };
                // The limit above is raised because the image is carried as one JSON string. The
                // serializer's default limit of about 2 million characters would reject large
                // floor plans.
                PostGetSuccessResponseOutlookPluginGetFloorMapImageById successResponse;
                // Parse errors become a message-only WebException.
                try {
                    // Only this call sets the raised length limit; the error-body serializer below
                    // keeps the default.
                    successResponse = javaScriptSerializer.Deserialize<PostGetSuccessResponseOutlookPluginGetFloorMapImageById>(response);
                }
                catch(Exception)  {
                    // Reported through the fallback below.
                    throw new WebException(LocalizationTools.ErrorStringJsonDeserializeError);
                }
                
                // A 200 reply whose RESULT_SUCCESS is not the expected OK value is treated as an
                // error. A missing RESULT_SUCCESS throws a NullReferenceException here, which is
                // not caught by this method.
                if (!successResponse.RESULT_SUCCESS.Equals(LocalizationTools.CONST_STRING_OK))
                    throw new WebException(LocalizationTools.ERROR_STRING_RESULT_SUCCESS_NOT_EQUALS_OK);
                
                // The method returns the image as text in whatever form the server encodes
                // floorMapImageBytes.
                var image = string.Empty;
                // A null image field gives an empty string rather than null.
                if (successResponse.floorMapImageBytes != null) image = successResponse.floorMapImageBytes;
                // Quality is reported as good only after all the checks above pass.
                ThisAddIn.SetQuality(1);
                // This is the only non-empty return.
                return image;
            }
            catch (WebException webException)
            {
                // Quality is reported as -1 on every WebException path.
                ThisAddIn.SetQuality(-1);

                // This message is not returned; it is kept only locally.
                var response = webException.Message;
                //проверяем вернул ли REST ответ что-нибудь
                var httpWebResponse = (HttpWebResponse)webException.Response;

                // This starts empty, so even a partial read leaves a defined value.
                var errorString = string.Empty;
                // Any failure while reading the error body returns empty.
                try
                {
                    //читаем тело ответа
                    var headerApiError = httpWebResponse.Headers["X-API-ERROR"];

                    // The code is unused here.
                    var responceCode =(int)((HttpWebResponse)webException.Response).StatusCode;
                    // A null stream becomes an exception for the catch.
                    using (var streamReader = new System.IO.StreamReader(webException.Response.GetResponseStream()
                                                                               ?? throw new InvalidOperationException()))
                    {
                        // The whole error body is read.
                        errorString = streamReader.ReadToEnd();
                    }
                }
                catch
                {
                    // An unreadable error body yields an empty image.
                    return string.Empty;
                }
                //если REST ответ не перустый, значит скорее его сформировал НАШ сервер, так что выводим текст.
                try
                {
                    //если нам нечего было сериализовать выводим exception.message поскольку нашего результата fault нет.
                    var javaScriptSerializer = new JavaScriptSerializer();
                    // The parsed error is discarded; it does not change the return value.
                    var failResponse = javaScriptSerializer.Deserialize<PostFAILURERoot>(errorString);
                }
                catch
                {
                }
                // Every WebException path ends with an empty string.
                return string.Empty;
            }
        }


        /// <summary>
        /// Попытка обращения к Rest Api по адресу POST rest/outlookPluginGetBuildingsByTokenUUID
        /// </summary>
        /// <param name="successResponse">Объект в который может быть десериализован REST ответ в случае успех</param>
        /// <param name="failResponse">Объект в который может быть десериализован REST ответ в случае если code=400</param>
        /// <param name="response">Результат который приходит от сервера</param>
        /// <param name="buildings">Офисы пользователя с часами бронирования и планами этажей</param>
        public void GetOutlookPluginGetBuildingsByTokenUuid(ref PostGetSuccessResponse successResponse, ref PostFAILURERoot failResponse, ref string response, ref BuildingsRoot buildings)
        {
            //инициализация Url-адресса
            var uri = new Uri(Settings.Default.defaultUrlServer + "rest/outlookPluginGetBuildingsByTokenUUID");
            //содание запроса
            HttpWebRequest request = new RequestHeader().NewRequest(uri, "POST");
            //тело запроса
            var bodyGetBuildingsByTokenUuid = new BodyGetBuildingsByTokenUuid()
            {
                tokenUUID = Settings.Default.defaultTokenUUID
            };

            // создаем Json
            var jsonString = JsonConvert.SerializeObject(bodyGetBuildingsByTokenUuid);
            request.ContentLength = jsonString.Length;
            var data = Encoding.ASCII.GetBytes(jsonString);
            try
            {
                var stream = request.GetRequestStream();
                stream.Write(data, 0, data.Length);
                stream.Close();

                //получаем ответ REST сервера
                var httpWebResponse = (HttpWebResponse)request.GetResponse();
                var responseStream = httpWebResponse.GetResponseStream();
                //если ответ не 200 значит произошла ошибка и мы ее выводим.
                if (httpWebResponse.StatusCode != HttpStatusCode.OK)
                    throw new WebException(((int)httpWebResponse.StatusCode).ToString());
                //если потмо ответа пуст, то ошибка
                if (responseStream == null)
                    throw new WebException(HttpWebResponseGetResponseStreamIsnull);

                //читаем ответ
                var reader = new System.IO.StreamReader(responseStream);
                response = reader.ReadToEnd();

                // десериализовываем его
                try
                {
                    var javaScriptSerializer = new JavaScriptSerializer();
                    successResponse = javaScriptSerializer.Deserialize<PostGetSuccessResponse>(response);
                    buildings = javaScriptSerializer.Deserialize<BuildingsRoot>(response);
                }
                catch (Exception)
                {
                    throw new WebException(LocalizationTools.ErrorStringJsonDeserializeError);
                }
            }
            catch (WebException webException)
            {
                response = webException.Message;
                string errorString;
                try
                {
                    //читаем тело ответа
                    using (var streamReader = new System.IO.StreamReader(webException.Response.GetResponseStream()
                                                                               ?? throw new InvalidOperationException()))
                    {
                        errorString = streamReader.ReadToEnd();
                    }
                }
                catch
                {
                    failResponse = new PostFAILURERoot { RESULT_FAILURE = response };
                    return;
                }
                //если REST ответ не перустый, значит скорее его сформировал НАШ сервер, так что выводим текст.
                try
                {
                    var javaScriptSerializer = new JavaScriptSerializer();
                    failResponse = javaScriptSerializer.Deserialize<PostFAILURERoot>(errorString);
                }
                catch
                {
                    failResponse = new PostFAILURERoot { RESULT_FAILURE = response };
                }
            }
        }

        /// <summary>
        /// Попытка обращения к Rest Api по адресу POST rest/outlookPluginGetTagsDictionaryData
        /// </summary>
        /// <param name="successResponse">Объект в который может быть десериализован REST ответ в случае успех</param>
        /// <param name="failResponse">Объект в который может быть десериализован REST ответ в случае если code=400</param>
        /// <param name="tags">Объект который может в дальнейшем послужить для изменения Tags</param>
        public void GetTagsDictionaryData(ref PostGetSuccessResponse successResponse, ref PostFAILURERoot failResponse, ref TagsRoot tags)
        {
            //инициализация Url-адресса
            var uri = new Uri(Settings.Default.defaultUrlServer + "rest/outlookPluginGetTagsDictionaryData");
            //содание запроса
            HttpWebRequest request = new RequestHeader().NewRequest(uri, "POST");
            //тело запроса
            var bodyGetTagsDictionaryData = new BodyGetTagsDictionaryData()
            {
                tokenUUID = Settings.Default.defaultTokenUUID,
                deviceId = string.Empty
            };

            // создаем Json
            var jsonString = JsonConvert.SerializeObject(bodyGetTagsDictionaryData);
            // One byte per ASCII character keeps the length in step with the data written.
            request.ContentLength = jsonString.Length;
            // The body holds only the token and an empty device id.
            var data = Encoding.ASCII.GetBytes(jsonString);
            // On failure this method fills failResponse and returns normally, and quality is not
            // reported.
            try
            {
                // The body must be written and closed before the response is requested.
                var stream = request.GetRequestStream();
                stream.Write(data, 0, data.Length);
                stream.Close();

                //получаем ответ REST сервера
                var httpWebResponse = (HttpWebResponse)request.GetResponse();
                // The stream is unread when the status is not 200.
                var responseStream = httpWebResponse.GetResponseStream();
                //если ответ не 200 значит произошла ошибка и мы ее выводим.
                if (httpWebResponse.StatusCode != HttpStatusCode.OK)
                    throw new WebException(((int)httpWebResponse.StatusCode).ToString());
                //если потмо ответа пуст, то ошибка
                if (responseStream == null)
                    throw new WebException(HttpWebResponseGetResponseStreamIsnull);

                //читаем ответ
                var reader = new System.IO.StreamReader(responseStream);
                // The same text is parsed twice below.
                var readerString = reader.ReadToEnd();

                // десериализовываем его
                try {
                    // Both parses share one try.
                    var javaScriptSerializer = new JavaScriptSerializer();
                    // This parse yields the common result fields.
                    successResponse = javaScriptSerializer.Deserialize<PostGetSuccessResponse>(readerString);
                    // This parse fills the tags model.
                    // On a JSON "null" reply tags becomes null.
                    tags = javaScriptSerializer.Deserialize<TagsRoot>(readerString);
                }
                catch(Exception)  {
                    // Reported through the fallback below.
                    throw new WebException(LocalizationTools.ErrorStringJsonDeserializeError);
                }
            }
            catch (WebException webException)
            {
                //проверяем вернул ли REST ответ что-нибудь
                var httpWebResponse = (HttpWebResponse)webException.Response;

                // This is assigned only when the body is read.
                string errorString;
                // This is assigned only in the try below. It is definitely set when the final
                // fallback uses it, because that point is reached only if the try completed.
                int responceCode;
                // A null Response throws inside this try and ends in the message-only fallback.
                try
                {
                    //читаем тело ответа
                    var headerApiError = httpWebResponse.Headers["X-API-ERROR"];
                    // The code is read before the body. Unlike the other calls, it is kept for the
                    // fallback below.
                    responceCode =(int)((HttpWebResponse)webException.Response).StatusCode;
                    // A null stream becomes an exception for the catch.
                    using (var streamReader = new System.IO.StreamReader(webException.Response.GetResponseStream()
                                                                               ?? throw new InvalidOperationException()))
                    {
                        // The whole error body is read.
                        errorString = streamReader.ReadToEnd();
                    }
                }
                catch
                {
                    // The exception message is used directly, since this method has no response
                    // argument. No error code is set on this path.
                    failResponse = new PostFAILURERoot { RESULT_FAILURE = webException.Message };
                    // The early return keeps errorString and responceCode from being read
                    // unassigned.
                    return;
                }

                //если REST ответ не перустый, значит скорее его сформировал НАШ сервер, так что выводим текст.
                try
                {
                    //если нам нечего было сериализовать выводим exception.message поскольку нашего результата fault нет.
                    var javaScriptSerializer = new JavaScriptSerializer();
                    // A JSON body replaces failResponse wholesale.
                    failResponse = javaScriptSerializer.Deserialize<PostFAILURERoot>(errorString);
                }
                catch
                {
                    // An unparsable body keeps the HTTP status as ERROR_CODE, for example 500, so
                    // callers still get a numeric code.
                    failResponse = new PostFAILURERoot { RESULT_FAILURE = webException.Message, ERROR_CODE = responceCode};
                }
            }
        }

        /// <summary>
        /// Попытка обращения к Rest Api по адресу POST rest/putWorkplaceReservation
        /// </summary>
        /// <param name="workplaceId">ID выбраанного рабочего места, получаемый от сервера</param>
        /// <param name="startDateTime">Дата и время начала бронирования (получаются из параметров)</param>
        /// <param name="endDateTime">Дата и время конца бронирования (получаются из параметров)</param>
        /// <param name="successResponse">Объект в который может быть десериализован REST ответ в случае успех</param>
        /// <param name="failResponse">Объект в который может быть десериализован REST ответ в случае если code=400</param>
        /// <param name="response">Результат который приходит от сервера</param>
        public void PutWorkplaceReservation(int workplaceId, DateTime startDateTime, DateTime endDateTime,
            ref PostObjectReservationSuccessResponse successResponse, ref PostFAILURERootShort failResponse, ref string response)
        {
            //инициализация Url-адресса
            var uri = new Uri(Settings.Default.defaultUrlServer + "rest/putWorkplaceReservation");
            //содание запроса
            HttpWebRequest request = new RequestHeader().NewRequest(uri, "POST");
            //тело запроса
            var workplaceReservationPost = new WorkplaceReservationPost()
            {
                locale = Settings.Default.defaultLocale,
                tokenUUID = Settings.Default.defaultTokenUUID,
                deviceId = Settings.Default.defaultDeviceId,
                workplaceId = workplaceId,
                labelId = Settings.Default.defaultLabelId,
                dateTimeFrom = startDateTime.ToString("yyyy-MM-dd HH:mm:ss.fff zzz").Remove(27, 1),
                dateTimeTo = endDateTime.ToString("yyyy-MM-dd HH:mm:ss.fff zzz").Remove(27, 1)
            };

            // создаем Json
            var jsonString = JsonConvert.SerializeObject(workplaceReservationPost);
            // One byte per ASCII character keeps the length in step with the data written. The
            // dates are built in the initializer above: "yyyy-MM-dd HH:mm:ss.fff zzz" gives 29
            // characters, index 27 is the colon inside the offset, so "+03:00" is sent as "+0300".
            request.ContentLength = jsonString.Length;
            // Any character outside ASCII would go out as '?'.
            var data = Encoding.ASCII.GetBytes(jsonString);
            // The success and failure types here are the short reservation variants.
            try
            {
                // The body must be written and closed before the response is requested.
                var stream = request.GetRequestStream();
                stream.Write(data, 0, data.Length);
                stream.Close();

                //получаем ответ REST сервера
                var httpWebResponse = (HttpWebResponse)request.GetResponse();
                // The stream is unread when the status is not 200.
                var responseStream = httpWebResponse.GetResponseStream();
                //если ответ не 200 значит произошла ошибка и мы ее выводим.
                if (httpWebResponse.StatusCode != HttpStatusCode.OK)
                    throw new WebException(((int)httpWebResponse.StatusCode).ToString());
                //если потмо ответа пуст, то ошибка
                if (responseStream == null)
                    throw new WebException(HttpWebResponseGetResponseStreamIsnull);

                //читаем ответ
                var reader = new System.IO.StreamReader(responseStream);
                // The raw JSON goes to the caller through response.
                var readerString = reader.ReadToEnd();
                // The catch overwrites it with the exception message.
                response = readerString;

                // десериализовываем его
                var javaScriptSerializer = new JavaScriptSerializer();
                // Parse errors become a message-only WebException.
                try {
                    // This parse fills the reservation success model.
                    successResponse = javaScriptSerializer.Deserialize<PostObjectReservationSuccessResponse>(readerString);
                }
                catch(Exception)  {
                    // Reported through the fallback below.
                    throw new WebException(LocalizationTools.ErrorStringJsonDeserializeError);
                }
                
            }
            catch (WebException webException)
            {
                // From here on, response holds the exception text.
                response = webException.Message;
                //проверяем вернул ли REST ответ что-нибудь
                var httpWebResponse = (HttpWebResponse)webException.Response;
                // Without a server response (no connection, a timeout, an unreadable reply) only
                // the exception text is kept.
                if (httpWebResponse == null)
                {
                    failResponse = new PostFAILURERootShort { RESULT_FAILURE = response };
                    return;
                }

                // The header value is unused. Reading it requires a server response to be present.
                var headerApiError = httpWebResponse.Headers["X-API-ERROR"];
                // The status code is kept as ERROR_CODE for the fallback below.
                var responceCode =(int)((HttpWebResponse)webException.Response).StatusCode;
                //читаем тело ответа
                string errorString;
                // The error body is read outside any try, so failures here are not turned into
                // failResponse by this method.
                using (var streamReader = new System.IO.StreamReader(webException.Response.GetResponseStream()
                                                                               ?? throw new InvalidOperationException()))
                {
                    // The whole error body is read.
                    errorString = streamReader.ReadToEnd();
                }

                //если REST ответ не перустый, значит скорее его сформировал НАШ сервер, так что выводим текст.
                try
                {
                    //если нам нечего было сериализовать выводим exception.message поскольку нашего результата fault нет.
                    var javaScriptSerializer = new JavaScriptSerializer();
                    // A JSON body replaces failResponse wholesale.
                    failResponse = javaScriptSerializer.Deserialize<PostFAILURERootShort>(errorString);
                   
                }
                catch
                {
                    // The fallback keeps the exception message and the HTTP status code.
                    failResponse.RESULT_FAILURE = response;
                    // ERROR_CODE comes from the HTTP status, for example 409.
                    failResponse.ERROR_CODE = responceCode;
                }
            }
        }


        /// <summary>
        /// Попытка обращения к Rest Api по адресу POST rest/putParkingLotReservation
        /// </summary>
        /// <param name="parkingLotId">ID выбраанного парковочного места, получаемый от сервера</param>
        /// <param name="bookingCarId">ID автомобиля выбранного пользователем из БД</param>
        /// <param name="startDateTime">Дата и время начала бронирования</param>
        /// <param name="endDateTime">Дата и время конца бронирования</param>
        /// <param name="successResponse">Объект в который может быть десериализован REST ответ в случае успех</param>
        /// <param name="failResponse">Объект в который может быть десериализован REST ответ в случае если code=400</param>
        /// <param name="response">Результат который приходит от сервера</param>
        public void PutParkingLotReservation(int parkingLotId, int bookingCarId, DateTime startDateTime, DateTime endDateTime,
            ref PostObjectReservationSuccessResponse successResponse, ref PostFAILURERootShort failResponse, ref string response)
        {
            //инициализация Url-адресса
            var uri = new Uri(Settings.Default.defaultUrlServer + "rest/putParkingLotReservation");
            //содание запроса
            HttpWebRequest request = new RequestHeader().NewRequest(uri, "POST");
            //тело запроса
            ParkingLotReservationPost parkingLotReservationPost = null;
            // The value -5000 selects a body with no vehicleId, so no car is attached to the
            // booking. Every other value is sent as vehicleId.
            if (bookingCarId == -5000)
                parkingLotReservationPost = new ParkingLotReservationPost()
                {
                    locale = Settings.Default.defaultLocale,
                    tokenUUID = Settings.Default.defaultTokenUUID,
                    deviceId = Settings.Default.defaultDeviceId,
                    parkingLotId = parkingLotId,
                    labelId = Settings.Default.defaultLabelId,
                    dateTimeFrom = startDateTime.ToString("yyyy-MM-dd HH:mm:ss.fff zzz").Remove(27, 1),
                    dateTimeTo = endDateTime.ToString("yyyy-MM-dd HH:mm:ss.fff zzz").Remove(27, 1)
                };
            else
            {
                // The same fields plus vehicleId. The dates use the same 29-character format, with
                // the offset colon at index 27 removed.
                parkingLotReservationPost = new ParkingLotReservationPost()
                {
                    locale = Settings.Default.defaultLocale,
                    tokenUUID = Settings.Default.defaultTokenUUID,
                    deviceId = Settings.Default.defaultDeviceId,
                    parkingLotId = parkingLotId,
                    vehicleId = bookingCarId,
                    labelId = Settings.Default.defaultLabelId,
                    dateTimeFrom = startDateTime.ToString("yyyy-MM-dd HH:mm:ss.fff zzz").Remove(27, 1),
                    dateTimeTo = endDateTime.ToString("yyyy-MM-dd HH:mm:ss.fff zzz").Remove(27, 1)
                };
            }
            // создаем Json
            var jsonString = JsonConvert.SerializeObject(parkingLotReservationPost);
            // One byte per ASCII character keeps the length in step with the data written.
            request.ContentLength = jsonString.Length;
            // Any character outside ASCII would go out as '?'.
            var data = Encoding.ASCII.GetBytes(jsonString);
            // The success and failure types here are the short reservation variants.
            try
            {
                // The body must be written and closed before the response is requested.
                var stream = request.GetRequestStream();
                stream.Write(data, 0, data.Length);
                stream.Close();

                //получаем ответ REST сервера
                var httpWebResponse = (HttpWebResponse)request.GetResponse();
                // The stream is unread when the status is not 200.
                var responseStream = httpWebResponse.GetResponseStream();
                //если ответ не 200 значит произошла ошибка и мы ее выводим.
                if (httpWebResponse.StatusCode != HttpStatusCode.OK)
                    throw new WebException(((int)httpWebResponse.StatusCode).ToString());
                //если потмо ответа пуст, то ошибка
                if (responseStream == null)
                    throw new WebException(HttpWebResponseGetResponseStreamIsnull);

                //читаем ответ
                var reader = new System.IO.StreamReader(responseStream);
                // The raw JSON goes to the caller through response.
                var readerString = reader.ReadToEnd();
                // The catch overwrites it with the exception message.
                response = readerString;

                // десериализовываем его
                var javaScriptSerializer = new JavaScriptSerializer();
                // Parse errors become a message-only WebException.
                try {
                    // This parse fills the reservation success model.
                    successResponse = javaScriptSerializer.Deserialize<PostObjectReservationSuccessResponse>(readerString);
                }
                catch(Exception)  {
                    // Reported through the fallback below.
                    throw new WebException(LocalizationTools.ErrorStringJsonDeserializeError);
                }
                
            }
            catch (WebException webException)
            {
                // From here on, response holds the exception text.
                response = webException.Message;
                //проверяем вернул ли REST ответ что-нибудь
                var httpWebResponse = (HttpWebResponse)webException.Response;
                // Without a server response (no connection, a timeout, an unreadable reply) only
                // the exception text is kept.
                if (httpWebResponse == null)
                {
                    failResponse = new PostFAILURERootShort { RESULT_FAILURE = response };
                    return;
                }

                // The header value is unused. Reading it requires a server response to be present.
                var headerApiError = httpWebResponse.Headers["X-API-ERROR"];
                // The status code is kept as ERROR_CODE for the fallback below.
                var responceCode =(int)((HttpWebResponse)webException.Response).StatusCode;
                //читаем тело ответа
                string errorString;
                // The error body is read outside any try, so failures here are not turned into
                // failResponse by this method.
                using (var streamReader = new System.IO.StreamReader(webException.Response.GetResponseStream()
                                                                               ?? throw new InvalidOperationException()))
                {
                    // The whole error body is read.
                    errorString = streamReader.ReadToEnd();
                }

                //если REST ответ не перустый, значит скорее его сформировал НАШ сервер, так что выводим текст.
                try
                {
                    //если нам нечего было сериализовать выводим exception.message поскольку нашего результата fault нет.
                    var javaScriptSerializer = new JavaScriptSerializer();
                    // A JSON body replaces failResponse wholesale.
                    failResponse = javaScriptSerializer.Deserialize<PostFAILURERootShort>(errorString);
                }
                catch
                {
                    // The fallback keeps the exception message and the HTTP status code.
                    failResponse.RESULT_FAILURE = response;
                    // ERROR_CODE comes from the HTTP status.
                    failResponse.ERROR_CODE = responceCode;
                }
            }
        }




        /// <summary>
        /// Попытка обращения к Rest Api по адресу POST rest/putAppointmentV2
        /// </summary>
        public void PutRoomReservation(int roomId, string appointmentSubject, DateTime startDateTime, DateTime endDateTime,
            ref PostObjectReservationSuccessResponse successResponse, ref PostFAILURERootShort failResponse, ref string response)
        {
            //инициализация Url-адресса
            var uri = new Uri(Settings.Default.defaultUrlServer + "rest/putAppointmentV2");
            //содание запроса
            HttpWebRequest request = new RequestHeader().NewRequest(uri, "POST");
            //тело запроса
            var roomIdsList = new System.Collections.Generic.List<int> { roomId };
            // The attendee list is sent as an empty list rather than omitted, so the JSON contains
            // [] instead of null.
            var attendeeIdsList = new System.Collections.Generic.List<string> { };
            // The offset colon at index 27 is removed from each date, turning "+03:00" into
            // "+0300". The room list always holds exactly the one roomId.
            var appointmentsV2 = new AppointmentsV2()
            {
                dateTimeFrom = startDateTime.ToString("yyyy-MM-dd HH:mm:ss.fff zzz").Remove(27, 1),
                dateTimeTo = endDateTime.ToString("yyyy-MM-dd HH:mm:ss.fff zzz").Remove(27, 1),
                roomIds = roomIdsList,
                subject = appointmentSubject,
                tokenUUID = Settings.Default.defaultTokenUUID,
                deviceId = Settings.Default.defaultDeviceId,
                labelId = Settings.Default.defaultLabelId,
                body = "",
                attendeeIds = attendeeIdsList
            };

            // создаем Json
            var jsonString = JsonConvert.SerializeObject(appointmentsV2);
            // The subject is free text, so the body goes out as UTF-8 and its length is counted in
            // bytes.
            request.ContentLength = Encoding.UTF8.GetByteCount(jsonString);
            var data = Encoding.UTF8.GetBytes(jsonString);
            // The success and failure types here are the short reservation variants.
            try
            {
                // The body must be written and closed before the response is requested.
                var stream = request.GetRequestStream();
                stream.Write(data, 0, data.Length);
                stream.Close();

                //получаем ответ REST сервера
                var httpWebResponse = (HttpWebResponse)request.GetResponse();
                // The stream is unread when the status is not 200.
                var responseStream = httpWebResponse.GetResponseStream();
                //если ответ не 200 значит произошла ошибка и мы ее выводим.
                if (httpWebResponse.StatusCode != HttpStatusCode.OK)
                    throw new WebException(((int)httpWebResponse.StatusCode).ToString());
                //если потмо ответа пуст, то ошибка
                if (responseStream == null)
                    throw new WebException(HttpWebResponseGetResponseStreamIsnull);

                //читаем ответ
                var reader = new System.IO.StreamReader(responseStream);
                // The raw JSON goes to the caller through response.
                var readerString = reader.ReadToEnd();
                // The catch overwrites it with the exception message.
                response = readerString;

                // десериализовываем его
                var javaScriptSerializer = new JavaScriptSerializer();
                // Parse errors become a message-only WebException.
                try
                {
                    // This parse fills the reservation success model.
                    successResponse = javaScriptSerializer.Deserialize<PostObjectReservationSuccessResponse>(readerString);
                }
                catch (Exception)
                {
                    // Reported through the fallback below.
                    throw new WebException(LocalizationTools.ErrorStringJsonDeserializeError);
                }
                
            }
            catch (WebException webException)
            {
                // From here on, response holds the exception text.
                response = webException.Message;
                //проверяем вернул ли REST ответ что-нибудь
                var httpWebResponse = (HttpWebResponse)webException.Response;
                // Without a server response (no connection, a timeout, an unreadable reply) only
                // the exception text is kept.
                if (httpWebResponse == null)
                {
                    failResponse = new PostFAILURERootShort { RESULT_FAILURE = response };
                    return;
                }
         
                 // The header value is unused. Reading it requires a server response to be
                 // present.
                 var headerApiError = httpWebResponse.Headers["X-API-ERROR"];
                 // The status code is kept as ERROR_CODE for the fallback below.
                 var responceCode =(int)((HttpWebResponse)webException.Response).StatusCode;
                //читаем тело ответа
                string errorString;
                // The error body is read outside any try, so failures here are not turned into
                // failResponse by this method.
                using (var streamReader = new System.IO.StreamReader(webException.Response.GetResponseStream()
                                                                               ?? throw new InvalidOperationException()))
                {
                    // The whole error body is read.
                    errorString = streamReader.ReadToEnd();
                }

                //если REST ответ не перустый, значит скорее его сформировал НАШ сервер, так что выводим текст.
                try
                {
                    //если нам нечего было сериализовать выводим exception.message поскольку нашего результата fault нет.
                    var javaScriptSerializer = new JavaScriptSerializer();
                    // A JSON body replaces failResponse wholesale.
                    failResponse = javaScriptSerializer.Deserialize<PostFAILURERootShort>(errorString);
                }
                catch
                {
                    // The fallback keeps the exception message and the HTTP status code.
                    failResponse.RESULT_FAILURE = response;
                    // ERROR_CODE comes from the HTTP status.
                    failResponse.ERROR_CODE = responceCode;
                }
            }
        }
    }
}
