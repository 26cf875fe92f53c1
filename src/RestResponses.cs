/*
 * Target types for the booking server's JSON replies, one class per reply shape, with public
 * fields named exactly like the JSON members and no logic of their own. Root classes such as
 * ObjectsReservationRoot, AvailableObjectForBookingRoot, TagsRoot and BuildingsRoot hold lists of
 * the smaller data classes. Nothing here validates a reply, so a list whose member is absent is
 * null rather than empty, and a missing ERROR_CODE or id reads as 0.
 */
using System.Collections.Generic;

namespace OutlookAddIn2
{
    // Ответы сервера бронирования. Их читает JavaScriptSerializer; поля, которых нет в ответе,
    // остаются по умолчанию, поэтому RESULT_SUCCESS, RESULT_FAILURE и htmlBody без инициализации.

    public class PostGetSuccessResponse
    {
        public string RESULT_SUCCESS;
    }

    public class PostFAILURERoot
    {
        /// <summary>
        /// Failure replies come in two shapes; PostFAILURERootShort below is this one without
        /// EXCEPTION.
        /// </summary>
        public string RESULT_FAILURE;
        public int ERROR_CODE;
        public string EXCEPTION;
    }

    public class PostFAILURERootShort
    {
        public string RESULT_FAILURE;
        public int ERROR_CODE;
    }

    public class PostObjectReservationSuccessResponse
    {
        public string RESULT_SUCCESS;
        /// <summary>
        /// The new reservation's id arrives as a string here, though WorkplacesReservationData and
        /// ParkingLotsReservationData hold ids as int.
        /// </summary>
        public string reservationId;
    }

    public class ResponceCheckAuthUserCode
    {
        public string uuid;
        public int labelId;
    }

    public class PostGetSuccessResponseOutlookPluginGetSupportContacts
    {
        public string supportMails;
    }

    public class PostGetSuccessResponseOutlookGetSettings
    {
        public int smsAuthCodeLifetimeSeconds;
    }

    public class PostGetSuccessResponseOutlookPluginGetFloorMapImageById
    {
        public string RESULT_SUCCESS;
        /// <summary>
        /// The image is kept as the string the reply carried; any decoding is left to the code that
        /// reads it.
        /// </summary>
        public string floorMapImageBytes;
    }

    public class WorkplacesReservationData
    {
        public int id;
        public string dateTimeFrom;
        public string dateTimeTo;
    }

    public class ParkingLotsReservationData
    {
        public int id;
        public string dateTimeFrom;
        public string dateTimeTo;
    }

    public class RoomReservationData
    {
        /// <summary>
        /// Room reservation ids are strings, unlike the int ids of the two classes above, matching
        /// the string appointmentId in the request bodies.
        /// </summary>
        public string id;
        public string dateTimeFrom;
        public string dateTimeTo;
    }

    public class WorkplacesReservationRoot
    {
        public List<WorkplacesReservationData> reservations;
    }

    public class ObjectsReservationRoot
    {
        /// <summary>
        /// Each list is read on its own, so one may be null while the others hold data.
        /// </summary>
        public List<WorkplacesReservationData> workplacesReservations;
        public List<ParkingLotsReservationData> parkingLotsReservations;
        public List<RoomReservationData> roomsReservations;
    }

    public class AddressReservationWorkplaces
    {
        public string building;
        public string address;
        public string floor;
        public string workplace;
    }

    public class FoundAdressWorkplacesReservationRoot
    {
        public AddressReservationWorkplaces addressReservationWorkplaces;
    }

    public class AddressReservationParkingLot
    {
        public string building;
        public string address;
        public string floor;
        public string parkingLot;
    }

    public class FoundAdressParkingLotReservationRoot
    {
        public AddressReservationParkingLot addressReservationParkingLot;
    }

    public class AddressReservationRoom
    {
        public string building;
        public string address;
        public string floor;
        public string room;
    }

    public class FoundAdressRoomReservationRoot
    {
        public AddressReservationRoom addressReservationRoom;
    }

    public class DPARoot
    {
        public int id;
        public string htmlBody;
    }

    // Объект, свободный для бронирования: рабочее место (type DEFAULT или COMPLEMENTARY),
    // парковочное место или переговорная
    public class AvailableBookingObject
    {
        public int id;
        public string name;
        /// <summary>
        /// type stays a plain string, so a value other than those named above is kept unchanged.
        /// </summary>
        public string type;
        public List<int> tagIds;
    }

    public class AvailableObjectForBookingRoot
    {
        public string RESULT_SUCCESS;
        public List<AvailableBookingObject> workplaces;
        public List<AvailableBookingObject> parkingLots;
        public List<AvailableBookingObject> rooms;
        public List<AvailableVehicle> vehicles;
    }

    public class Tag
    {
        public int id;
        public string name;
    }

    public class TagsRoot
    {
        public string RESULT_SUCCESS;
        public List<Tag> tags;
    }

    public class FloorMap
    {
        public int id;
        public string floor;
        public string name;
    }

    // Офис: часы бронирования в формате HH:mm и этажи с планами
    public class Building
    {
        public int id;
        public string name;
        public string address;
        /// <summary>
        /// Kept as text; turning it into a time of day is left to the caller.
        /// </summary>
        public string beginWorkTime;
        public string endWorkTime;
        public List<FloorMap> floorMaps;
    }

    public class BuildingsRoot
    {
        public string RESULT_SUCCESS;
        public List<Building> buildings;
    }
}
