// Stand-in for the booking server (which cannot be had here): the shape of data.json and the reservations kept in memory.
using System;
using System.Collections.Generic;

#pragma warning disable CS0649 // fields filled by JSON deserialization

namespace BookingServer
{
    /// <summary>A reservation as the stand-in keeps it. Type is "WORKPLACE", "PARKING_LOT" or "ROOM";
    /// Status is "NEW", "APPROVED", "CONFIRMED" or "CANCELED". Id is the number as text for every kind
    /// (the add-in sees workplace and parking lot ids as ints, room ids as strings).</summary>
    public sealed class Reservation
    {
        public string Id { get; internal set; }
        public string Type { get; internal set; }
        public string UserEmail { get; internal set; }
        public int ObjectId { get; internal set; }
        public DateTimeOffset From { get; internal set; }
        public DateTimeOffset To { get; internal set; }
        public string Status { get; internal set; }
        /// <summary>The user's vehicle booked with a parking lot; null for none.</summary>
        public int? VehicleId { get; internal set; }
        /// <summary>The subject a room's appointment was booked with; null for other kinds.</summary>
        public string Subject { get; internal set; }

        internal bool IsActive => Status != "CANCELED";
        internal Reservation Copy() => (Reservation)MemberwiseClone();
    }

    // data.json
    internal sealed class Data
    {
        public string tokenMailSubject, codeMailSubject, supportMail, floorMapImage;
        public int smsAuthCodeLifetimeSeconds;
        public Dpa dpa;
        public List<Tag> tags = new List<Tag>();
        public List<User> users = new List<User>();
        public List<Office> offices = new List<Office>();
        public List<SeedReservation> reservations = new List<SeedReservation>();
    }

    internal sealed class Dpa { public int id; public string htmlBody; }
    internal sealed class Tag { public int id; public string name; }
    internal sealed class Vehicle { public int id; public string plate, name; }

    internal sealed class User
    {
        public string email, deviceId;
        public int labelId;
        public bool dpaSigned;
        public List<Vehicle> vehicles = new List<Vehicle>();
    }

    internal sealed class Office
    {
        public int id;
        public string name, address, beginWorkTime, endWorkTime;
        public List<Floor> floors = new List<Floor>();
    }

    internal sealed class Floor
    {
        public int id;
        public string floor, name;
        public List<BookingObject> workplaces = new List<BookingObject>();
        public List<BookingObject> parkingLots = new List<BookingObject>();
        public List<BookingObject> rooms = new List<BookingObject>();

        internal List<BookingObject> OfKind(string kind) =>
            kind == Kinds.Workplace ? workplaces : kind == Kinds.ParkingLot ? parkingLots : rooms;
    }

    internal sealed class BookingObject
    {
        public int id;
        public string name, type;
        public List<int> tagIds = new List<int>();
    }

    /// <summary>A reservation in data.json; its day is today + dayOffset, its times local.</summary>
    internal sealed class SeedReservation
    {
        public string id, kind, user, from, to, status;
        public int objectId, dayOffset;
    }

    internal static class Kinds
    {
        public const string Workplace = "WORKPLACE", ParkingLot = "PARKING_LOT", Room = "ROOM";
    }
}
