/*
 * Checks what the add-in does when the user deletes a calendar entry linked to a reservation or
 * changes its times. Each change runs on the UI thread through AddIn.Begin, so the test can answer
 * the question and result boxes the add-in shows. The test then checks the entry in Outlook and
 * the reservation's status or times on the server. Every test resets the add-in and signs in as
 * the first account.
 */
using System;
using System.Windows.Forms;
using Microsoft.Office.Interop.Outlook;
using Xunit;

namespace OutlookAddIn2.Tests
{
    /// <summary>The user deletes a calendar entry or moves its time (BeforeItemMove, monitor_AppointmentModified).</summary>
    public class CalendarEditTests
    {
        private static readonly DateTime Tomorrow = DateTime.Today.AddDays(1);

        public CalendarEditTests()
        {
            AddIn.Reset();
            AddIn.SignIn();
        }

        /// <summary>
        /// Start, End and Save run in one queued UI action. Saving makes the add-in ask about the
        /// new times, so the task ends only after that question and any result box are answered.
        /// </summary>
        private static System.Threading.Tasks.Task Move(AppointmentItem entry, DateTime start, DateTime end)
        {
            return AddIn.Begin(() =>
            {
                entry.Start = start;
                entry.End = end;
                entry.Save();
            });
        }

        [Fact]
        public void DeletingAnEntryAfterYesCancelsItsReservationByType()
        {
            foreach (var (id, type) in new[] { ("1001", TypeBookingObject.Workplace), ("1002", TypeBookingObject.ParkingLot), ("1003", TypeBookingObject.Room) })
            {
                var entry = CalendarKit.Add(id, type);
                // Delete runs without waiting, because the add-in's question blocks the UI thread
                // until it is answered.
                var deleting = AddIn.Begin(() => entry.Delete());
                Dialogs.Expect(LocalizationTools.MESSAGE_BOX_BODY_TEXT_QUESTION_REMOVE_RESERVATION, DialogResult.Yes);
                Dialogs.Expect("OK");
                Assert.True(deleting.Wait(10000));
                Assert.True(CalendarKit.InDeletedItems(entry));
                Assert.Equal("CANCELED", CalendarKit.Reservation(id).Status);
            }

            // A reservation the server does not cancel keeps its entry, and the failure is shown
            new OutlookAppointmentDaemon().AddAppointmentToOutlook("Booking", "", false, "", Tomorrow, Tomorrow.AddHours(1),
                "9999", null, TypeBookingObject.Workplace, "");
            var unknown = CalendarKit.Entry("9999");
            var refused = AddIn.Begin(() => unknown.Delete());
            Dialogs.Expect(LocalizationTools.MESSAGE_BOX_BODY_TEXT_QUESTION_REMOVE_RESERVATION, DialogResult.Yes);
            Assert.Equal("No such active reservation: 9999", BookingUi.Error());
            Assert.True(refused.Wait(10000));
            Assert.Contains(unknown, AddIn.Calendar());
        }

        [Fact]
        public void DeletingAnswerNoKeepsTheEntryAndEntriesWithoutReservationGoWithoutAsking()
        {
            var desk = CalendarKit.Add("1001", TypeBookingObject.Workplace);
            var deleting = AddIn.Begin(() => desk.Delete());
            // Answering No keeps both the entry and its CONFIRMED reservation.
            Dialogs.Expect(LocalizationTools.MESSAGE_BOX_BODY_TEXT_QUESTION_REMOVE_RESERVATION, DialogResult.No);
            Assert.True(deleting.Wait(10000));
            Assert.Contains(desk, AddIn.Calendar());
            Assert.Equal("CONFIRMED", CalendarKit.Reservation("1001").Status);

            var plain = (AppointmentItem)AddIn.Application.Session.Calendar.Items.Add();
            plain.Subject = "Lunch";
            plain.Save();
            new OutlookAppointmentDaemon().AddAppointmentToOutlook("Booking", "", false, "", Tomorrow, Tomorrow.AddHours(1),
                "-5000", null, TypeBookingObject.Workplace, "");
            var noReservation = CalendarKit.Entry("-5000");
            // Both deletes run in one UI action. The 5-second wait passes only if neither asks a
            // question, since the test answers none here.
            Assert.True(AddIn.Begin(() => { plain.Delete(); noReservation.Delete(); }).Wait(5000));
            Assert.True(CalendarKit.InDeletedItems(plain));
            Assert.True(CalendarKit.InDeletedItems(noReservation));
        }

