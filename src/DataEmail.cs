/*
 * Exposes one static, settable list of strings shared across the add-in; it is null until
 * assigned.
 */
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using System.Windows.Forms;
using Outlook = Microsoft.Office.Interop.Outlook;
using Microsoft.Office.Core;
using System.Net.Http;

namespace OutlookAddIn2
{
    public class DataEmail
    {
        public static List<string> Value { get; set; }
    }
}
