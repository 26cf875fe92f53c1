/*
 * Drives the booking dialog end to end through the ribbon callbacks, then checks both the booking
 * server's reservation list and the Outlook calendar. Each test resets the add-in and signs in the
 * second test account before its body runs. Dispose then drains whatever the started callback
 * still shows, so a failed assertion leaves no dialogs for the next test. BookingUi reaches the
 * form's private controls by reflection and changes them on the UI thread through Dialogs. It
 * clicks buttons without waiting, so the test can answer the message boxes that follow.
 */
using System;
using System.Linq;
using System.Reflection;
using System.Threading.Tasks;
using System.Web.Script.Serialization;
using System.Windows.Forms;
using Microsoft.Office.Interop.Outlook;
using Xunit;
using static OutlookAddIn2.LocalizationTools;

namespace OutlookAddIn2.Tests
{
    public class BookingTests : IDisposable
    {
        // Three days ahead nothing is booked; tomorrow Ivan holds Desk 1-01 10-12 and Parking P-01 9-18
        private static DateTime Day(double hour) => DateTime.Today.AddDays(3).AddHours(hour);
                /// <summary>
                /// Indexes into the form's comboBoxType, which BookingUi.Choose sets. In these
                /// tests Complementary is only used to list objects, never to book.
                /// </summary>
                private const int Workplace = 0, Complementary = 1, ParkingLot = 2, Room = 3;
        /// <summary>
        /// The task of the ribbon callback that opened the form. It completes only when the
        /// callback returns, which happens after the form closes; the booking test relies on this
        /// to tell that the form closed.
        /// </summary>
        private Task _ribbon;

        /// <summary>
        /// xUnit builds a new instance for every test, so each test starts from Reset's fresh
        /// server and empty calendar, signed in as the second account with its own label.
        /// </summary>
        public BookingTests()
        {
            AddIn.Reset();
            AddIn.SignIn(AddIn.Anna, AddIn.AnnaLabel);
        }

        /// <summary>
        /// Dispose runs even when the test fails. A null _ribbon means no form was opened, as in
        /// the unreachable-server test, and then Drain returns at once.
        /// </summary>
        public void Dispose() => BookingUi.Drain(_ribbon);

        /// <summary>
        /// The callback shows the form and does not return while it is open, so it is started
        /// without blocking and the test waits for the form to appear. The defaults are the plain
        /// create-workplace button.
        /// </summary>
        private FormBooking Open(string callback = "CreateWorkplaceReservation", string controlId = "ButtonCreateWorkplaceReservation")
        {
            _ribbon = AddIn.BeginRibbon(callback, controlId);
            return Dialogs.Wait<FormBooking>();
        }

        /// <summary>
        /// Cancelling must let the callback finish. The 10-second wait fails the test if closing
        /// the form did not end it.
        /// </summary>
        private void Cancel(FormBooking form)
        {
            Dialogs.Answer(form, DialogResult.Cancel);
            Assert.True(_ribbon.Wait(10000));
        }

