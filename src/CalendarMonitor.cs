/*
 * Wraps the calendar's Items collection and re-raises its ItemChange event as a typed
 * AppointmentModified event carrying the changed appointment.
 */
using System;
using Outlook = Microsoft.Office.Interop.Outlook;

namespace OutlookAddIn2
{
    /// <summary>
    /// Следит за изменением записей календаря. Хранит ссылку на Items, иначе Outlook
    /// перестаёт присылать события.
    /// </summary>
    public class CalendarMonitor
    {
        private readonly Outlook.Items _items;

        public event EventHandler<EventArgs<Outlook.AppointmentItem>> AppointmentModified;

        public CalendarMonitor(Outlook.MAPIFolder calendar)
        {
            _items = calendar.Items;
            ((Outlook.ItemsEvents_Event)_items).ItemChange += new Outlook.ItemsEvents_ItemChangeEventHandler(Items_ItemChange);
        }

        private void Items_ItemChange(object item)
        {
            // Changed items that are not appointments are ignored, and nothing is raised when no
            // handler is attached.
            var appointment = item as Outlook.AppointmentItem;
            if (appointment != null)
                AppointmentModified?.Invoke(this, new EventArgs<Outlook.AppointmentItem>(appointment));
        }
    }
}
