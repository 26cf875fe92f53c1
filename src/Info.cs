/*
 * Declares int-backed enums for booking object kinds, RestStateType results, appointment actions
 * and component work status.
 */
using System.Runtime.CompilerServices;
using System.Web.Script.Serialization;

public enum TypeBookingObject : int
{
    Unknown = 0,
    Workplace = 1,
    WorkplaceDefault = 2,
    WorkplaceComplementary = 3,
    ParkingLot = 4,
    Locker = 5,
    Room = 6
}

public enum RestStateType : int
{
    Good = 0,
    Error = 1
}

public enum AppointmentActionType : int
{
    /// <summary>
    /// Zero is the default of any unset field of this type, so unset means None.
    /// </summary>
    None = 0,
    Show = 1,
    Delete = 2
}

public enum ComponentWorkStatusType : int
{
    Free = 0,
    Working = 1
}