        [Fact]
        public void BookingEachObjectTypeCreatesServerReservationAndCalendarEntry()
        {
            // The whole office day: the end may be the closing hour and the span the office's day
            var (from, to) = (Day(8), Day(20));
            // Each case holds the combo index, the object's name in the list, the server's type
            // string, its object id, the calendar subject and the type stored in the entry's JSON.
            var cases = new[]
            {
                (Workplace, "Desk 1-01", "WORKPLACE", 101, APPOINTMENT_SUBJECT_WORKPLACE_RESERVATION, TypeBookingObject.Workplace),
                (ParkingLot, "Parking P-01", "PARKING_LOT", 201, APPOINTMENT_SUBJECT_PARKING_LOT_RESERVATION, TypeBookingObject.ParkingLot),
                (Room, "Room Blue", "ROOM", 301, APPOINTMENT_SUBJECT_ROOM_RESERVATION, TypeBookingObject.Room),
            };
            AppointmentItem entry = null;
            // entry keeps the last calendar entry created, the room's, for the action-timer check
            // after the loop.
            foreach (var (type, name, kind, id, subject, typeInEntry) in cases)
            {
                var form = Open();
                BookingUi.Choose(form, type, from, to);
                BookingUi.Book(form, name);
                BookingUi.Expect(MESSAGE_BOX_BODY_TEXT_QUESTION_CREATE_RESERVATION, DialogResult.Yes);
                // A parking booking asks for a vehicle next. The test picks the one with id 3 and
                // calls the protected OnSelectionChangeCommitted, because setting SelectedIndex in
                // code does not raise SelectionChangeCommitted.
                if (type == ParkingLot)
                {
                    var car = Dialogs.Wait<FormCar>();
                    Dialogs.On(car, () =>
                    {
                        var combo = BookingUi.Field<ComboBox>(car, "comboBoxVehicle");
                        combo.SelectedIndex = combo.Items.Cast<CarInfo>().ToList().FindIndex(v => v.id == 3);
                        typeof(ComboBox).GetMethod("OnSelectionChangeCommitted", BindingFlags.NonPublic | BindingFlags.Instance)
                            .Invoke(combo, new object[] { EventArgs.Empty });
                    });
                }
                Assert.True(_ribbon.Wait(10000), "the booking form stays open");

                // Single also proves that only one reservation of this kind exists for this user.
                var reservation = AddIn.Server.Reservations.Single(r => r.Type == kind && r.UserEmail == AddIn.Anna);
                // The server's times are compared as LocalDateTime, so 8:00–20:00 three days ahead
                // must come back unchanged.
                Assert.Equal((id, from, to), (reservation.ObjectId, reservation.From.LocalDateTime, reservation.To.LocalDateTime));
                Assert.Equal(type == ParkingLot ? 3 : (int?)null, reservation.VehicleId);
                entry = AddIn.Calendar().Single(a => a.Subject == subject);
                Assert.Equal("Office: Central office, 1 Main Street, Springfield, Floor 1, " + name, entry.Location);
                Assert.Equal((from, to), (entry.Start, entry.End));
                // BillingInformation holds the JSON that links an entry to its reservation. Its id
                // must equal the server's reservation id.
                var info = new JavaScriptSerializer().Deserialize<AppointmentInfo>(entry.BillingInformation);
                Assert.Equal((reservation.Id, typeInEntry), (info.id, info.typeBookingObject));
            }

            // The action timer then shows the new entry to the user
            AddIn.CallThisAddIn("OnActionTimer", null, null);
            // Assert.Same checks identity: the inspector must show the very calendar item created
            // for the room in the last case.
            Assert.Same(entry, AddIn.Application.ActiveInspector()?.CurrentItem);
        }

        [Fact]
        public void BookingTimeMustEndAfterStartWithinTheOfficeHours()
        {
            // One form serves all three cases, because each rejected booking only shows a message
            // box, which Expect answers with OK, and the form stays open.
            var form = Open();
            // The first test accepts 8:00–20:00. Against that, 19–21 ends past the allowed end and
            // 7–20 spans 13 hours, longer than allowed.
            var cases = new[]
            {
                // The pickers show minutes: 10:00:00-10:00:30 is no time at all
                (Day(10), Day(10).AddSeconds(30), MESSAGE_BOX_BODY_TEXT_BOOKING_TIME_IS_TOO_SHORT),
                (Day(19), Day(21), MESSAGE_BOX_BODY_TEXT_THE_END_TIME_OF_THE_BOOKING_IS_GREATER_THAN_THE_ALLOWED_END_TIME_OF_THE_BOOKING),
                (Day(7), Day(20), MESSAGE_BOX_BODY_TEXT_BOOKING_TIME_EXCEEDED),
            };
            foreach (var (from, to, text) in cases)
            {
                BookingUi.Choose(form, Workplace, from, to);
                BookingUi.Book(form, "Desk 1-01");
                BookingUi.Expect(text);
            }
            // The filter leaves out the reservations the server starts with for the first account
            // tomorrow.
            Assert.Empty(AddIn.Server.Reservations.Where(r => r.UserEmail == AddIn.Anna));
            Assert.Empty(AddIn.Calendar());
            Cancel(form);
        }

