// Stand-in for Outlook, the host that loads the add-in (Outlook cannot be had here): the part of
// Office that shows the add-in's ribbon XML as buttons. A control's label comes from `label` or
// its getLabel callback, its visibility from getVisible (default visible), its image from
// getImage; a click calls onAction. Refresh() asks getLabel and getVisible again (after
// IRibbonUI.Invalidate and after each click). A callback's exception goes to the status line.
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using System.Xml.Linq;
using Microsoft.VisualStudio.Tools.Applications.Runtime;

namespace OutlookHost
{
    internal sealed class OfficeRibbon
    {
        private readonly AddInLoader loader;
        private readonly Action<string> report;
        private readonly List<Entry> entries = new List<Entry>();

        private sealed class Entry
        {
            public XElement Xml;
            public Func<object> Context;
            public Func<bool> Shown;
            public Action<string, bool> Apply;
        }

        public OfficeRibbon(AddInLoader loader, Action<string> report)
        {
            this.loader = loader;
            this.report = report;
        }

        /// <summary>The buttons of tab or context menu idMso in the ribbon XML for ribbonId, as
        /// WinForms buttons added to a panel.</summary>
        public void AddButtons(Control.ControlCollection panel, string ribbonId, string idMso, Func<object> context)
        {
            foreach (XElement xml in Buttons(ribbonId, idMso))
            {
                var button = new Button { AutoSize = true, Image = Icon(xml, context), TextImageRelation = TextImageRelation.ImageBeforeText };
                var entry = new Entry { Xml = xml, Context = context, Shown = () => true, Apply = (text, visible) => { button.Text = text; button.Visible = visible; } };
                button.Click += (s, e) => Click(entry);
                entries.Add(entry);
                panel.Add(button);
            }
        }

        /// <summary>The same as menu items of a context menu; shown() says whether the group
        /// belongs to the place the menu was opened on.</summary>
        public void AddMenuItems(ToolStripItemCollection menu, string ribbonId, string idMso, Func<object> context, Func<bool> shown)
        {
            foreach (XElement xml in Buttons(ribbonId, idMso))
            {
                var item = new ToolStripMenuItem { Image = Icon(xml, context) };
                var entry = new Entry { Xml = xml, Context = context, Shown = shown, Apply = (text, visible) => { item.Text = text; item.Visible = visible; } };
                item.Click += (s, e) => Click(entry);
                entries.Add(entry);
                menu.Add(item);
            }
        }

        public void Refresh()
        {
            foreach (Entry entry in entries)
            {
                string id = (string)entry.Xml.Attribute("id");
                string label = (string)entry.Xml.Attribute("label") ?? Call(entry, "getLabel") as string;
                object visible = entry.Xml.Attribute("getVisible") != null ? Call(entry, "getVisible") : null;
                entry.Apply(string.IsNullOrEmpty(label) ? id : label, !(visible is false) && entry.Shown());
            }
        }

        private void Click(Entry entry)
        {
            report("");
            Call(entry, "onAction");
            Refresh();
        }

        private IEnumerable<XElement> Buttons(string ribbonId, string idMso)
        {
            string xml = loader.Ribbon != null ? loader.GetCustomUI(ribbonId) : null;
            if (string.IsNullOrEmpty(xml))
                return Enumerable.Empty<XElement>();
            return XDocument.Parse(xml).Descendants()
                .Where(e => (e.Name.LocalName == "tab" || e.Name.LocalName == "contextMenu") && (string)e.Attribute("idMso") == idMso)
                .SelectMany(e => e.Descendants().Where(b => b.Name.LocalName == "button"))
                .ToList();
        }

        private Image Icon(XElement xml, Func<object> context)
        {
            if (xml.Attribute("getImage") == null)
                return null;
            Image image = Call(new Entry { Xml = xml, Context = context }, "getImage") as Image;
            return image == null ? null : new Bitmap(image, 16, 16);
        }

        // Office calls the callback named in the attribute; its exception shows in the status line.
        private object Call(Entry entry, string attribute)
        {
            string callback = (string)entry.Xml.Attribute(attribute);
            if (callback == null)
                return null;
            string id = (string)entry.Xml.Attribute("id");
            try
            {
                return loader.Ribbon.Invoke(callback, id, entry.Context());
            }
            catch (Exception e)
            {
                while (e.InnerException != null)
                    e = e.InnerException;
                report(callback + " (" + id + "): " + e.Message);
                return null;
            }
        }
    }
}
