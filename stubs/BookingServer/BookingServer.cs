// Stand-in for the booking server (which cannot be had here): an HttpListener that answers the add-in's REST calls
// (POST rest/..., JSON bodies) from state kept in memory and seeded from data.json. Mails go as JSON files into a folder.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Net;
using System.Reflection;
using System.Text;
using System.Text.RegularExpressions;
using System.Threading;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace BookingServer
{
    public sealed class BookingServer : IDisposable
    {
        public const int ErrorBadRequest = 400, ErrorUnauthorized = 401, ErrorNotFound = 404, ErrorConflict = 409, ErrorDpaNotSigned = 5008;
        const int KeepObject = -5000;   // the add-in's "no new object" in change calls
        const string DateOut = "yyyy-MM-dd'T'HH:mm:sszzz";
        static readonly string[] ActiveStatuses = { "NEW", "APPROVED", "CONFIRMED" };

        readonly object _lock = new object();
        readonly Data _data;
        readonly List<Reservation> _reservations = new List<Reservation>();
        readonly Dictionary<string, User> _tokens = new Dictionary<string, User>();
        readonly Dictionary<User, (string Code, DateTime ExpiresUtc)> _codes = new Dictionary<User, (string, DateTime)>();
        readonly Dictionary<string, Func<JObject, object>> _routes;
        readonly Random _random = new Random();
        HttpListener _listener;
        Thread _loop;
        int _nextId, _mailNo;

        /// <summary>The base URL, ending with "/"; the add-in's paths ("rest/...") follow it.</summary>
        public string Url { get; }
        public string MailDir { get; }

        /// <param name="url">base URL (default http://127.0.0.1:8080/)</param>
        /// <param name="dataPath">data file (default data.json beside the exe)</param>
        /// <param name="mailDir">folder for mail files (default "mail" beside the exe)</param>
        public BookingServer(string url = null, string dataPath = null, string mailDir = null)
        {
            Url = string.IsNullOrEmpty(url) ? "http://127.0.0.1:8080/" : url.EndsWith("/") ? url : url + "/";
            MailDir = Path.GetFullPath(mailDir ?? BesideExe("mail"));
            _data = JsonConvert.DeserializeObject<Data>(File.ReadAllText(dataPath ?? BesideExe("data.json")));
            foreach (var s in _data.reservations)
            {
                if (FindObject(s.kind, s.objectId).Object == null) throw new InvalidDataException("data.json: no " + s.kind + " " + s.objectId);
                var day = DateTime.Today.AddDays(s.dayOffset);
                _reservations.Add(new Reservation
                {
                    Id = s.id, Type = s.kind, UserEmail = FindUser(s.user)?.email ?? throw new InvalidDataException("data.json: no user " + s.user),
                    ObjectId = s.objectId, Status = s.status,
                    From = new DateTimeOffset(day + TimeSpan.Parse(s.from, CultureInfo.InvariantCulture)),
                    To = new DateTimeOffset(day + TimeSpan.Parse(s.to, CultureInfo.InvariantCulture)),
                });
            }
            _nextId = _reservations.Select(r => int.TryParse(r.Id, out var n) ? n : 0).DefaultIfEmpty(1000).Max() + 1;

            _routes = new Dictionary<string, Func<JObject, object>>
            {
                ["rest/getAuthUserCode"] = GetAuthUserCode,
                ["rest/checkAuthUserCode"] = CheckAuthUserCode,
                ["rest/outlookPluginAuthorizationGetTokenByEmail"] = GetTokenByEmail,
                ["rest/outlookPluginGetSupportContacts"] = b => new { supportMails = _data.supportMail },
                ["rest/outlookPluginGetSettings"] = b => new { _data.smsAuthCodeLifetimeSeconds },
                ["rest/getLastDPA"] = b => new { _data.dpa.id, _data.dpa.htmlBody },
                ["rest/assignDPA"] = AssignDpa,
                ["rest/getWorkplaceReservations"] = b => new { reservations = UserReservations(Auth(b), Kinds.Workplace, b["statuses"]).Select(IntTimes) },
                ["rest/outlookPluginGetObjectsReservations"] = GetObjectsReservations,
                ["rest/outlookPluginGetAddressByWorkplaceReservationId"] = b => new { addressReservationWorkplaces = Address(b, Kinds.Workplace, "workplaceReservationId", "workplace") },
                ["rest/outlookPluginGetAddressByParkingLotReservationId"] = b => new { addressReservationParkingLot = Address(b, Kinds.ParkingLot, "parkingLotReservationId", "parkingLot") },
                ["rest/outlookPluginGetAddressByAppointmentV2Id"] = b => new { addressReservationRoom = Address(b, Kinds.Room, "appointmentV2Id", "room") },
                ["rest/cancelWorkplaceReservation"] = b => Cancel(b, Kinds.Workplace, "workplaceReservationId"),
                ["rest/cancelParkingLotReservation"] = b => Cancel(b, Kinds.ParkingLot, "parkingLotReservationId"),
                ["rest/deleteAppointmentV2"] = b => Cancel(b, Kinds.Room, "appointmentId"),
                ["rest/changeWorkplaceReservation"] = b => Change(b, Kinds.Workplace, "workplaceReservationId", "workplaceId"),
                ["rest/changeParkingLotReservation"] = b => Change(b, Kinds.ParkingLot, "parkingLotReservationId", "parkingLotId"),
                ["rest/changeAppointmentV2"] = b => Change(b, Kinds.Room, "appointmentId", null),
                ["rest/outlookPluginGetBuildingsByTokenUUID"] = GetBuildings,
                ["rest/outlookPluginGetAvailableBookingObjectsByTokenUUID"] = GetAvailableObjects,
                ["rest/outlookPluginGetFloorMapImageById"] = b => { Auth(b); FindFloor(b); return new { floorMapImageBytes = _data.floorMapImage }; },
                ["rest/outlookPluginGetTagsDictionaryData"] = b => { Auth(b); return new { tags = _data.tags }; },
                ["rest/putWorkplaceReservation"] = b => Put(b, Kinds.Workplace, Int(b, "workplaceId")),
                ["rest/putParkingLotReservation"] = b => Put(b, Kinds.ParkingLot, Int(b, "parkingLotId")),
                ["rest/putAppointmentV2"] = b => Put(b, Kinds.Room, RoomId(b)),
            };
        }

        // ---------------------------------------------------------------- public surface for tests

        /// <summary>Starts listening; returns this.</summary>
        public BookingServer Start()
        {
            _listener = new HttpListener();
            _listener.Prefixes.Add(Url);
            // the add-in's on-premises default is http://localhost:8080/: answer both loopback names
            var uri = new Uri(Url);
            if (uri.Host == "127.0.0.1" || uri.Host == "localhost")
                _listener.Prefixes.Add(new UriBuilder(uri) { Host = uri.Host == "localhost" ? "127.0.0.1" : "localhost" }.Uri.ToString());
            _listener.Start();
            _loop = new Thread(Loop) { IsBackground = true, Name = "BookingServer" };
            _loop.Start();
            return this;
        }

        public void Stop()
        {
            var listener = Interlocked.Exchange(ref _listener, null);
            if (listener == null) return;
            try { listener.Close(); } catch (ObjectDisposedException) { }
            _loop?.Join(2000);
        }

        public void Dispose() => Stop();

        /// <summary>A snapshot (copies) of all reservations, cancelled ones included.</summary>
        public IReadOnlyList<Reservation> Reservations { get { lock (_lock) return _reservations.Select(r => r.Copy()).ToList(); } }

        /// <summary>Issues a token for the user with this e-mail, as checkAuthUserCode would.</summary>
        public string IssueToken(string email)
        {
            lock (_lock) return NewToken(FindUser(email) ?? throw new ArgumentException("unknown user " + email));
        }

        public void SetDpaSigned(string email, bool signed)
        {
            lock (_lock) (FindUser(email) ?? throw new ArgumentException("unknown user " + email)).dpaSigned = signed;
        }

        // ---------------------------------------------------------------- HTTP

        void Loop()
        {
            var listener = _listener;
            while (true)
            {
                HttpListenerContext context;
                try { context = listener.GetContext(); }
                catch (Exception) { return; }   // stopped
                ThreadPool.QueueUserWorkItem(_ => Serve(context));
            }
        }

        void Serve(HttpListenerContext context)
        {
            string path = context.Request.Url.AbsolutePath, basePath = new Uri(Url).AbsolutePath;
            if (path.StartsWith(basePath, StringComparison.Ordinal)) path = path.Substring(basePath.Length);
            path = path.TrimEnd('/');
            int status = 200;
            JObject reply;
            try
            {
                string text;
                using (var reader = new StreamReader(context.Request.InputStream, Encoding.UTF8)) text = reader.ReadToEnd();
                if (!_routes.TryGetValue(path, out var handler)) throw new Failure(ErrorNotFound, "Unknown path: " + path, 404);
                var body = string.IsNullOrWhiteSpace(text) ? new JObject() : JObject.Parse(text);
                lock (_lock)
                {
                    reply = new JObject { ["RESULT_SUCCESS"] = "OK" };
                    reply.Merge(JObject.FromObject(handler(body)));
                }
            }
            catch (Exception e)
            {
                var f = e as Failure;
                status = f?.Http ?? 400;
                reply = new JObject { ["RESULT_FAILURE"] = e.Message, ["ERROR_CODE"] = f?.Code ?? (e is JsonException ? ErrorBadRequest : 500) };
            }
            Console.WriteLine($"{DateTime.Now:HH:mm:ss} {path} -> {status}" + (status == 200 ? "" : " " + reply["RESULT_FAILURE"]));
            try
            {
                var bytes = Encoding.UTF8.GetBytes(reply.ToString(Formatting.None));
                context.Response.StatusCode = status;
                context.Response.ContentType = "application/json; charset=utf-8";
                context.Response.ContentLength64 = bytes.Length;
                context.Response.OutputStream.Write(bytes, 0, bytes.Length);
                context.Response.Close();
            }
            catch (Exception e) { Console.WriteLine("reply failed: " + e.Message); }
        }

        sealed class Failure : Exception
        {
            public readonly int Code, Http;
            public Failure(int code, string message, int http = 400) : base(message) { Code = code; Http = http; }
        }

        // ---------------------------------------------------------------- sign-in

        object GetAuthUserCode(JObject b)
        {
            var user = KnownUser((string)b["authKey"]);
            var code = _random.Next(10000).ToString("D4");
            _codes[user] = (code, DateTime.UtcNow.AddSeconds(_data.smsAuthCodeLifetimeSeconds));
            SendMail(user.email, _data.codeMailSubject, "Your one-time code: " + code);
            return new { };
        }

        object CheckAuthUserCode(JObject b)
        {
            var user = KnownUser((string)b["authKey"]);
            if (!_codes.TryGetValue(user, out var c) || c.Code != (string)b["authCode"] || c.ExpiresUtc < DateTime.UtcNow)
                throw new Failure(ErrorUnauthorized, "Wrong or expired code");
            _codes.Remove(user);
            return new { uuid = NewToken(user), user.labelId };
        }

        object GetTokenByEmail(JObject b)
        {
            var user = KnownUser((string)b["email"]);
            var body = JsonConvert.SerializeObject(new { uuid = NewToken(user), user.labelId, user.deviceId });
            SendMail(user.email, _data.tokenMailSubject, body);
            return new { };
        }

        object AssignDpa(JObject b)
        {
            var user = _data.users.FirstOrDefault(u => u.labelId == Int(b, "labelId")) ?? throw new Failure(ErrorNotFound, "Unknown labelId");
            if (Int(b, "dpaId") != _data.dpa.id) throw new Failure(ErrorBadRequest, "Unknown dpaId");
            user.dpaSigned = true;
            return new { };
        }

        User KnownUser(string email) => FindUser(email) ?? throw new Failure(ErrorNotFound, "Unknown e-mail: " + email);
        User FindUser(string email) => _data.users.FirstOrDefault(u => string.Equals(u.email, email?.Trim(), StringComparison.OrdinalIgnoreCase));

        string NewToken(User user)
        {
            var token = Guid.NewGuid().ToString();
            _tokens[token] = user;
            return token;
        }

        User Auth(JObject b)
        {
            var token = (string)b["tokenUUID"];
            return token != null && _tokens.TryGetValue(token, out var user) ? user : throw new Failure(ErrorUnauthorized, "Unknown tokenUUID");
        }

        static User Signed(User user) => user.dpaSigned ? user : throw new Failure(ErrorDpaNotSigned, "The data processing agreement is not signed");

        // ---------------------------------------------------------------- reservations

        IEnumerable<Reservation> UserReservations(User user, string kind, JToken statuses)
        {
            var wanted = statuses?.Type == JTokenType.Array ? statuses.Values<string>().ToList() : ActiveStatuses.ToList();
            return _reservations.Where(r => r.UserEmail == user.email && r.Type == kind && wanted.Contains(r.Status)).OrderBy(r => r.From);
        }

        static string Out(DateTimeOffset d) => d.ToString(DateOut, CultureInfo.InvariantCulture);
        static object IntTimes(Reservation r) => new { id = int.Parse(r.Id), dateTimeFrom = Out(r.From), dateTimeTo = Out(r.To) };

        object GetObjectsReservations(JObject b)
        {
            var user = Auth(b);
            return new
            {
                workplacesReservations = UserReservations(user, Kinds.Workplace, b["statuses"]).Select(IntTimes),
                parkingLotsReservations = UserReservations(user, Kinds.ParkingLot, b["statuses"]).Select(IntTimes),
                roomsReservations = UserReservations(user, Kinds.Room, b["statuses"]).Select(r => new { id = r.Id, dateTimeFrom = Out(r.From), dateTimeTo = Out(r.To), subject = r.Subject }),
            };
        }

        /// <summary>The user's reservation of this kind whose id is in member idName.</summary>
        Reservation Own(User user, JObject b, string kind, string idName, bool activeOnly)
        {
            var id = (string)b[idName];
            var r = _reservations.FirstOrDefault(x => x.Id == id && x.Type == kind && x.UserEmail == user.email);
            if (r == null || (activeOnly && !r.IsActive)) throw new Failure(ErrorNotFound, "No such " + (activeOnly ? "active " : "") + "reservation: " + id);
            return r;
        }

        JObject Address(JObject b, string kind, string idName, string objectMember)
        {
            var r = Own(Signed(Auth(b)), b, kind, idName, false);
            var (office, floor, obj) = FindObject(kind, r.ObjectId);
            return new JObject { ["building"] = office.name, ["address"] = office.address, ["floor"] = floor.name, [objectMember] = obj.name };
        }

        object Cancel(JObject b, string kind, string idName)
        {
            Own(Auth(b), b, kind, idName, true).Status = "CANCELED";
            return new { };
        }

        object Change(JObject b, string kind, string idName, string objectIdName)
        {
            var r = Own(Auth(b), b, kind, idName, true);
            var objectId = objectIdName == null ? KeepObject : Int(b, objectIdName);
            if (objectId == KeepObject) objectId = r.ObjectId;
            else if (FindObject(kind, objectId).Object == null) throw new Failure(ErrorNotFound, "Unknown " + kind + " " + objectId);
            var (from, to) = Range(b);
            CheckFree(kind, objectId, from, to, r);
            r.ObjectId = objectId; r.From = from; r.To = to;
            return new { };
        }

        object Put(JObject b, string kind, int objectId)
        {
            var user = Signed(Auth(b));
            if (FindObject(kind, objectId).Object == null) throw new Failure(ErrorNotFound, "Unknown " + kind + " " + objectId);
            var (from, to) = Range(b);
            int? vehicleId = null;
            if (kind == Kinds.ParkingLot && b["vehicleId"] != null && b["vehicleId"].Type != JTokenType.Null)
            {
                vehicleId = Int(b, "vehicleId");
                if (!user.vehicles.Any(v => v.id == vehicleId)) throw new Failure(ErrorNotFound, "Unknown vehicle " + vehicleId);
            }
            CheckFree(kind, objectId, from, to, null);
            var r = new Reservation { Id = (_nextId++).ToString(), Type = kind, UserEmail = user.email, ObjectId = objectId, From = from, To = to, Status = "NEW", VehicleId = vehicleId, Subject = (string)b["subject"] };
            _reservations.Add(r);
            return new { reservationId = r.Id };
        }

        static int RoomId(JObject b)
        {
            var ids = b["roomIds"] as JArray;
            if (ids == null || ids.Count != 1) throw new Failure(ErrorBadRequest, "roomIds must hold one room");
            return (int)ids[0];
        }

        void CheckFree(string kind, int objectId, DateTimeOffset from, DateTimeOffset to, Reservation except)
        {
            if (_reservations.Any(r => r != except && r.IsActive && r.Type == kind && r.ObjectId == objectId && r.From < to && from < r.To))
                throw new Failure(ErrorConflict, "The " + kind + " " + objectId + " is already booked for that time");
        }

        // ---------------------------------------------------------------- offices and objects

        object GetBuildings(JObject b)
        {
            Auth(b);
            return new
            {
                buildings = _data.offices.Select(o => new
                {
                    o.id, o.name, o.address, o.beginWorkTime, o.endWorkTime,
                    floorMaps = o.floors.Select(f => new { f.id, f.floor, f.name }),
                }),
            };
        }

        object GetAvailableObjects(JObject b)
        {
            var user = Signed(Auth(b));
            var floor = FindFloor(b);
            var (from, to) = Range(b);
            IEnumerable<BookingObject> Free(string kind) => floor.OfKind(kind).Where(o =>
                !_reservations.Any(r => r.IsActive && r.Type == kind && r.ObjectId == o.id && r.From < to && from < r.To));
            return new
            {
                workplaces = Free(Kinds.Workplace).Select(o => new { o.id, o.name, o.type, o.tagIds }),
                parkingLots = Free(Kinds.ParkingLot).Select(o => new { o.id, o.name, o.tagIds }),
                rooms = Free(Kinds.Room).Select(o => new { o.id, o.name, o.tagIds }),
                vehicles = user.vehicles,
            };
        }

        Floor FindFloor(JObject b)
        {
            var id = Int(b, "floorMapId");
            return _data.offices.SelectMany(o => o.floors).FirstOrDefault(f => f.id == id) ?? throw new Failure(ErrorNotFound, "Unknown floorMapId " + id);
        }

        (Office Office, Floor Floor, BookingObject Object) FindObject(string kind, int id)
        {
            foreach (var office in _data.offices)
                foreach (var floor in office.floors)
                    foreach (var obj in floor.OfKind(kind))
                        if (obj.id == id) return (office, floor, obj);
            return (null, null, null);
        }

        // ---------------------------------------------------------------- helpers

        static int Int(JObject b, string name)
        {
            try { return (int)b[name]; }
            catch (Exception) { throw new Failure(ErrorBadRequest, name + " is missing or not a number"); }
        }

        static readonly Regex OffsetWithoutColon = new Regex(@"([+-]\d\d)(\d\d)$");

        /// <summary>Reads the add-in's "2021-04-04 12:00:00.000 +0300" and ISO 8601 dates.</summary>
        internal static DateTimeOffset ParseDate(string text)
        {
            var s = OffsetWithoutColon.Replace(text?.Trim() ?? "", "$1:$2");
            if (!DateTimeOffset.TryParse(s, CultureInfo.InvariantCulture, DateTimeStyles.AssumeLocal, out var d))
                throw new Failure(ErrorBadRequest, "Bad date: " + text);
            return d;
        }

        static (DateTimeOffset From, DateTimeOffset To) Range(JObject b)
        {
            var from = ParseDate((string)b["dateTimeFrom"]);
            var to = ParseDate((string)b["dateTimeTo"]);
            if (to <= from) throw new Failure(ErrorBadRequest, "The end must be after the start");
            return (from, to);
        }

        void SendMail(string to, string subject, string body)
        {
            Directory.CreateDirectory(MailDir);
            var path = Path.Combine(MailDir, $"{DateTime.Now:yyyyMMddHHmmssfff}-{++_mailNo}.json");
            File.WriteAllText(path + ".tmp", new JObject { ["to"] = to, ["subject"] = subject, ["body"] = body }.ToString());
            File.Move(path + ".tmp", path);   // appears complete to whoever watches the folder
            Console.WriteLine($"mail to {to}: {subject} / {body}");
        }

        /// <summary>A file beside this assembly's original (not shadow-copied) location.</summary>
        static string BesideExe(string name)
        {
            var dir = Path.GetDirectoryName(new Uri(Assembly.GetExecutingAssembly().CodeBase).LocalPath);
            return Path.Combine(dir ?? AppDomain.CurrentDomain.BaseDirectory, name);
        }
    }
}