        [Fact]
        public void ObjectListOffersOnlyFreeObjectsOfTheChosenKindCarryingTheCheckedTags()
        {
            var form = Open();
            // Each tuple holds a combo index, the days ahead and the names expected for
            // 10:00–12:00. Tomorrow Desk 1-01 and Parking P-01 are taken, so only the others show;
            // three days ahead both desks are free.
            var lists = new[]
            {
                (Workplace, 1, new[] { "Desk 1-02" }), (ParkingLot, 1, new[] { "Parking P-02" }),
                (Complementary, 3, new[] { "Desk 1-03" }), (Room, 3, new[] { "Room Blue" }), (Workplace, 3, new[] { "Desk 1-01", "Desk 1-02" }),
            };
            foreach (var (type, day, names) in lists)
            {
                BookingUi.Choose(form, type, DateTime.Today.AddDays(day).AddHours(10), DateTime.Today.AddDays(day).AddHours(12));
                Assert.Equal(names, BookingUi.Objects(form));
            }

            // Checked tags combine. Window alone leaves one desk, while Window plus Docking
            // station leaves none, and the list then holds the single STRING_NO_AVAILABLE line
            // instead of being empty.
            var tags = BookingUi.Field<CheckedListBox>(form, "checkedListBoxTags");
            Dialogs.On(form, () => tags.SetItemChecked(tags.Items.IndexOf("Window"), true));
            Assert.Equal(new[] { "Desk 1-02" }, BookingUi.Objects(form));
            Dialogs.On(form, () => BookingUi.Field<ListBox>(form, "listBoxObjects").SelectedIndex = 0);
            // Selecting the desk fills labelEquipment with its equipment, after the localized
            // prefix and a colon.
            Assert.Equal(LABEL_WORKPLACE_EQUIPMENT_TEXT + ": Monitor, Window", AddIn.OnUi(() => BookingUi.Field<Label>(form, "labelEquipment").Text));
            Dialogs.On(form, () => tags.SetItemChecked(tags.Items.IndexOf("Docking station"), true));
            Assert.Equal(new[] { STRING_NO_AVAILABLE }, BookingUi.Objects(form));
            Cancel(form);
        }

        [Fact]
        public void BookingRefusedByTheServerShowsTheErrorAndAddsNoEntry()
        {
            var form = Open();
            BookingUi.Choose(form, Workplace, Day(10), Day(12));
            // After the list was loaded, the desk is booked elsewhere
            var (success, failure, response) = (new PostObjectReservationSuccessResponse(), new PostFAILURERootShort(), "");
            // Books Desk 1-01 from 11 to 13 through the add-in's own REST client as the signed-in
            // user. This overlaps the 10–12 booking tried next, so the server refuses that one.
            new RestPost().PutWorkplaceReservation(101, Day(11), Day(13), ref success, ref failure, ref response);
            Assert.NotNull(success.reservationId);

            BookingUi.Book(form, "Desk 1-01");
            BookingUi.Expect(MESSAGE_BOX_BODY_TEXT_QUESTION_CREATE_RESERVATION, DialogResult.Yes);
            // The server's refusal text arrives in a DetailedMessageBox.
            Assert.Contains("already booked", BookingUi.Error());

            // Only the overlapping reservation exists and no entry was added. The callback has not
            // finished, so the form is still open for Cancel.
            Assert.Single(AddIn.Server.Reservations.Where(r => r.UserEmail == AddIn.Anna));
            Assert.Empty(AddIn.Calendar());
            Assert.False(_ribbon.IsCompleted);
            Cancel(form);
        }

