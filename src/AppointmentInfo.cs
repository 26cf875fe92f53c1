using System;

namespace OutlookAddIn2
{
    /// <summary>
    /// Данные брони в BillingInformation записи календаря (JSON через JavaScriptSerializer).
    /// id "-5000" значит, что брони нет.
    /// </summary>
    public class AppointmentInfo
    {
        public string subject;
        public string id;
        public DateTime dateFrom;
        public DateTime dateTo;
        public TypeBookingObject typeBookingObject;
    }

    /// <summary>
    /// Тело письма с токеном.
    /// </summary>
    public class getTokenByEmail
    {
        public string uuid;
        public int labelId;
        public string deviceId;
    }
}
