// Stand-in for Outlook, the host that loads the add-in (Outlook cannot be had here): its one
// window. On top the explorer's ribbon buttons (TabCalendar); the calendar, whose selection is the
// explorer's Selection, with the selected time range (CalendarView.SelectedStartTime/EndTime) and
// a right-click menu (ContextMenuCalendarItem, ContextMenuCalendarView); the Inbox; on the right
// the opened item (the active inspector) with its ribbon buttons; a status line at the bottom.
using System;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using Microsoft.VisualStudio.Tools.Applications.Runtime;
using Outlook = Microsoft.Office.Interop.Outlook;

namespace OutlookHost
{
    internal sealed class HostForm : Form
    {
        private const string DateFormat = "yyyy-MM-dd HH:mm";
        private readonly Outlook.Application app;
        private readonly AddInLoader loader;
        private readonly MailFolder mailFolder;
        private readonly OfficeRibbon ribbon;
        private readonly ListView calendar = NewList("Subject", 220, "Start", 120, "End", 120, "Location", 320);
        private readonly ListView inbox = NewList("To", 200, "Subject", 420);
        private readonly DateTimePicker rangeFrom = NewPicker(), rangeTo = NewPicker(), itemStart = NewPicker(), itemEnd = NewPicker();
        private readonly Label status = new Label { Dock = DockStyle.Bottom, Height = 24, TextAlign = ContentAlignment.MiddleLeft, ForeColor = Color.DarkRed, BorderStyle = BorderStyle.Fixed3D };
        private readonly Label itemTitle = new Label { AutoSize = true, Font = new Font(SystemFonts.DefaultFont, FontStyle.Bold) };
        private readonly Label itemText = new Label { AutoSize = true, MaximumSize = new Size(370, 0) };
        private readonly TextBox mailBody = new TextBox { Multiline = true, ReadOnly = true, ScrollBars = ScrollBars.Vertical, Size = new Size(370, 220) };
        private readonly FlowLayoutPanel appointmentPane = Column(), mailPane = Column();
        private readonly Timer mailTimer = new Timer { Interval = 1000 };
        private bool filling;