        [Fact]
        public void BookingCallsKeepTheRoomSubjectAndReportAnUnreachableServer()
        {
            // A non-ASCII subject checks that the room subject reaches the server unchanged.
            const string subject = "Бронирование переговорной комнаты";
            var (success, failure, response) = (new PostObjectReservationSuccessResponse(), new PostFAILURERootShort(), "");
            var restPost = new RestPost();
            restPost.PutRoomReservation(301, subject, Day(10), Day(11), ref success, ref failure, ref response);
            Assert.Equal(subject, AddIn.Server.Reservations.Single(r => r.Id == success.reservationId).Subject);

            // With the server down each booking call hands the failure to its caller
            AddIn.Server.Stop();
            // All three calls share the same ref variables.
            var bookings = new Action[]
            {
                () => restPost.PutWorkplaceReservation(101, Day(12), Day(13), ref success, ref failure, ref response),
                () => restPost.PutParkingLotReservation(201, -5000, Day(12), Day(13), ref success, ref failure, ref response),
                () => restPost.PutRoomReservation(301, subject, Day(12), Day(13), ref success, ref failure, ref response),
            };
            foreach (var book in bookings)
            {
                // failure is replaced before each call, so a value left by an earlier call cannot
                // satisfy the check.
                failure = new PostFAILURERootShort();
                book();
                Assert.NotNull(failure.RESULT_FAILURE);
            }
        }

        [Fact]
        public void FormOpenedFromSelectedEntryTimeRangeOrOpenAppointmentKeepsTheirTimes()
        {
            // There are three routes into the form: a selected entry, a selected time range in the
            // calendar view, and an open appointment. Each must preset its times and set
            // SkipLoadBeginAndEndWorkTimeFromBuilding, so the building's hours do not overwrite
            // them.
            var selected = BookingUi.Appointment(Day(13), Day(14.5));
            AddIn.Application.ActiveExplorer().Selection.Set(selected);
            AssertFormKeeps("WorkWithSelectedWorkpalceReservation", "MyContextMenuMultipleItems", 13, 14.5);

            var view = (CalendarView)AddIn.Application.ActiveExplorer().CurrentView;
            // The view's selection is saved and put back afterwards, because the add-in and its
            // window stay loaded for the whole test run.
            var (start, end) = (view.SelectedStartTime, view.SelectedEndTime);
            (view.SelectedStartTime, view.SelectedEndTime) = (Day(15), Day(16));
            AssertFormKeeps("CreateWorkplaceReservationFromAppointmentDataTime", "ContextCreateWorkplaceReservationFromView", 15, 16);
            (view.SelectedStartTime, view.SelectedEndTime) = (start, end);

            BookingUi.Appointment(Day(11), Day(11.75)).Display();
            AssertFormKeeps("CreateWorkplaceReservationWithAppointmentItem", "ButtonCreateWorkplaceReservationFromAppointment", 11, 11.75);

            // An entry already linked to a reservation opens no form
            selected.BillingInformation = new JavaScriptSerializer().Serialize(new AppointmentInfo { subject = CONST_STRING_SMART_OFFICE, id = "1001" });
            // With a linked entry selected, the callback shows only a message and returns, leaving
            // no dialog open.
            _ribbon = AddIn.BeginRibbon("WorkWithSelectedWorkpalceReservation", "MyContextMenuMultipleItems");
            BookingUi.Expect(MESSAGE_BOX_BODY_TEXT_APPOINTMENT_CONNECTED_TO_RESERVATION);
            Assert.True(_ribbon.Wait(10000));
            Assert.False(Dialogs.AnyOpen());
        }

        /// <summary>
        /// from and to are hours three days ahead, as in Day, so 14.5 is 14:30.
        /// </summary>
        private void AssertFormKeeps(string callback, string controlId, double from, double to)
        {
            var form = Open(callback, controlId);
            Assert.True(form.SkipLoadBeginAndEndWorkTimeFromBuilding);
            Assert.Equal((Day(from), Day(to)), BookingUi.Times(form));
            Cancel(form);
        }
    }

    // Drives the booking form; finds message boxes while other forms are open
    internal static class BookingUi
    {
        /// <summary>
        /// The type is found by name among all the WinForms assembly's types, non-public ones
        /// included, and Dialogs.Wait is closed over it once. Single throws when the class is first
        /// used if that name is missing or appears twice.
        /// </summary>
        private static readonly MethodInfo WaitForMessageBox = typeof(Dialogs).GetMethods()
            .Single(m => m.Name == "Wait" && m.IsGenericMethod)
            .MakeGenericMethod(typeof(Form).Assembly.GetTypes().Single(t => t.Name == "MessageBoxForm"));

