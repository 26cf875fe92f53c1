/*
 * Holds add-in-wide static settings: two flags in LogIn and, in Language, a flag, a locale string
 * and a dictionary list.
 */
using Newtonsoft.Json;
using System.Net.Http;
using System.Windows.Forms;
using Newtonsoft.Json.Linq;
using System.Collections.Generic;
using System.Web.UI;
using Microsoft.Office.Interop.Outlook;

namespace OutlookAddIn2
{
    internal static class LogIn
    {
        public static bool Value { get; set; }
        public static bool Debug { get; set; }
    }

    public class Language
    {
        public static bool Ru { get; set; }
        public static string Locale { get; set; }
        /// <summary>
        /// Null until some code assigns it, so readers must check before use.
        /// </summary>
        public static List<DictionaryItem> LanguageDictionaryMain { get; set; }


    }

}