        public HostForm(Outlook.Application app, AddInLoader loader, MailFolder mailFolder)
        {
            this.app = app;
            this.loader = loader;
            this.mailFolder = mailFolder;
            ribbon = new OfficeRibbon(loader, text => status.Text = text);
            Text = "Outlook (stand-in) with OutlookAddIn2";
            Size = new Size(1250, 800);
            Func<object> explorer = () => app.ActiveExplorer();
            Func<object> inspector = () => app.ActiveInspector();

            // Calendar: the selected time range, the entries and their context menu.
            var range = new FlowLayoutPanel { Dock = DockStyle.Top, AutoSize = true };
            range.Controls.AddRange(new Control[] { Caption("Selected time from"), rangeFrom, Caption("to"), rangeTo });
            var menu = new ContextMenuStrip();
            bool onItem = false;
            ribbon.AddMenuItems(menu.Items, AddInLoader.ExplorerRibbonId, "ContextMenuCalendarItem", explorer, () => onItem);
            ribbon.AddMenuItems(menu.Items, AddInLoader.ExplorerRibbonId, "ContextMenuCalendarView", explorer, () => !onItem);
            menu.Opening += (s, e) =>
            {
                // As in Outlook: on an entry the entry's menu (the entry becomes selected), elsewhere the time range's.
                ListViewItem hit = calendar.HitTest(calendar.PointToClient(Cursor.Position)).Item;
                onItem = hit != null;
                if (hit != null && !hit.Selected)
                {
                    calendar.SelectedItems.Clear();
                    hit.Selected = true;
                }
                ribbon.Refresh();
            };
            calendar.ContextMenuStrip = menu;
            calendar.SelectedIndexChanged += (s, e) => { if (!filling) SyncSelection(); };
            calendar.DoubleClick += (s, e) => Try(() => (calendar.FocusedItem?.Tag as Outlook.AppointmentItem)?.Display());
            var view = (Outlook.CalendarView)app.ActiveExplorer().CurrentView;
            rangeFrom.Value = view.SelectedStartTime;
            rangeTo.Value = view.SelectedEndTime;
            rangeFrom.ValueChanged += (s, e) => view.SelectedStartTime = rangeFrom.Value;
            rangeTo.ValueChanged += (s, e) => view.SelectedEndTime = rangeTo.Value;
            // As Outlook's New Appointment: a plain appointment over the selected time range, saved and opened.
            range.Controls.Add(NewButton("New appointment", () =>
            {
                // Unlike Outlook, whose New Appointment opens an unsaved item that reaches the
                // calendar only when the user saves it, this stub saves the appointment before
                // opening it. The appointment is therefore in the calendar at once, even if its
                // window is then closed without saving.
                var appointment = (Outlook.AppointmentItem)app.Session.Calendar.Items.Add();
                appointment.Subject = "New appointment";
                appointment.Start = view.SelectedStartTime;
                appointment.End = view.SelectedEndTime;
                appointment.Save();
                appointment.Display();
            }));
            inbox.DoubleClick += (s, e) => Try(() => (inbox.FocusedItem?.Tag as Outlook.MailItem)?.Display());

            var calendarBox = new GroupBox { Text = "Calendar (right-click for the add-in's menu, double-click to open)", Dock = DockStyle.Fill };
            calendarBox.Controls.Add(calendar);
            calendarBox.Controls.Add(range);
            var inboxBox = new GroupBox { Text = "Inbox (" + mailFolder.Path + ")", Dock = DockStyle.Fill };
            inboxBox.Controls.Add(inbox);
            var middle = new TableLayoutPanel { Dock = DockStyle.Fill, ColumnCount = 1, RowCount = 2 };
            middle.RowStyles.Add(new RowStyle(SizeType.Percent, 60));
            middle.RowStyles.Add(new RowStyle(SizeType.Percent, 40));
            middle.Controls.Add(calendarBox, 0, 0);
            middle.Controls.Add(inboxBox, 0, 1);

            // The opened item (inspector): an appointment or a mail, each with its ribbon tab. As in
            // Outlook's inspector, Start and End change the open item at once; Save saves it.
            itemStart.ValueChanged += (s, e) => WithAppointment(a => a.Start = itemStart.Value);
            itemEnd.ValueChanged += (s, e) => WithAppointment(a => a.End = itemEnd.Value);
            appointmentPane.Controls.AddRange(new Control[] { Caption("Start"), itemStart, Caption("End"), itemEnd, Row(
                NewButton("Save", () => WithAppointment(a => a.Save())),
                NewButton("Delete", () => WithAppointment(a => a.Delete())),
                NewButton("Close", app.CloseInspector)) });
            var appointmentRibbon = Column();
            ribbon.AddButtons(appointmentRibbon.Controls, "Microsoft.Outlook.Appointment", "TabAppointment", inspector);
            appointmentPane.Controls.Add(appointmentRibbon);
            var mailRibbon = Column();
            ribbon.AddButtons(mailRibbon.Controls, "Microsoft.Outlook.Mail.Read", "TabReadMessage", inspector);
            mailPane.Controls.AddRange(new Control[] { mailBody, mailRibbon, NewButton("Close", app.CloseInspector) });
            var itemBox = new GroupBox { Text = "Opened item (inspector)", Dock = DockStyle.Right, Width = 400 };
            var itemColumn = Column();
            itemColumn.Dock = DockStyle.Fill;
            itemColumn.AutoScroll = true;
            itemColumn.Controls.AddRange(new Control[] { itemTitle, itemText, appointmentPane, mailPane });
            itemBox.Controls.Add(itemColumn);

            // The explorer's ribbon (tab TabCalendar).
            var top = new FlowLayoutPanel { Dock = DockStyle.Top, AutoSize = true, BackColor = Color.AliceBlue };
            ribbon.AddButtons(top.Controls, AddInLoader.ExplorerRibbonId, "TabCalendar", explorer);

            // Docking goes from the last control added to the first: the fill goes first.
            Controls.AddRange(new Control[] { middle, itemBox, top, status });

            app.Session.Calendar.Changed += (s, e) => OnUiThread(FillCalendar);
            app.Session.Inbox.Changed += (s, e) => OnUiThread(FillInbox);
            app.InspectorChanged += (s, e) => OnUiThread(ShowInspector);
            if (loader.Ribbon != null)
                loader.Ribbon.Invalidated += (s, e) => OnUiThread(ribbon.Refresh);
            System.Windows.Forms.Application.ThreadException += (s, e) => status.Text = Innermost(e.Exception).Message;
            mailTimer.Tick += (s, e) => mailFolder.Poll();
        }

        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);
            FillCalendar();
            FillInbox();
            ShowInspector();
            mailFolder.Poll();
            mailTimer.Start();
        }

        // Outlook quits: the add-in's shutdown, then the process ends (the add-in's timers with it).
        protected override void OnFormClosed(FormClosedEventArgs e)
        {
            mailTimer.Stop();
            try
            {
                loader.Shutdown();
            }
            catch (Exception ex)
            {
                Console.Error.WriteLine("Outlook stand-in: the add-in's shutdown threw " + ex);
            }
            base.OnFormClosed(e);
            Environment.Exit(0);
        }

        private void FillCalendar()
        {
            var selected = calendar.SelectedItems.Cast<ListViewItem>().Select(i => i.Tag).ToList();
            filling = true;
            calendar.BeginUpdate();
            calendar.Items.Clear();
            foreach (Outlook.AppointmentItem a in app.Session.Calendar.Items.OfType<Outlook.AppointmentItem>().OrderBy(a => a.Start))
            {
                var item = calendar.Items.Add(new ListViewItem(new[] { a.Subject ?? "", a.Start.ToString(DateFormat), a.End.ToString(DateFormat), a.Location ?? "" }) { Tag = a });
                item.Selected = selected.Contains(a);
            }
            calendar.EndUpdate();
            filling = false;
            SyncSelection();
        }

        private void SyncSelection()
        {
            app.ActiveExplorer().Selection.Set(calendar.SelectedItems.Cast<ListViewItem>().Select(i => i.Tag).ToArray());
        }

        private void FillInbox()
        {
            inbox.BeginUpdate();
            inbox.Items.Clear();
            foreach (Outlook.MailItem m in app.Session.Inbox.Items.OfType<Outlook.MailItem>())
                inbox.Items.Add(new ListViewItem(new[] { m.To ?? "", m.Subject ?? "" }) { Tag = m });
            inbox.EndUpdate();
        }

        private void ShowInspector()
        {
            object item = app.ActiveInspector()?.CurrentItem;
            var appointment = item as Outlook.AppointmentItem;
            var mail = item as Outlook.MailItem;
            itemTitle.Text = appointment != null ? "Appointment" : mail != null ? "Mail" : "No item is open.";
            itemText.Text = appointment != null ? "Subject: " + appointment.Subject + "\nLocation: " + appointment.Location
                : mail != null ? "To: " + mail.To + "\nSubject: " + mail.Subject : "";
            if (appointment != null)
            {
                itemStart.Value = appointment.Start;
                itemEnd.Value = appointment.End;
            }
            mailBody.Text = mail?.Body ?? "";
            appointmentPane.Visible = appointment != null;
            mailPane.Visible = mail != null;
            ribbon.Refresh();
        }

        private void WithAppointment(Action<Outlook.AppointmentItem> action)
        {
            if (app.ActiveInspector()?.CurrentItem is Outlook.AppointmentItem appointment)
                action(appointment);
        }

        // Model events and IRibbonUI.Invalidate can come from the add-in's timer threads.
        private void OnUiThread(Action action)
        {
            if (IsHandleCreated && !IsDisposed)
                BeginInvoke(action);
        }

        private void Try(Action action)
        {
            try
            {
                status.Text = "";
                action();
            }
            catch (Exception e)
            {
                status.Text = Innermost(e).Message;
            }
        }

        private static Exception Innermost(Exception e)
        {
            while (e.InnerException != null)
                e = e.InnerException;
            return e;
        }

        private Button NewButton(string text, Action click)
        {
            var button = new Button { Text = text, AutoSize = true };
            button.Click += (s, e) => Try(click);
            return button;
        }

        private static ListView NewList(params object[] columns)
        {
            var list = new ListView { View = View.Details, FullRowSelect = true, HideSelection = false, Dock = DockStyle.Fill };
            for (int i = 0; i < columns.Length; i += 2)
                list.Columns.Add((string)columns[i], (int)columns[i + 1]);
            return list;
        }

        private static DateTimePicker NewPicker() =>
            new DateTimePicker { Format = DateTimePickerFormat.Custom, CustomFormat = DateFormat, ShowUpDown = true, Width = 150 };

        private static Label Caption(string text) => new Label { Text = text, AutoSize = true, Margin = new Padding(3, 7, 3, 0) };

        private static FlowLayoutPanel Column() =>
            new FlowLayoutPanel { FlowDirection = FlowDirection.TopDown, WrapContents = false, AutoSize = true };

        private static FlowLayoutPanel Row(params Control[] controls)
        {
            var row = new FlowLayoutPanel { AutoSize = true, WrapContents = false };
            row.Controls.AddRange(controls);
            return row;
        }
    }
}