        // After a failure, closes what the callback still shows, so that the next test starts clean
        public static void Drain(Task ribbon)
        {
            // At most 100 rounds of about 200 ms each, so a stuck callback costs some 20 seconds
            // instead of hanging the run.
            for (var i = 0; i < 100 && ribbon != null && !ribbon.IsCompleted; i++)
            {
                Dialogs.CloseAll();
                ribbon.Wait(200);
            }
        }

        /// <summary>
        /// GetField returns null for a wrong name, so the cast then fails with a
        /// NullReferenceException.
        /// </summary>
        public static T Field<T>(Form form, string name) =>
            (T)form.GetType().GetField(name, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(form);

        public static void Expect(string text, DialogResult result = DialogResult.OK)
        {
            Form box;
            // Unwrapping TargetInvocationException lets a failed wait surface as Dialogs' own
            // exception, not a reflection wrapper.
            try { box = (Form)WaitForMessageBox.Invoke(null, new object[] { 10000 }); }
            catch (TargetInvocationException e) { throw e.InnerException; }
            var shown = Dialogs.Text(box);
            Dialogs.Answer(box, result);
            // The box is answered before the text is compared, so a wrong message still closes and
            // does not block the callback.
            Assert.Equal(text, shown);
        }

        // Closes the next DetailedMessageBox and gives its text
        public static string Error()
        {
            var box = Dialogs.Wait<DetailedMessageBox>();
            var text = AddIn.OnUi(() => Field<TextBox>(box, "textBoxBody").Text);
            Dialogs.Answer(box, DialogResult.OK);
            return text;
        }

        // Sets the pickers in an order that never asks the server for an empty range
        public static void Choose(FormBooking form, int type, DateTime from, DateTime to)
        {
            Dialogs.On(form, () =>
            {
                Field<ComboBox>(form, "comboBoxType").SelectedIndex = type;
                var pickerFrom = Field<DateTimePicker>(form, "dateTimePickerFrom");
                var pickerTo = Field<DateTimePicker>(form, "dateTimePickerTo");
                // Changing a picker past the other would briefly make From ≥ To. For example, with
                // the pickers at 10–12 and 19–21 wanted: 21 > 10, so To moves to 21 first and then
                // From to 19. When the new end is not after the current start, From moves first
                // instead.
                if (to > pickerFrom.Value)
                    (pickerTo.Value, pickerFrom.Value) = (to, from);
                else
                    (pickerFrom.Value, pickerTo.Value) = (from, to);
            });
        }

        /// <summary>
        /// Items are compared as display strings, so the STRING_NO_AVAILABLE line compares like an
        /// object name.
        /// </summary>
        public static string[] Objects(FormBooking form) =>
            AddIn.OnUi(() => Field<ListBox>(form, "listBoxObjects").Items.Cast<object>().Select(o => o.ToString()).ToArray());

        public static (DateTime, DateTime) Times(FormBooking form) =>
            AddIn.OnUi(() => (Field<DateTimePicker>(form, "dateTimePickerFrom").Value, Field<DateTimePicker>(form, "dateTimePickerTo").Value));

        /// <summary>
        /// The Contains check runs on the UI thread inside Dialogs.On. The click is only queued
        /// afterwards, so the booking's message boxes open after Book returns.
        /// </summary>
        public static void Book(FormBooking form, string objectName)
        {
            Dialogs.On(form, () =>
            {
                var list = Field<ListBox>(form, "listBoxObjects");
                Assert.Contains(objectName, list.Items.Cast<object>());
                list.SelectedIndex = list.Items.IndexOf(objectName);
            });
            Click(form, "buttonBooking");
        }

        // Without waiting for the dialogs the click opens
        public static void Click(Form form, string buttonName) =>
            form.BeginInvoke(new Action(() => Field<Button>(form, buttonName).PerformClick()));

        /// <summary>
        /// The entry is saved with no BillingInformation, so the add-in treats it as not linked to
        /// any reservation.
        /// </summary>
        public static AppointmentItem Appointment(DateTime start, DateTime end)
        {
            var item = (AppointmentItem)AddIn.Application.Session.Calendar.Items.Add();
            (item.Subject, item.Start, item.End) = ("Team meeting", start, end);
            item.Save();
            return item;
        }
    }
}