        [Fact]
        public void MovingAnEntryAfterYesMovesItsReservationOnTheServer()
        {
            // Rooms are left out: moving a room entry puts its times back even after Yes, as the
            // last test shows.
            foreach (var (id, type) in new[] { ("1001", TypeBookingObject.Workplace), ("1002", TypeBookingObject.ParkingLot) })
            {
                var entry = CalendarKit.Add(id, type);
                // One hour earlier, so the desk's 10–12 becomes 9–11.
                var start = entry.Start.AddHours(-1);
                var end = entry.End.AddHours(-1);
                var moving = Move(entry, start, end);
                Dialogs.Expect(LocalizationTools.MESSAGE_BOX_BODY_TEXT_QUESTION_CHANGE_RESERVATION_TIME, DialogResult.Yes);
                Dialogs.Expect("OK");
                Assert.True(moving.Wait(10000));
                Assert.Equal(start, CalendarKit.Reservation(id).From.LocalDateTime);
                Assert.Equal(end, CalendarKit.Reservation(id).To.LocalDateTime);
                // The entry's JSON times are updated too and are compared after ToLocalTime.
                Assert.Equal(start, CalendarKit.Info(entry).dateFrom.ToLocalTime());
                Assert.Equal(end, CalendarKit.Info(entry).dateTo.ToLocalTime());
            }
        }

        [Fact]
        public void ServerRefusalPutsTheTimesBackAndShowsTheError()
        {
            AddIn.Server.SetDpaSigned(AddIn.Ivan, true);
            // A second booking of desk 101 at 13–14 makes the move to 12–14 overlap it, so the
            // server refuses.
            CalendarKit.BookDesk(101, Tomorrow.AddHours(13), Tomorrow.AddHours(14));
            var desk = CalendarKit.Add("1001", TypeBookingObject.Workplace);

            var moving = Move(desk, Tomorrow.AddHours(12), Tomorrow.AddHours(14));
            Dialogs.Expect(LocalizationTools.MESSAGE_BOX_BODY_TEXT_QUESTION_CHANGE_RESERVATION_TIME, DialogResult.Yes);
            var error = Dialogs.Wait<DetailedMessageBox>();
            // STRING_BODY is static and holds the text of the box just shown.
            Assert.Equal("The WORKPLACE 101 is already booked for that time", DetailedMessageBox.STRING_BODY);
            Dialogs.Answer(error, DialogResult.OK);
            Assert.True(moving.Wait(10000));

            // The entry goes back to its original 10–12, and the reservation keeps its 10:00
            // start.
            Assert.Equal(Tomorrow.AddHours(10), desk.Start);
            Assert.Equal(Tomorrow.AddHours(12), desk.End);
            Assert.Equal(Tomorrow.AddHours(10), CalendarKit.Reservation("1001").From.LocalDateTime);
        }

        [Fact]
        public void AnswerNoOrARoomPutsTheTimesBack()
        {
            var desk = CalendarKit.Add("1001", TypeBookingObject.Workplace);
            var room = CalendarKit.Add("1003", TypeBookingObject.Room);
            // The desk is answered No and the room Yes. Both put their times back, and afterwards
            // no box is left open.
            foreach (var (entry, answer) in new[] { (desk, DialogResult.No), (room, DialogResult.Yes) })
            {
                var start = entry.Start;
                var end = entry.End;
                var moving = Move(entry, start.AddHours(1), end.AddHours(1));
                Dialogs.Expect(LocalizationTools.MESSAGE_BOX_BODY_TEXT_QUESTION_CHANGE_RESERVATION_TIME, answer);
                Assert.True(moving.Wait(10000));
                Assert.Equal(start, entry.Start);
                Assert.Equal(end, entry.End);
            }
            Assert.False(Dialogs.AnyOpen());
            // The server reservations still start where the restored entries do.
            Assert.Equal(desk.Start, CalendarKit.Reservation("1001").From.LocalDateTime);
            Assert.Equal(room.Start, CalendarKit.Reservation("1003").From.LocalDateTime);
        }
    }
}
