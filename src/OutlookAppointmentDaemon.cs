/*
 * Finds, creates, moves and deletes reservation entries in the default Outlook calendar. An entry
 * counts as a reservation when its BillingInformation parses as AppointmentInfo with the marker
 * subject and an id; every lookup scans the whole calendar. Server data drives changes:
 * FindAndUpdateTime moves an entry to the server's times, and
 * CheckAppointmentsForValidObjectsReservations deletes entries whose ids the server no longer
 * lists.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web.Script.Serialization;
using Outlook = Microsoft.Office.Interop.Outlook;

namespace OutlookAddIn2
{
    /// <summary>
    /// Записи календаря Outlook, связанные с бронями. Данные брони хранятся в BillingInformation
    /// в виде JSON AppointmentInfo.
    /// </summary>
    public class OutlookAppointmentDaemon
    {
        private static Outlook.MAPIFolder GetCalendar()
        {
            return Globals.ThisAddIn.Application.Session.GetDefaultFolder(Outlook.OlDefaultFolders.olFolderCalendar);
        }

        // Записи календаря, созданные надстройкой, вместе с данными брони
        private static List<KeyValuePair<Outlook.AppointmentItem, AppointmentInfo>> GetReservationAppointments()
        {
            var serializer = new JavaScriptSerializer();
            var result = new List<KeyValuePair<Outlook.AppointmentItem, AppointmentInfo>>();
            foreach (var item in GetCalendar().Items)
            {
                var appointment = item as Outlook.AppointmentItem;
                if (string.IsNullOrEmpty(appointment?.BillingInformation))
                    continue;
                AppointmentInfo appointmentInfo;
                try
                {
                    appointmentInfo = serializer.Deserialize<AppointmentInfo>(appointment.BillingInformation);
                }
                catch
                {
                    // Billing text that is not valid AppointmentInfo JSON is skipped instead of
                    // ending the scan.
                    continue;
                }
                // The marker lives in AppointmentInfo.subject, not the visible Subject, so
                // renaming an entry does not detach it from its reservation.
                if (appointmentInfo?.id != null && appointmentInfo.subject == LocalizationTools.CONST_STRING_SMART_OFFICE)
                    result.Add(new KeyValuePair<Outlook.AppointmentItem, AppointmentInfo>(appointment, appointmentInfo));
            }
            return result;
        }

        public void AddAppointmentToOutlook(string subject, string body, bool allDayEvent, string location,
            DateTime start, DateTime end, string reservationId, string categories,
            TypeBookingObject typeBookingObject, string objectName)
        {
            // Items.Add creates the entry in the default calendar; nothing is stored until Save at
            // the end.
            var appointment = (Outlook.AppointmentItem)GetCalendar().Items.Add(Outlook.OlItemType.olAppointmentItem);
            appointment.Subject = subject;
            appointment.Body = body;
            appointment.AllDayEvent = allDayEvent;
            appointment.Location = location;
            appointment.Start = start;
            appointment.End = end;
            if (categories != null)
                appointment.Categories = categories;
            appointment.BusyStatus = Outlook.OlBusyStatus.olBusy;
            appointment.BillingInformation = new JavaScriptSerializer().Serialize(new AppointmentInfo()
            {
                subject = LocalizationTools.CONST_STRING_SMART_OFFICE,
                id = reservationId,
                dateFrom = start,
                dateTo = end,
                typeBookingObject = typeBookingObject
            });
            appointment.Save();
        }

        /// <summary>
        /// Returns whether an entry with this id and type exists; a found entry is also moved to
        /// the given times.
        /// </summary>
        public bool IsAppointmentFoundedById(string id, string dateTimeFrom, string dateTimeTo, TypeBookingObject type)
        {
            return FindAndUpdateTime(id, dateTimeFrom, dateTimeTo, type);
        }

        // Id брони переговорной - строка, сравнивается как есть
        public bool IsRoomAppointmentFoundedById(string id, string dateTimeFrom, string dateTimeTo, TypeBookingObject type)
        {
            return FindAndUpdateTime(id, dateTimeFrom, dateTimeTo, type);
        }

        // Если запись найдена, а сервер перенёс бронь, время записи меняется без вопроса пользователю
        private static bool FindAndUpdateTime(string id, string dateTimeFrom, string dateTimeTo, TypeBookingObject type)
        {
            // FirstOrDefault on the pair list yields a default pair with a null Key when nothing
            // matches, which is why Key is tested.
            var found = GetReservationAppointments().FirstOrDefault(a => a.Value.id == id && a.Value.typeBookingObject == type);
            if (found.Key == null)
                return false;

            // Both times must be text DateTime.Parse accepts, or it throws before any change is
            // made.
            var start = DateTime.Parse(dateTimeFrom);
            var end = DateTime.Parse(dateTimeTo);
            if (found.Key.Start != start || found.Key.End != end)
            {
                // The id is recorded before Save, so it is already registered when Outlook raises
                // the item-change event for this save.
                ThisAddIn.AddIdToApptIdChangedByServer(id);
                found.Key.Start = start;
                found.Key.End = end;
                found.Key.Save();
            }
            return true;
        }

        /// <summary>
        /// Удаляет без вопроса записи, чьих броней больше нет на сервере.
        /// </summary>
        public void CheckAppointmentsForValidObjectsReservations(ObjectsReservationRoot objectsReservationRoot)
        {
            foreach (var appointment in GetReservationAppointments())
            {
                List<string> ids;
                switch (appointment.Value.typeBookingObject)
                {
                    case TypeBookingObject.Workplace:
                        // Workplace and parking ids are turned into strings to match the stored
                        // id; room ids are compared as they are. The list is rebuilt for each
                        // entry.
                        ids = objectsReservationRoot.workplacesReservations.Select(r => r.id.ToString()).ToList();
                        break;
                    case TypeBookingObject.ParkingLot:
                        ids = objectsReservationRoot.parkingLotsReservations.Select(r => r.id.ToString()).ToList();
                        break;
                    case TypeBookingObject.Room:
                        ids = objectsReservationRoot.roomsReservations.Select(r => r.id).ToList();
                        break;
                    default:
                        continue;
                }
                // Entries stored with id "-5000" are never deleted here.
                if (appointment.Value.id.Equals("-5000") || ids.Contains(appointment.Value.id))
                    continue;

                // Пометка позволяет BeforeItemMove удалить запись без вопроса
                appointment.Key.Subject = LocalizationTools.CONST_SUBJECT_MARK_TO_DELETE;
                // Save comes before Delete so the marked subject is on the stored item when it is
                // deleted.
                appointment.Key.Save();
                appointment.Key.Delete();
            }
        }

        public void ShowAppointmentById(string id, string dateFrom, string dateTo)
        {
            // The type is not compared here; if dateFrom does not parse, the first entry with the
            // id is chosen, otherwise its start must also equal the parsed time. With no match
            // nothing opens.
            var found = GetReservationAppointments().FirstOrDefault(a => a.Value.id == id
                && (!DateTime.TryParse(dateFrom, out var start) || a.Key.Start == start));
            found.Key?.Display();
        }
    }
}
