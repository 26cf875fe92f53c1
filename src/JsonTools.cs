/*
 * Wraps JavaScriptSerializer so that any parse failure, or a null result, reaches callers as a
 * WebException carrying a localized message.
 */
using System;
using System.Net;
using System.Web.Script.Serialization;

namespace OutlookAddIn2
{
    class JsonTools
    {
        internal static object Deserialize(JavaScriptSerializer ser, string responseContent)
        {
            try
            {
                object requestResults = ser.Deserialize<object>(responseContent);
                // A null result is routed into the same catch.
                if (requestResults == null) throw new Exception();
                return requestResults;
            }
            catch (Exception)
            {
                throw new WebException(LocalizationTools.ErrorStringJsonDeserializeError);
            }
        }
    }
}
