/*
 * Tests the ribbon and context-menu commands that act on one calendar entry: removing its
 * reservation, changing its times, reading it and signing the DPA. Each test resets the add-in and
 * signs in. Entry makes an appointment through OutlookAppointmentDaemon as the add-in does, and
 * Ribbon starts a command without blocking, keeping its task in _ribbon. The test answers each
 * dialog in order through Dialogs or BookingUi. Done then waits for the command and checks that no
 * dialog is left, and Dispose drains any command still running.
 */
using System;
using System.Linq;
using System.Threading.Tasks;
using System.Web.Script.Serialization;
using System.Windows.Forms;
using Microsoft.Office.Interop.Outlook;
using OutlookAddIn2.Properties;
using Xunit;
using static OutlookAddIn2.LocalizationTools;

namespace OutlookAddIn2.Tests
{
    public class RibbonItemTests : IDisposable
    {
        // Ivan's reservations in the stand-in's data: 1001 Desk 1-01 and 1002 Parking P-01, tomorrow
        private static DateTime Tomorrow(double hour) => DateTime.Today.AddDays(1).AddHours(hour);

        /// <summary>
        /// The last command started; Done and Dispose wait on it, so only one command at a time is
        /// tracked.
        /// </summary>
        private Task _ribbon;

        public RibbonItemTests()
        {
            AddIn.Reset();
            // Each test begins signed in as the default user, and some switch to the AddIn.Anna
            // user.
            AddIn.SignIn();
        }

        /// <summary>
        /// Runs after every test, failed ones included, so a command still waiting on a dialog is
        /// handed to BookingUi.Drain.
        /// </summary>
        public void Dispose() => BookingUi.Drain(_ribbon);

        private void Ribbon(string callback, string controlId) => _ribbon = AddIn.BeginRibbon(callback, controlId);

        /// <summary>An entry as the add-in keeps one for a reservation.</summary>
        private static AppointmentItem Entry(string id, TypeBookingObject type, DateTime from, DateTime to)
        {
            new OutlookAppointmentDaemon().AddAppointmentToOutlook(APPOINTMENT_SUBJECT_WORKPLACE_RESERVATION, "", false, "Office: Central office",
                from, to, id, null, type, "Desk 1-01");
            // The calendar's last item is taken as the one just added.
            return AddIn.Calendar().Last();
        }

        private static BookingServer.Reservation Reservation(string id) => AddIn.Server.Reservations.Single(r => r.Id == id);

        private void Done()
        {
            // Allows 10 s for the command to return; AnyOpen then pauses 300 ms before checking
            // that no dialog is left.
            Assert.True(_ribbon.Wait(10000));
            Assert.False(Dialogs.AnyOpen());
        }

        [Fact]
        public void RemovingTheOpenAppointmentsReservationCancelsItAndDeletesTheEntry()
        {
            var entry = Entry("1001", TypeBookingObject.Workplace, Tomorrow(10), Tomorrow(12));
            // Displaying the entry makes it the open inspector's item, which the remove command
            // acts on.
            entry.Display();
            Ribbon("RemoveWorplaceReservation", "ButtonRemoveReservation");
            // Confirm, see the cancelled notice, then hold a third dialog offering to delete the
            // entry while the server and entry states are checked.
            Dialogs.Expect(MESSAGE_BOX_BODY_TEXT_QUESTION_REMOVE_RESERVATION, DialogResult.Yes);
            Dialogs.Expect(MESSAGE_BOX_BODY_TEXT_RESERVATION_CANCELED);
            var deleteEntry = Dialogs.Wait();
            Assert.Equal("CANCELED", Reservation("1001").Status);
            // The cancelled entry's subject becomes the cancelled message, and its billing text is
            // emptied, unlinking it from the reservation.
            Assert.Equal((MESSAGE_BOX_BODY_TEXT_RESERVATION_CANCELED, ""), (entry.Subject, entry.BillingInformation));

            // With the reservation cleared from the entry, deleting it asks nothing more
            Dialogs.Answer(deleteEntry, DialogResult.Yes);
            Done();
            Assert.Empty(AddIn.Calendar());
        }

