/*
 * Holds one pending appointment action in static properties, so every instance shares the same
 * state. A caller records a show request with NeedShowToUser; other code checks GetActionStatus,
 * reads the type, id and dates, and ends the request with StopAction.
 */
namespace OutlookAddIn2
{
    public class ActionsWithAppointments
    {
        private static string IdWorkplaceReservation { get; set; }
        private static string DateFrom { get; set; }
        private static string DateTo { get; set; }
        private static AppointmentActionType ActionType { get; set; }
        private static bool IsAction { get; set; }

        /// <summary>
        /// Overwrites any earlier request; the id and both dates are stored as given, with no
        /// parsing or checks.
        /// </summary>
        public void NeedShowToUser(string id, string dateFrom, string dateTo)
        {
            IdWorkplaceReservation = id;
            DateFrom = dateFrom;
            DateTo = dateTo;
            ActionType = AppointmentActionType.Show;
            IsAction = true;
        }

        /// <summary>
        /// Clears only the flag, so the last id, dates and Show type can still be read.
        /// </summary>
        public void StopAction()
        {
            IsAction = false;
        }

        public bool GetActionStatus()
        {
            return IsAction;
        }

        public AppointmentActionType GetActionType()
        {
            return ActionType;
        }

        public string GetWorkplaceReservationId()
        {
            return IdWorkplaceReservation;
        }

        public string GetWorkplaceReservationDateFrom()
        {
            return DateFrom;
        }

        public string GetWorkplaceReservationDateTo()
        {
            return DateTo;
        }

    }
}
