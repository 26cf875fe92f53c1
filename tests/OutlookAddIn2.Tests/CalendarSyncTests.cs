/*
 * Tests the add-in's calendar sync, the ribbon's manual load of workplace reservations and the
 * action timer that opens a requested entry. Each test starts from AddIn.Reset and signs a user in
 * against the BookingServer object. The tests then call private ThisAddIn handlers by name.
 * CalendarKit reads entries back by parsing the reservation JSON each entry carries in
 * BillingInformation. Its Sync polls the static _timerSynchronize status until it returns to Free,
 * so assertions run only after a tick's work is done. Dialogs finds any message box or form the
 * add-in opens and answers it.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Web.Script.Serialization;
using Microsoft.Office.Interop.Outlook;
using Newtonsoft.Json.Linq;
using Xunit;

namespace OutlookAddIn2.Tests
{
    /// <summary>The timer's sync, the ribbon's manual load and the request to show an entry.</summary>
    public class CalendarSyncTests
    {
        /// <summary>
        /// Midnight at the start of the next day; reservation times are checked as hour offsets
        /// from it, e.g. Tomorrow.AddHours(10) is 10:00 local time tomorrow.
        /// </summary>
        private static readonly DateTime Tomorrow = DateTime.Today.AddDays(1);
        /// <summary>
        /// Building, address and floor prefix that an entry's Location carries after the
        /// APPOINTMENT_BODY_TEXT_BUILDING label; the trailing comma and space lead into the object
        /// name, giving e.g. "...Floor 1, Desk 1-01".
        /// </summary>
        private const string Place = "Central office, 1 Main Street, Springfield, Floor 1, ";

        public CalendarSyncTests()
        {
            // xUnit builds a new instance for each test, so every test starts from freshly reset
            // add-in state.
            AddIn.Reset();
        }

        /// <summary>
        /// Entry returns null when no entry has the id, so a missing entry fails here with a null
        /// reference before any Assert runs. The type comes from the AppointmentInfo JSON, not from
        /// the subject.
        /// </summary>
        private static void CheckEntry(string id, TypeBookingObject type, string subject, string objectName, DateTime start, DateTime end)
        {
            var entry = CalendarKit.Entry(id);
            Assert.Equal(subject, entry.Subject);
            Assert.Equal(LocalizationTools.APPOINTMENT_BODY_TEXT_BUILDING + Place + objectName, entry.Location);
            Assert.Equal(start, entry.Start);
            Assert.Equal(end, entry.End);
            Assert.Equal(type, CalendarKit.Info(entry).typeBookingObject);
        }

        // Ivan with the DPA signed, after a sync that made his three entries
        private static void SyncIvansThreeReservations()
        {
            // Without the signed agreement the address lookup answers 5008 and no entry is made
            // (see the no-DPA test), so the flag is set before signing in.
            AddIn.Server.SetDpaSigned(AddIn.Ivan, true);
            AddIn.SignIn();
            CalendarKit.Sync();
            Assert.Equal(3, AddIn.Calendar().Length);
        }

        [Fact]
        public void SyncCreatesAnEntryForEachReservationOnce()
        {
            // A slow address look-up still ends before the tick does, so the next tick finds its entry
            var routes = (Dictionary<string, Func<JObject, object>>)typeof(BookingServer.BookingServer)
                .GetField("_routes", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(AddIn.Server);
            // The route table is keyed by request path. The saved delegate is called after a 1000
            // ms sleep, so each lookup answers as before, only later.
            var lookup = routes["rest/outlookPluginGetAddressByWorkplaceReservationId"];
            routes["rest/outlookPluginGetAddressByWorkplaceReservationId"] = b => { Thread.Sleep(1000); return lookup(b); };
            SyncIvansThreeReservations();
            // Each booking type gets its own subject constant. Parking runs 09:00 to 18:00, and
            // the room booking falls on the day after tomorrow.
            CheckEntry("1001", TypeBookingObject.Workplace, LocalizationTools.APPOINTMENT_SUBJECT_WORKPLACE_RESERVATION,
                "Desk 1-01", Tomorrow.AddHours(10), Tomorrow.AddHours(12));
            CheckEntry("1002", TypeBookingObject.ParkingLot, LocalizationTools.APPOINTMENT_SUBJECT_PARKING_LOT_RESERVATION,
                "Parking P-01", Tomorrow.AddHours(9), Tomorrow.AddHours(18));
            CheckEntry("1003", TypeBookingObject.Room, LocalizationTools.APPOINTMENT_SUBJECT_ROOM_RESERVATION,
                "Room Blue", Tomorrow.AddDays(1).AddHours(14), Tomorrow.AddDays(1).AddHours(15));

            // A second tick with no server changes must match all three entries by id, add none
            // and open no dialog.
            CalendarKit.Sync();
            Assert.Equal(3, AddIn.Calendar().Length);
            Assert.False(Dialogs.AnyOpen());
        }

        [Fact]
        public void NextSyncMovesEntriesTheServerMovedAndRemovesCancelledOnesWithoutAsking()
        {
            SyncIvansThreeReservations();
            var desk = CalendarKit.Entry("1001");
            var parking = CalendarKit.Entry("1002");

            // Changes only the server: the desk entry still shows 10:00 to 12:00 until the next
            // tick reads the new times.
            CalendarKit.MoveDeskOnServer("1001", Tomorrow.AddHours(13), Tomorrow.AddHours(15));
            var success = new PostGetSuccessResponse();
            var failure = new PostFAILURERoot();
            // The parking reservation is cancelled through the add-in's own request, again leaving
            // its calendar entry in place.
            Assert.True(AddIn.ThisAddIn.DeleteParkingLotReservation("1002", ref success, ref failure));

            CalendarKit.Sync();
            // Both changes are polled for rather than taken as done: the cancelled entry must
            // reach Deleted Items, and the desk entry must start at 13:00.
            AddIn.WaitUntil(() => CalendarKit.InDeletedItems(parking) && desk.Start == Tomorrow.AddHours(13));
            Assert.Equal(Tomorrow.AddHours(15), desk.End);
            // The stored times follow, so that the move is not taken for the user's own
            Assert.Equal(Tomorrow.AddHours(13), CalendarKit.Info(desk).dateFrom.ToLocalTime());
            // The room reservation, untouched on the server, keeps its entry after the sync.
            Assert.NotNull(CalendarKit.Entry("1003"));
            Assert.False(Dialogs.AnyOpen());
        }

        [Fact]
        public void FailedSyncLeavesTheCalendarAsItIs()
        {
            SyncIvansThreeReservations();

            // With the server stopped, every request of the tick fails; the three earlier entries
            // must be neither removed nor duplicated.
            AddIn.Server.Stop();
            CalendarKit.Sync();
            Assert.Equal(3, AddIn.Calendar().Length);
        }

        [Fact]
        public void WithoutSignedDpaSyncCreatesNoEntries()
        {
            AddIn.SignIn();   // ivan: reservations, but no DPA (address lookup gives 5008)

            CalendarKit.Sync();
            // Nothing is expected, so there is no condition to wait on; the fixed one-second pause
            // gives a late entry time to appear before the emptiness check.
            Thread.Sleep(1000);
            Assert.Empty(AddIn.Calendar());
            Assert.False(Dialogs.AnyOpen());
        }

        [Fact]
        public void LoadWorkplaceReservationsAddsEachMissingOneOnce()
        {
            AddIn.Server.SetDpaSigned(AddIn.Ivan, true);
            AddIn.SignIn();
            // Workplace 104 is booked straight on the server, so the user has two workplace
            // reservations and neither is in the calendar yet.
            var booked = CalendarKit.BookDesk(104, Tomorrow.AddHours(14), Tomorrow.AddHours(16));

            // The load button is pressed twice; the count of two below shows the second press adds
            // nothing for reservations already present.
            AddIn.Ribbon("SearchWorkplaceReservationsByLabelID", "ButtonLoadWorkplaceReservation");
            AddIn.Ribbon("SearchWorkplaceReservationsByLabelID", "ButtonLoadWorkplaceReservation");

            // Only workplace reservations are loaded, so the user's parking and room reservations
            // are not among the two.
            Assert.Equal(2, AddIn.Calendar().Length);
            Assert.Equal(Tomorrow.AddHours(10), CalendarKit.Entry("1001").Start);
            // The booked desk is on floor 2, so its Location differs from the floor-1 Place
            // constant.
            Assert.Equal(LocalizationTools.APPOINTMENT_BODY_TEXT_BUILDING + "Central office, 1 Main Street, Springfield, Floor 2, Desk 2-01",
                CalendarKit.Entry(booked).Location);
            Assert.Equal(TypeBookingObject.Workplace, CalendarKit.Info(CalendarKit.Entry(booked)).typeBookingObject);
        }

        [Fact]
        public void LoadWorkplaceReservationsWithNoneSaysSoAndSignedOutOpensLogin()
        {
            AddIn.SignIn(AddIn.Anna, AddIn.AnnaLabel);
            // This user has no reservations. BeginRibbon runs the click without blocking, so the
            // test can answer the "none found" box the load shows.
            var loading = AddIn.BeginRibbon("SearchWorkplaceReservationsByLabelID", "ButtonLoadWorkplaceReservation");
            Dialogs.Expect(LocalizationTools.MESSAGE_BOX_BODY_TEXT_SERVER_ANSWER_NO_RESERVATION_FOUND);
            Assert.True(loading.Wait(10000));

            // Clearing LogIn.Value signs the user out; the same button then shows FormLogin
            // instead of loading, and cancelling it leaves the calendar empty.
            LogIn.Value = false;
            AddIn.Ribbon("SearchWorkplaceReservationsByLabelID", "ButtonLoadWorkplaceReservation");
            Dialogs.Answer(Dialogs.Wait<FormLogin>(), System.Windows.Forms.DialogResult.Cancel);
            Assert.Empty(AddIn.Calendar());
        }

        [Fact]
        public void ActionTimerShowsTheRequestedEntryWhenSignedIn()
        {
            // Both entries are made while no user is signed in.
            CalendarKit.Add("1001", TypeBookingObject.Workplace);
            var parking = CalendarKit.Add("1002", TypeBookingObject.ParkingLot);
            var actions = new ActionsWithAppointments();
            // The request names the parking entry by id, with its start and end in the sortable
            // "s" format, e.g. "2024-05-02T09:00:00".
            actions.NeedShowToUser("1002", parking.Start.ToString("s"), parking.End.ToString("s"));

            // Signed out, the action timer opens no inspector and the request stays pending, so
            // GetActionStatus is still true.
            AddIn.CallThisAddIn("OnActionTimer", null, null);
            Assert.Null(AddIn.Application.ActiveInspector());
            Assert.True(actions.GetActionStatus());

            AddIn.SignIn();
            AddIn.CallThisAddIn("OnActionTimer", null, null);
            // Once signed in, the next tick opens an inspector on that very entry object and
            // clears the pending request.
            Assert.Same(parking, AddIn.Application.ActiveInspector()?.CurrentItem);
            Assert.False(actions.GetActionStatus());
        }
    }

    /// <summary>Calendar entries and reservations, through the add-in's own code.</summary>
    internal static class CalendarKit
    {
        public static AppointmentInfo Info(AppointmentItem entry)
        {
            // Parses the reservation JSON an entry carries in BillingInformation into
            // AppointmentInfo, which holds id, type and the stored dates.
            return new JavaScriptSerializer().Deserialize<AppointmentInfo>(entry.BillingInformation);
        }

        /// <summary>The calendar's entry for this reservation id, or null.</summary>
        public static AppointmentItem Entry(string id)
        {
            // Entries with no billing text are skipped before parsing. SingleOrDefault throws if
            // two entries carry the same id, so any duplicate fails the test that looks the id up.
            return AddIn.Calendar().SingleOrDefault(a => a.BillingInformation != null && Info(a).id == id);
        }

        /// <summary>An entry for the server's reservation, made as the sync makes it.</summary>
        public static AppointmentItem Add(string id, TypeBookingObject type)
        {
            // The server's times are turned to local time with LocalDateTime, so the entry matches
            // what the server holds; Reservation throws for an id the server does not have.
            var r = Reservation(id);
            new OutlookAppointmentDaemon().AddAppointmentToOutlook("Booking", "", false, "",
                r.From.LocalDateTime, r.To.LocalDateTime, id, null, type, "");
            return Entry(id);
        }

        public static BookingServer.Reservation Reservation(string id)
        {
            return AddIn.Server.Reservations.Single(r => r.Id == id);
        }

        public static bool InDeletedItems(AppointmentItem entry)
        {
            // The reference taken before the sync is checked by its Parent folder, which is the
            // session's Deleted Items once the add-in has deleted the entry.
            return entry.Parent == AddIn.Application.Session.DeletedItems;
        }

        /// <summary>One tick of the sync timer; returns when the tick, with the entries it
        /// creates, is over.</summary>
        public static void Sync()
        {
            // The handler is called with a null sender and null event args. The guard status is
            // then polled until it reads Free, so the caller sees the tick's finished work.
            AddIn.CallThisAddIn("OnTimedEvent", null, null);
            var status = typeof(ThisAddIn).GetField("_timerSynchronize", BindingFlags.NonPublic | BindingFlags.Static);
            AddIn.WaitUntil(() => (ComponentWorkStatusType)status.GetValue(null) == ComponentWorkStatusType.Free);
        }

        public static void MoveDeskOnServer(string id, DateTime from, DateTime to)
        {
            // The array is kept because the response objects are by-ref parameters: after the
            // call, args[4] holds the success response the method wrote back.
            var args = new object[] { id, -5000, from, to, new PostGetSuccessResponse(), new PostFAILURERoot() };
            AddIn.CallThisAddIn("ChangeWorkplaceReservationsDateTime", args);
            Assert.Equal("OK", ((PostGetSuccessResponse)args[4]).RESULT_SUCCESS);
        }

        /// <summary>Books a workplace as the signed-in user (DPA signed).</summary>
        public static string BookDesk(int workplaceId, DateTime from, DateTime to)
        {
            var success = new PostObjectReservationSuccessResponse();
            var failure = new PostFAILURERootShort();
            var response = "";
            // The responses come back by ref. The server-assigned reservation id is returned as a
            // string, the same form Entry matches against.
            new RestPost().PutWorkplaceReservation(workplaceId, from, to, ref success, ref failure, ref response);
            Assert.Equal("OK", success?.RESULT_SUCCESS);
            return success.reservationId;
        }
    }
}