        [Fact]
        public void RemovingTheSelectedEntrysReservationReportsRefusalOrCancelsIt()
        {
            // Reservation 9999 does not exist on the server, so cancelling is refused and the
            // entry keeps its subject and billing JSON.
            var unknown = Entry("9999", TypeBookingObject.Workplace, Tomorrow(13), Tomorrow(14));
            var json = unknown.BillingInformation;
            AddIn.Application.ActiveExplorer().Selection.Set(unknown);
            Ribbon("DeleteSelectedWorkpalceReservation", "ContextDeleteSelectedReservation");
            Dialogs.Expect(MESSAGE_BOX_BODY_TEXT_QUESTION_REMOVE_RESERVATION, DialogResult.Yes);
            Assert.Equal(MESSAGE_BOX_BODY_TEXT_CANCELLATION_ERROR, BookingUi.Error());
            Done();
            Assert.Equal((APPOINTMENT_SUBJECT_WORKPLACE_RESERVATION, json), (unknown.Subject, unknown.BillingInformation));

            // A known reservation is cancelled; the entry may be kept
            var workplace = Entry("1001", TypeBookingObject.Workplace, Tomorrow(10), Tomorrow(12));
            AddIn.Application.ActiveExplorer().Selection.Set(workplace);
            Ribbon("DeleteSelectedWorkpalceReservation", "ContextDeleteSelectedReservation");
            Dialogs.Expect(MESSAGE_BOX_BODY_TEXT_QUESTION_REMOVE_RESERVATION, DialogResult.Yes);
            Dialogs.Expect(MESSAGE_BOX_BODY_TEXT_RESERVATION_CANCELED);
            // The third question, whether to delete the entry too, is answered No, so the
            // cancelled entry stays beside the 9999 entry: two in all.
            Dialogs.Expect(MESSAGE_BOX_BODY_TEXT_QUESTION_REMOVE_RESERVATION, DialogResult.No);
            Done();
            Assert.Equal("CANCELED", Reservation("1001").Status);
            Assert.Equal(MESSAGE_BOX_BODY_TEXT_RESERVATION_CANCELED, workplace.Subject);
            Assert.Equal(2, AddIn.Calendar().Length);
        }

        [Fact]
        public void ChangingTheOpenAppointmentsTimesMovesTheReservationUnlessTheServerRefuses()
        {
            var entry = Entry("1001", TypeBookingObject.Workplace, Tomorrow(10), Tomorrow(12));
            entry.Display();

            // The user puts the end before the start: the server refuses and keeps the reservation
            entry.End = Tomorrow(9);
            // With the end before the start, the server refuses the change and keeps the 12:00
            // end.
            Ribbon("ChangeWorplaceReservationTime", "ButtonChangeReservationTime");
            Dialogs.Answer(Dialogs.Wait(), DialogResult.Yes);   // request the change?
            Dialogs.Answer(Dialogs.Wait(), DialogResult.OK);    // it failed
            Done();
            Assert.Equal(Tomorrow(12), Reservation("1001").To.LocalDateTime);

            // A valid new range, 13:00 to 15:00.
            entry.Start = Tomorrow(13);
            entry.End = Tomorrow(15);
            Ribbon("ChangeWorplaceReservationTime", "ButtonChangeReservationTime");
            Dialogs.Answer(Dialogs.Wait(), DialogResult.Yes);
            // Saving the entry makes the calendar monitor ask once more for the new times
            Dialogs.Expect(MESSAGE_BOX_BODY_TEXT_QUESTION_CHANGE_RESERVATION_TIME, DialogResult.Yes);
            Dialogs.Expect("OK");   // the server's answer, to the monitor and to the ribbon
            Dialogs.Expect("OK");
            Done();
            var (moved, info) = (Reservation("1001"), new JavaScriptSerializer().Deserialize<AppointmentInfo>(entry.BillingInformation));
            var expected = (Tomorrow(13), Tomorrow(15));
            // The server, the entry and the AppointmentInfo stored in the entry must all hold the
            // new range.
            Assert.Equal(expected, (moved.From.LocalDateTime, moved.To.LocalDateTime));
            Assert.Equal(expected, (entry.Start, entry.End));
            Assert.Equal(expected, (info.dateFrom.ToLocalTime(), info.dateTo.ToLocalTime()));
        }

        [Fact]
        public void ReadingAnEntryShowsItsReservationOrOffersToBookForAPlainOne()
        {
            // The entry for reservation 1001 is read while the AddIn.Anna user is signed in.
            // Reading shows the billing JSON, then the start, then the end, each at the end of a
            // message box text.
            AddIn.SignIn(AddIn.Anna, AddIn.AnnaLabel);
            var entry = Entry("1001", TypeBookingObject.Workplace, Tomorrow(10), Tomorrow(12));
            entry.Display();
            Ribbon("ReadWorplaceReservationFromAppointment", "ButtonReadWorkplaceReservationFromAppointment");
            foreach (var shown in new[] { entry.BillingInformation, entry.Start.ToString(), entry.End.ToString() })
            {
                var box = Dialogs.Wait();
                Assert.EndsWith(shown, Dialogs.Text(box));
                Dialogs.Answer(box, DialogResult.OK);
            }
            Done();

            AddIn.Application.ActiveExplorer().Selection.Set(entry);
            Ribbon("ReadWorkplaceReservationFromSelectedAppointment", "ContextReadWorkplaceReservationFromSelected");
            // From the selection, an entry linked to a reservation only reports that link.
            Dialogs.Expect(MESSAGE_BOX_BODY_TEXT_APPOINTMENT_CONNECTED_TO_RESERVATION);
            Done();

            // A plain entry opens the booking form
            var plain = BookingUi.Appointment(Tomorrow(13), Tomorrow(14));
            AddIn.Application.ActiveExplorer().Selection.Set(plain);
            Ribbon("ReadWorkplaceReservationFromSelectedAppointment", "ContextReadWorkplaceReservationFromSelected");
            Dialogs.Answer(Dialogs.Wait<FormBooking>(), DialogResult.Cancel);
            Done();
        }

