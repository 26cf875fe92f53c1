/*
 * Request bodies for the booking server, one class per call. Each is only a set of public fields
 * with no constructor or logic, so the caller fills every field before the body is serialized.
 * Newtonsoft writes every field whether set or not: an unset string goes out as null, an unset int
 * as 0 and an unset bool as false. vehicleId is the one field marked to be left out when null.
 * Dates travel as strings, so their format is whatever the caller puts into dateTimeFrom and
 * dateTimeTo.
 */
using System.Collections.Generic;
using Newtonsoft.Json;

namespace OutlookAddIn2
{
    // Тела запросов к серверу бронирования. RestPost сериализует их через Newtonsoft,
    // поэтому имена полей уходят на сервер как есть.

    public class LocaleAndMail
    {
        public string locale;
        public string email;
    }

    public class BodyGetAuthUserCode
    {
        public string authKeyType;
        public string authKey;
        public string deviceId;
        public string deviceOs;
    }

    public class BodyCheckAuthUserCode
    {
        public string authKeyType;
        public string authKey;
        public string authCode;
        public string deviceId;
        public string deviceOs;
    }

    public class BodyCancelWorkplaceReservation
    {
        public string tokenUUID;
        /// <summary>
        /// An id left unset is still sent, as 0, not omitted.
        /// </summary>
        public int workplaceReservationId;
    }

    public class BodyCancelParkingLotReservation
    {
        public string tokenUUID;
        public int parkingLotReservationId;
    }

    public class BodyDeleteAppointmentV2
    {
        public string tokenUUID;
        public string appointmentId;
        /// <summary>
        /// Left unset, this goes out as false.
        /// </summary>
        public bool isUpdateAllRecurrentAppointmentsChain;
    }

    public class BodyChangeWorkplaceReservation
    {
        public string tokenUUID;
        public string deviceId;
        public string locale;
        public int workplaceReservationId;
        public int workplaceId;
        public int labelId;
        /// <summary>
        /// Passed to the server verbatim; nothing here checks that the text is a date or that it
        /// comes before dateTimeTo.
        /// </summary>
        public string dateTimeFrom;
        public string dateTimeTo;
    }

    public class BodyChangeParkingLotReservation
    {
        public string tokenUUID;
        public string deviceId;
        public string locale;
        public int parkingLotReservationId;
        public int parkingLotId;
        public int labelId;
        public string dateTimeFrom;
        public string dateTimeTo;
    }

    public class BodyChangeAppointmentV2
    {
        public string tokenUUID;
        public string deviceId;
        public string locale;
        public string appointmentId;
        /// <summary>
        /// Unlike the workplace and parking-lot change bodies, this one carries no object id, only
        /// the appointmentId string.
        /// </summary>
        public int labelId;
        public string dateTimeFrom;
        public string dateTimeTo;
    }

    public class BodyGetWorkplaceReservations
    {
        public string tokenUUID;
        /// <summary>
        /// A null list is written as JSON null and an empty one as [], two different JSON values.
        /// </summary>
        public List<string> statuses;
        public List<int> labelIds;
    }

    public class BodyGetObjectsReservations
    {
        public string tokenUUID;
        public int labelId;
        public List<string> statuses;
    }

    public class BodyGetOutlookPluginAddressByWorkplaceReservation
    {
        public string tokenUUID;
        public int workplaceReservationId;
    }

    public class BodyGetOutlookPluginAddressByParkingLotReservation
    {
        public string tokenUUID;
        public int parkingLotReservationId;
    }

    public class BodyGetOutlookPluginAddressByAppointmentV2Id
    {
        public string tokenUUID;
        public string appointmentV2Id;
    }

    /// <summary>
    /// Carries no tokenUUID: only labelId and dpaId go into this body.
    /// </summary>
    public class BodyAssignDPA
    {
        public int labelId;
        public int dpaId;
    }

    public class BodyGetAvalibleBookingObjectsByUuid
    {
        public string tokenUUID;
        public int floorMapId;
        public string dateTimeFrom;
        public string dateTimeTo;
    }

    public class BodyOutlookPluginGetFloorMapInfoById
    {
        public string tokenUUID;
        public int floorMapId;
    }

    public class BodyGetTagsDictionaryData
    {
        public string tokenUUID;
        public string deviceId;
    }

    public class BodyGetBuildingsByTokenUuid
    {
        public string tokenUUID;
    }

    public class WorkplaceReservationPost
    {
        public string locale;
        public string tokenUUID;
        public string deviceId;
        public int workplaceId;
        public int labelId;
        public string dateTimeFrom;
        public string dateTimeTo;
    }

    public class ParkingLotReservationPost
    {
        public string locale;
        public string tokenUUID;
        public string deviceId;
        public int parkingLotId;
        // Без машины поле не задаётся и в JSON не попадает
        [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
        public int? vehicleId;
        public int labelId;
        public string dateTimeFrom;
        public string dateTimeTo;
    }

    public class AppointmentsV2
    {
        public string dateTimeFrom;
        public string dateTimeTo;
        /// <summary>
        /// Room ids are ints here, while attendeeIds below are strings.
        /// </summary>
        public List<int> roomIds;
        public string subject;
        public string tokenUUID;
        public string deviceId;
        public int labelId;
        public string body;
        public List<string> attendeeIds;
    }
}