        [Fact]
        public void EntryWithAnEmptyBillingTextIsAPlainOneForEveryCommand()
        {
            // Outlook gives a plain appointment an empty billing text, as the add-in leaves a kept cancelled one
            AddIn.SignIn(AddIn.Anna, AddIn.AnnaLabel);
            var plain = BookingUi.Appointment(Tomorrow(13), Tomorrow(14));
            // The empty billing text is set explicitly rather than left unset.
            plain.BillingInformation = "";
            AddIn.Application.ActiveExplorer().Selection.Set(plain);
            // Both context commands treat the entry as plain and open the booking form.
            foreach (var (callback, controlId) in new[] { ("WorkWithSelectedWorkpalceReservation", "MyContextMenuMultipleItems"),
                ("ReadWorkplaceReservationFromSelectedAppointment", "ContextReadWorkplaceReservationFromSelected") })
            {
                Ribbon(callback, controlId);
                Dialogs.Answer(Dialogs.Wait<FormBooking>(), DialogResult.Cancel);
                Done();
            }
            // Deleting reports that there is no such reservation, without asking first.
            Ribbon("DeleteSelectedWorkpalceReservation", "ContextDeleteSelectedReservation");
            Dialogs.Expect(MESSAGE_BOX_BODY_TEXT_NO_SUCH_RESERVATION);
            Done();

            plain.Display();
            // Removing from the open inspector asks first, then reports that there is no such
            // reservation.
            Ribbon("RemoveWorplaceReservation", "ButtonRemoveReservation");
            Dialogs.Expect(MESSAGE_BOX_BODY_TEXT_QUESTION_REMOVE_RESERVATION, DialogResult.Yes);
            Dialogs.Expect(MESSAGE_BOX_BODY_TEXT_NO_SUCH_RESERVATION);
            Done();
            // Changing times asks once, then ends with no further dialog, and the entry keeps its
            // times and its empty billing text.
            Ribbon("ChangeWorplaceReservationTime", "ButtonChangeReservationTime");
            Dialogs.Answer(Dialogs.Wait(), DialogResult.Yes);
            Done();
            Assert.Equal((Tomorrow(13), Tomorrow(14), ""), (plain.Start, plain.End, plain.BillingInformation));
        }

        [Fact]
        public void DpaFormSignsTheAgreementOnTheServerOrReportsRefusal()
        {
            Assert.False(IvanSignedDpa());
            // Label 999 belongs to no user, so signing fails with the server's "Unknown labelId";
            // the user's own label signs the agreement.
            foreach (var label in new[] { 999, AddIn.IvanLabel })
            {
                // Which agreement is signed depends on the label stored in settings, so changing
                // it changes the outcome.
                Settings.Default.defaultLabelId = label;
                Ribbon("ShowDpa", "ButtonDpaFromCalendar");
                var dpa = Dialogs.Wait<FormDpa>();
                BookingUi.Click(dpa, "buttonDPAAssign");
                BookingUi.Expect(MESSAGE_BOX_BODY_TEXT_QUESTION_ASSIGN_DPA, DialogResult.Yes);
                if (label == 999)   // no user has this label
                    Assert.Equal("Unknown labelId", BookingUi.Error());
                else
                    BookingUi.Expect(MESSAGE_BOX_BODY_TEXT_SERVER_ANSWER_DPA_SIGNED_SUCCESSFULLY);
                Done();
                // Only the user's own label leaves the agreement signed; after 999 it is still
                // unsigned.
                Assert.Equal(label == AddIn.IvanLabel, IvanSignedDpa());
            }
        }

        // Ivan's address look-ups need the signed agreement
        private static bool IvanSignedDpa()
        {
            var (success, failure, response, address, error) = (new PostGetSuccessResponse(), new PostFAILURERoot(), "", new FoundAdressWorkplacesReservationRoot(), false);
            // The out-values start as fresh objects passed by ref, and the result rests on
            // RESULT_SUCCESS alone; the failure, response and error values are not read.
            new RestPost().GetOutlookPluginAddressByWorkplaceReservationId(ref success, ref failure, ref response, ref address, 1001, ref error);
            return success?.RESULT_SUCCESS != null;
        }
    }
}
