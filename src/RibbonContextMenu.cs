/*
 * Serves as the Outlook ribbon and context-menu callback target. Office loads the ribbon XML from
 * an embedded resource through GetCustomUI, then calls back into the label, visibility and click
 * handlers named in that XML. Most click handlers first check the shared LogIn.Value flag and,
 * when it is false, raise or focus a single login form instead of acting. Reservation handlers
 * read the explorer selection or the inspector's open item and treat a JSON object in the
 * appointment's BillingInformation as its link to a server reservation. They call RestPost to
 * list, look up, cancel or reschedule, and the results flow back as created, edited or deleted
 * appointments or as FormBooking and FormDpa dialogs. Login changes become visible by invalidating
 * the stored IRibbonUI, so Office re-queries the label and visibility callbacks.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Microsoft.Office.Tools.Ribbon;
using Office = Microsoft.Office.Core;
using Outlook = Microsoft.Office.Interop.Outlook;
using System.Windows.Forms;
using System.Web.Script.Serialization;

namespace OutlookAddIn2
{
    /// <summary>
    /// COM visibility lets Office reach this object and invoke its public callbacks by the names
    /// the ribbon XML gives them, so renaming a callback or changing its signature breaks the
    /// binding from that XML.
    /// </summary>
    [System.Runtime.InteropServices.ComVisible(true)]
    public class RibbonContextMenu : Office.IRibbonExtensibility
    {
        /// <summary>
        /// Set by Ribbon_Load and kept for later Invalidate calls; it stays null until Office has
        /// loaded the ribbon, and it is also handed to every FormLogin created here.
        /// </summary>
        private Office.IRibbonUI _ribbon;

        // Закрытие формы
        public static void Close_form(Form form)
        {
            // Dispose releases the form's window and controls first. The forced collection of
            // every generation that follows, plus GetTotalMemory(true), which waits for collection
            // to finish before it returns, makes this method block until memory has been
            // reclaimed.
            form.Dispose(); // при закрытии вызывается деструктор - диспозе убивет класс
            System.GC.Collect(System.GC.MaxGeneration, GCCollectionMode.Forced);
            System.GC.GetTotalMemory(true);
        }

        // Конструктор класса 
        public RibbonContextMenu()
        {

        }

        // Формирует ленту при запуске
        public string GetCustomUI(string ribbonId)
        {
            // The ribbonId Office passes is ignored, so the same XML is returned to every ribbon
            // that asks; if no embedded resource has this name, the null from GetResourceText goes
            // back to Office unchanged.
            return GetResourceText("OutlookAddIn2.RibbonContextMenu.xml");
        }

        public void Ribbon_Load(Office.IRibbonUI ribbonUi)
        {
            // Office passes the ribbon handle here once the ribbon has loaded; storing it is what
            // later lets InvalidateThisRibbon, Logout and WorkWithReadMail force a refresh.
            _ribbon = ribbonUi;
        }

        public void InvalidateThisRibbon()
        {
            // The null-conditional call makes this a no-op before Ribbon_Load has run; afterwards
            // Invalidate makes Office call the label and visibility callbacks again, which is how
            // GetCustomLabel switches between the login and logout text.
            _ribbon?.Invalidate();
        }

        public System.Drawing.Image GetIcon(Office.IRibbonControl control)
        {
            // Every control wired to this callback gets the same resource image, whatever its Id.
            return Properties.Resources.IconFroRibbonPanel_128x128_blue;
        }

        // Возвращает метку кнопки в виде строки
        public string GetCustomLabel(Office.IRibbonControl control)
        {
            // Ids are matched by substring in this fixed order and the first match wins, so an id
            // containing both Version and Update gets the version label; three different ids share
            // the reservation label. LogoutFrom is the only label that depends on state, reading
            // LogIn.Value at call time. An id matching none of the checks gets an empty label.
            if (control.Id.Contains("Version"))
                return LocalizationTools.RIBBON_ICON_LABEL_VERSION;
            else if (control.Id.Contains("Update"))
                return LocalizationTools.RIBBON_ICON_LABEL_UPDATE;
            else if (control.Id.Contains("Help"))
                return LocalizationTools.RIBBON_ICON_LABEL_HELP;
            else if (control.Id.Contains("CreateWorkplaceReservation"))
                return LocalizationTools.RIBBON_ICON_LABEL_CREATE_RESERVATION;
            else if (control.Id.Contains("DpaFrom"))
                return LocalizationTools.RIBBON_ICON_LABEL_DPA;
            else if (control.Id.Contains("MyContextMenuMultipleItems"))
                return LocalizationTools.RIBBON_ICON_LABEL_CREATE_RESERVATION;
            else if (control.Id.Contains("ReadWorkplaceReservationFrom"))
                return LocalizationTools.RIBBON_ICON_LABEL_CREATE_RESERVATION;
            else if (control.Id.Contains("LogoutFrom"))
                return LogIn.Value ? LocalizationTools.RIBBON_ICON_LABEL_LOGOUT : LocalizationTools.RIBBON_ICON_LABEL_LOGIN;
            else if (control.Id.Contains("LoadWorkplaceReservation"))
                return LocalizationTools.RIBBON_ICON_LABEL_EVENT_SYNCHRONIZATION;
            return "";
        }

        // Показывать ли видимость кнопки разработки
        public bool IsVisibleByDebug(Office.IRibbonControl control)
        {

            // Visibility follows the flag that DebugOnOff toggles; the control argument is
            // ignored, so every control bound here shows or hides together.
            return LogIn.Debug;
        }

        public bool IsVisibleByLoginContextMenu(Office.IRibbonControl control)
        {
            // This callback, IsVisibleByLogin and ContextMenuMultipleItems_IsVisible all return
            // LogIn.Value unchanged, so controls bound to any of them appear only after login.
            return LogIn.Value ;
        }
        public bool IsVisibleByLogin(Office.IRibbonControl control)
        {
            return LogIn.Value;
        }
        public bool NotVisibleByLogin(Office.IRibbonControl control)
        {
            // The mirror of IsVisibleByLogin: controls bound here are visible only while logged
            // out.
            return !LogIn.Value;
        }
        public bool ContextMenuMultipleItems_IsVisible(Office.IRibbonControl control)
        {
            return LogIn.Value;
        }

        // Нажата ли кнопка разработчика
        public void DebugOnOff(Office.IRibbonControl control)
        {
            // Flips the shared flag read by IsVisibleByDebug; two presses bring it back to its
            // starting value.
            LogIn.Debug = !LogIn.Debug;
        }

        // В зависимости от письма выполняет действие
        private void GetTokenInfoFromMailBody(string body)
        {
            // Если в письме нет тела
            if (body == null)
                return;
            // Получаем тело письма
            JavaScriptSerializer JSerializer = new JavaScriptSerializer();
            // The whole mail body must be a JSON object whose fields match getTokenByEmail; text
            // that is not valid JSON makes Deserialize throw, and WorkWithReadMail, the caller,
            // does not catch it.
            getTokenByEmail getTokenObj = JSerializer.Deserialize<getTokenByEmail>(body);
            // Проверяем ответ и задаем стандартные переменные
            if (getTokenObj.uuid == null)
                getTokenObj.uuid = ""; // Если метка неверна, то не записываем токен
            // A missing uuid is stored as an empty string rather than null; WorkWithReadMail
            // relies on that when it checks for a non-empty token before logging the user in.
            Properties.Settings.Default.defaultTokenUUID = getTokenObj.uuid; // Записываем токен в memory
            // The quality, locale, label and device values are all overwritten on every call, so
            // nothing from a previous token mail survives; the locale is set to the same fixed
            // value whatever the mail contains.
            Properties.Settings.Default.defaultTokenUUIDQuality = 5; // Записываем степень достоверности токена в memory
            Properties.Settings.Default.defaultLocale = "ru"; // Записываем язык в memory
            Properties.Settings.Default.defaultLabelId = getTokenObj.labelId; // Записываем метку в memory
            Properties.Settings.Default.defaultDeviceId = getTokenObj.deviceId;
            // Save persists all five values to the user settings; without it they would exist only
            // in memory for this session.
            Properties.Settings.Default.Save(); // Сохраняем введеную информацию
        }

        // Удаление выбранной броницй, event Click
        public void RemoveWorkplaceReservationByAppointmentItem(Outlook.AppointmentItem appointmentItem)
        {
            // Called from DeleteSelectedWorkpalceReservation with the selected appointment. The
            // flow is confirm, parse BillingInformation, cancel on the server, then unlink the
            // Outlook item and optionally delete it; a logged-out user gets the login form and no
            // prompt.
            if (LogIn.Value)
            {
                // Спрашиваем о выполнении действия 
                DialogResult result = MessageBox.Show(LocalizationTools.MESSAGE_BOX_BODY_TEXT_QUESTION_REMOVE_RESERVATION, LocalizationTools.MESSAGE_BOX_SUBJECT_CONFIRM, MessageBoxButtons.YesNo, MessageBoxIcon.Question);
                if (result == DialogResult.Yes)
                {
                    //If there is selected item
                    if (appointmentItem?.BillingInformation != null)
                    {
                        //Deserializing the event description and save it to variable
                        JavaScriptSerializer JSerializer = new JavaScriptSerializer();
                        // The JSON in BillingInformation is what this code treats as the link to a
                        // server reservation; malformed JSON makes Deserialize throw out of this
                        // handler.
                        AppointmentInfo appointmentInfo = JSerializer.Deserialize<AppointmentInfo>(appointmentItem.BillingInformation);
                        //If item is reservation, then delete in server request
                        if (appointmentInfo != null && appointmentInfo.id.Length > 0)
                        {
                            //Deletion is successful
                            if (DeleteWorkplaceReservation(appointmentInfo.id)) // Если запрос на удаление выполнен
                            {
                                //Display successful notify to user from server
                                MessageBox.Show(LocalizationTools.MESSAGE_BOX_BODY_TEXT_RESERVATION_CANCELED, LocalizationTools.MESSAGE_BOX_SUBJECT_CONFIRM);
                                //Edit outlook event to remove the reservation
                                appointmentItem.BillingInformation = "";
                                appointmentItem.Subject = LocalizationTools.MESSAGE_BOX_BODY_TEXT_RESERVATION_CANCELED;
                                // Save commits both edits. Clearing BillingInformation first
                                // unlinks the item, so the handlers here treat it as an ordinary
                                // appointment afterwards, even if the user declines the deletion
                                // prompt that follows.
                                appointmentItem.Save();

                                //Remove event from outlook
                                DialogResult result2 = MessageBox.Show(LocalizationTools.MESSAGE_BOX_BODY_TEXT_QUESTION_REMOVE_RESERVATION, LocalizationTools.MESSAGE_BOX_SUBJECT_CONFIRM, MessageBoxButtons.YesNo, MessageBoxIcon.Question);
                                // Deletion is a separate choice: answering No keeps the
                                // now-unlinked appointment in the calendar with the cancellation
                                // subject.
                                if (result2 == DialogResult.Yes)
                                    appointmentItem.Delete();
                            }
                            else
                            {
                                // Reached when DeleteWorkplaceReservation reports no success. It
                                // returns only a bool, so the error code 0 and an empty request
                                // body are passed in place of server details.
                                DetailedMessageBox.ShowMessage(LocalizationTools.MESSAGE_BOX_BODY_TEXT_CANCELLATION_ERROR, LocalizationTools.MESSAGE_BOX_SUBJECT_ERROR, LocalizationTools.RIBBON_CONTEXT_MENU_REMOVE_WORKPLACE_RESERVATION_BY_APPOINTMENT_ITEM, 0, "");
                            }
                        }
                        else
                        {
                            //Display no reservation details notify to user
                            MessageBox.Show(LocalizationTools.MESSAGE_BOX_BODY_TEXT_NO_SUCH_RESERVATION);
                        }
                    }
                    else
                    {
                        //Display no reservation details notify to user
                        MessageBox.Show(LocalizationTools.MESSAGE_BOX_BODY_TEXT_NO_SUCH_RESERVATION);
                    }
                }
            }
            else
                StartAuthorizationForm();
        }

        // Удаление выбранной броницй, event Click
        public void DeleteSelectedWorkpalceReservation(Office.IRibbonControl control)
        {
            // Acts only when exactly one item is selected in the active explorer and it is an
            // appointment; Outlook selections are indexed from 1, and every other case returns
            // without a message. A JSON id found in BillingInformation hands the item to
            // RemoveWorkplaceReservationByAppointmentItem, which checks login again and asks for
            // confirmation.
            if (LogIn.Value)
            {
                //Getting active explorer
                Outlook.Explorer explorer = Globals.ThisAddIn.Application.ActiveExplorer();

                //If there is no explorer or there is no selection, then leave
                if (explorer?.Selection == null || explorer.Selection.Count != 1)
                    return;

                //Selected event
                object selectedItem = explorer.Selection[1];

                //If item is not outlook event, then leave method
                if (selectedItem is Outlook.AppointmentItem == false)
                    return;

                //If there is selected outlook event
                Outlook.AppointmentItem selectedItemOutlook = selectedItem as Outlook.AppointmentItem;
                // An empty or missing BillingInformation means the appointment carries no
                // reservation link, so the user is told there is nothing to remove.
                if (!string.IsNullOrEmpty(selectedItemOutlook?.BillingInformation))
                {
                    //Get json from reservation and deserialize it
                    JavaScriptSerializer JSerializer = new JavaScriptSerializer();
                    AppointmentInfo appointmentInfo = JSerializer.Deserialize<AppointmentInfo>(selectedItemOutlook.BillingInformation);
                    // A link that parses but has an empty id falls through silently, without the
                    // not-found message used for an empty BillingInformation.
                    if (selectedItemOutlook.BillingInformation != null && appointmentInfo.id.Length > 0)
                        RemoveWorkplaceReservationByAppointmentItem(selectedItemOutlook);
                }
                else
                {
                    //Notify user that there is no reservation bound in outlook's event
                   MessageBox.Show(LocalizationTools.MESSAGE_BOX_BODY_TEXT_NO_SUCH_RESERVATION, LocalizationTools.MESSAGE_BOX_SUBJECT_NOTIFICATION);
                }
            }
            else
                StartAuthorizationForm();
        }

        // Обработка выбранной брони, event Click
        public void WorkWithSelectedWorkpalceReservation(Office.IRibbonControl control)
        {
            // Opens the booking form prefilled from the single selected appointment. It refuses
            // any appointment that already has BillingInformation, and a selection of zero items,
            // several items or a non-appointment returns silently.
            if (LogIn.Value)
            {
                // Fixed date compared against the appointment's Start and End; when either one
                // equals it, the form keeps its own times.
                DateTime dateNull = new DateTime(4501, 1, 1, 0, 0, 0);

                Outlook.Explorer explorer = Globals.ThisAddIn.Application.ActiveExplorer();
                if (explorer?.Selection == null || explorer.Selection.Count != 1)
                    return;

                object selectedItem = explorer.Selection[1];
                if (selectedItem is Outlook.AppointmentItem)
                {
                    if (selectedItem is Outlook.AppointmentItem)
                    {
                        Outlook.AppointmentItem selectedItemOutlook = selectedItem as Outlook.AppointmentItem;
                        // Any non-empty BillingInformation counts as a link here, even text with
                        // no id, which is stricter than
                        // ReadWorkplaceReservationFromSelectedAppointment.
                        if (!string.IsNullOrEmpty(selectedItemOutlook?.BillingInformation))
                        {
                            // Выводим сообщение о невозможности создания бронирования из системной брони
                            MessageBox.Show(LocalizationTools.MESSAGE_BOX_BODY_TEXT_APPOINTMENT_CONNECTED_TO_RESERVATION);
                        }
                        else
                        {
                            // Обработать выбор brony  
                            // Открыть форму добавления бронирования 
                            using (FormBooking formBooking = new FormBooking())
                            {
                                // Установка опций формы brony
                                DateTime DTStart = selectedItemOutlook.Start;
                                DateTime DTEnd = selectedItemOutlook.End;

                                // Set before the dialog opens and even when the dates below are
                                // not applied, unlike
                                // CreateWorkplaceReservationFromAppointmentDataTime, which sets it
                                // only together with the dates.
                                formBooking.SkipLoadBeginAndEndWorkTimeFromBuilding = true;

                                // Both ends must differ from the fixed date: a valid Start paired
                                // with that date as End leaves both form times unset rather than
                                // applying only one.
                                if (DTStart != dateNull && DTEnd != dateNull)
                                {
                                    formBooking.SetDateTimeFrom(DTStart);
                                    formBooking.SetDateTimeTo(DTEnd);
                                }
                                // ShowDialog blocks until the user closes the form; the using
                                // block then disposes it.
                                formBooking.ShowDialog();
                            }
                        }
                    }
                }
            }
            else
                StartAuthorizationForm();
        }

        // Открытие формы бронирования по текущему дню
        public void CreateWorkplaceReservationFromAppointmentDataTime(Office.IRibbonControl control)
        {
            // Takes the time range highlighted in the current calendar view rather than an
            // appointment, so it also works on an empty calendar slot.
            if (LogIn.Value)
            {
                DateTime dateNull = new DateTime(4501, 1, 1, 0, 0, 0);
                // Открываем форму бронирования
                using (FormBooking formBooking = new FormBooking())
                {
                    Outlook.Explorer explorer = Globals.ThisAddIn.Application.ActiveExplorer();
                    Outlook.View view = explorer.CurrentView as Outlook.View;
                    if (view == null)
                        return;
                    // A non-calendar view returns inside the using block, so the form is created
                    // and disposed without ever being shown and the user sees nothing.
                    if (view.ViewType != Outlook.OlViewType.olCalendarView)
                        return;
                    Outlook.CalendarView calendarView = view as Outlook.CalendarView;
                    if (calendarView == null)
                        return;
                    // The highlighted slot range becomes the form's range; selecting the 10:00 and
                    // 10:30 half-hour slots, for example, gives 10:00 as the start and 11:00 as
                    // the end.
                    DateTime DTStart = calendarView.SelectedStartTime;
                    DateTime DTEnd = calendarView.SelectedEndTime;

                    if (DTStart != dateNull && DTEnd != dateNull)
                    {
                        // Here the skip flag is tied to the dates: when either of them equals the
                        // fixed date, the form opens with neither the flag nor the times set.
                        formBooking.SkipLoadBeginAndEndWorkTimeFromBuilding = true;
                        formBooking.SetDateTimeFrom(DTStart);
                        formBooking.SetDateTimeTo(DTEnd);
                    }
                    // The dialog opens whether or not the times above were applied.
                    formBooking.ShowDialog();
                }
            }
            else
                StartAuthorizationForm();
        }

        // Добавляем запись в календарь
        private void AddOutlookAppointment(string building, string address, string floor, string workplace, string workplaceId, string dateTimeFrom, string dateTimeTo, TypeBookingObject typeBookingObject, List<int> id)
        {
            // Joins the localized building prefix with building, address, floor and workplace,
            // separated by commas; building B, address A, floor 3 and workplace 12 give the prefix
            // followed by B, A, 3, 12. The same text becomes the body suffix and is also passed as
            // its own argument.
            string _bookingName = LocalizationTools.APPOINTMENT_BODY_TEXT_BUILDING + building + ", " +
                    address + ", " + floor + ", " + workplace;

            OutlookAppointmentDaemon outlookAppointmentDaemon = new OutlookAppointmentDaemon();
            string outlookBody = LocalizationTools.APPOINTMENT_BODY_TEXT_INFORMS_YOU_HAVE_RESERVATION + _bookingName;
            // The from and to strings go through DateTime.Parse under the current culture, so they
            // must be in a form that culture reads; a FormatException escapes to the caller's
            // catch. SearchWorkplaceReservationsByLabelID passes the reservation id as
            // workplaceId, so that id is what reaches AddAppointmentToOutlook in that position.
            outlookAppointmentDaemon.AddAppointmentToOutlook(
                LocalizationTools.APPOINTMENT_SUBJECT_WORKPLACE_RESERVATION,
                outlookBody,
                false,
                _bookingName,
                DateTime.Parse(dateTimeFrom),
                DateTime.Parse(dateTimeTo),
                workplaceId.ToString(),
                null,
                typeBookingObject,
                workplace
                );
        }

        // Ищем по брони
        // Отправляем запрос на сервер по id брони
        // Ответ:
        //      1) код провала
        //      2) адрес брони
        private FoundAdressWorkplacesReservationRoot SearchAddressWokplaveReservationByID(int id, ref PostFAILURERoot failResponse)
        {
            // Создаем объект для ответа
            FoundAdressWorkplacesReservationRoot founded = new FoundAdressWorkplacesReservationRoot();

            // Отправляем запрос на сервер
            string postJson = string.Empty;

            // Only the address object and the failure object outlive the call: the success
            // response, the request JSON and the error flag are locals dropped on return, so
            // callers detect failure through RESULT_FAILURE on failResponse.
            RestPost restPost = new RestPost();
            PostGetSuccessResponse successResponse = new PostGetSuccessResponse();
            bool errorInRest = false;

            restPost.GetOutlookPluginAddressByWorkplaceReservationId(ref successResponse, ref failResponse, ref postJson, ref founded, id, ref errorInRest);

            return founded;
        }

        // Открыватель формы DPA
        public void GetShowAssignDPA()
        {
            // Fetches the latest DPA document from the configured server and shows it as plain
            // text in FormDpa; unlike ShowDpa, it has no login check and shows only a generic
            // error when it fails.
            DPARoot dpaRoot = new DPARoot();
            string postJson = string.Empty;

            RestPost restPost = new RestPost();
            PostGetSuccessResponse successResponse = new PostGetSuccessResponse();
            PostFAILURERoot failResponse = new PostFAILURERoot();

            restPost.GetLastDpa(Properties.Settings.Default.defaultUrlServer, ref successResponse, ref failResponse, ref postJson, ref dpaRoot);

            // successResponse is checked only for null, so the outcome rests on whether dpaRoot
            // came back with an htmlBody.
            if (successResponse != null && dpaRoot != null && dpaRoot.htmlBody != null)
            {
                // Полученный ХТМЛ контент
                string htmlString = dpaRoot.htmlBody;
                // Конвертер ХТМЛ в РТФ
                RichTextBox rtb = new RichTextBox();

                // Копирует форматированный текст в RichTextBox
                WebBrowser browser = new WebBrowser();
                // HTML becomes plain text by rendering it in an off-screen WebBrowser, selecting
                // and copying everything to the system clipboard, then pasting into a RichTextBox,
                // which replaces whatever the clipboard held. If Document is still null here,
                // nothing is pasted and the form receives empty text.
                browser.Navigate("about:blank");
                if (browser.Document != null)
                {
                    browser.Document.Write(htmlString);
                    browser.Document.ExecCommand("SelectAll", false, null);
                    browser.Document.ExecCommand("Copy", false, null);
                    rtb.SelectAll();
                    rtb.Paste();
                }
                browser.Dispose();

                // Открываем форму DPA
                using (FormDpa formDpa = new FormDpa())
                {
                    // Установка опций формы 
                    formDpa.SetDpaText(rtb.Text);
                    // rtb is disposed only after its Text has been handed to the form, so the
                    // converted text is read before the control goes away.
                    rtb.Dispose();
                    // The label id sent along is whatever was last saved in settings, for example
                    // by GetTokenInfoFromMailBody.
                    formDpa.SetDpaId(dpaRoot.id);
                    formDpa.SetLabelId(Properties.Settings.Default.defaultLabelId);
                    formDpa.ShowDialog();
                }
            }
            else
            {
                MessageBox.Show(LocalizationTools.MESSAGE_BOX_BODY_TEXT_ERROR_GET_DPA, LocalizationTools.MESSAGE_BOX_SUBJECT_ERROR);
            }
        }

        // Обработка брони по метке, event Click
        public void SearchWorkplaceReservationsByLabelID(Office.IRibbonControl control)
        {
            // Downloads the user's reservations and adds a calendar appointment for each one not
            // yet present, looking up its address first.
            if (!LogIn.Value)
            {
                StartAuthorizationForm();
            }
            else
            {
                WorkplacesReservationRoot workplaceReservationRoot = new WorkplacesReservationRoot();
                string postJson = string.Empty;

                RestPost restPost = new RestPost();
                PostGetSuccessResponse successResponse = new PostGetSuccessResponse();
                PostFAILURERoot failureResponse = new PostFAILURERoot();
                // Passed by ref so RestPost can report a request error; a true value sends control
                // to the failure branch even if reservations came back.
                bool errorInRest = false;

                restPost.GetWorkplaceReservations(ref successResponse, ref failureResponse, ref postJson, ref workplaceReservationRoot, ref errorInRest);

                // A separate failure object from failureResponse, created once outside the loop
                // and passed by ref to every address lookup, so a failure recorded by one lookup
                // is seen by the check right after it.
                PostFAILURERoot failResponse = new PostFAILURERoot();

                // Выводим список бронирований
                // Проверяем ответ сервера и отображаем на календаре результат
                try
                {
                    // The loop runs only for a non-empty list with no request error. Otherwise a
                    // server failure text is shown with its code and request JSON, and only when
                    // there is no such text does the user get the no-reservations notice.
                    if (workplaceReservationRoot?.reservations != null && workplaceReservationRoot.reservations.Count > 0 && errorInRest == false)
                    {
                        OutlookAppointmentDaemon oad = new OutlookAppointmentDaemon();
                        foreach (WorkplacesReservationData wrd in workplaceReservationRoot.reservations)
                        {
                            // Reservations already on the calendar, matched by id and both times,
                            // are skipped, so running the command again does not add duplicate
                            // appointments.
                            if (!oad.IsAppointmentFoundedById(wrd.id.ToString(), wrd.dateTimeFrom, wrd.dateTimeTo, TypeBookingObject.Workplace))
                            {
                                FoundAdressWorkplacesReservationRoot foundAdressWorkplacesReservation = SearchAddressWokplaveReservationByID(wrd.id, ref failResponse);
                                // A failure text aborts the whole loop by jumping to the catch
                                // below; appointments already added for earlier reservations stay
                                // in the calendar.
                                if (failResponse.RESULT_FAILURE != null)
                                    throw new Exception();

                                // A lookup that returns no address object skips this reservation
                                // silently, and the loop continues with the next one.
                                if (foundAdressWorkplacesReservation.addressReservationWorkplaces != null)
                                    AddOutlookAppointment(
                                        foundAdressWorkplacesReservation.addressReservationWorkplaces.building,
                                        foundAdressWorkplacesReservation.addressReservationWorkplaces.address,
                                        foundAdressWorkplacesReservation.addressReservationWorkplaces.floor,
                                        foundAdressWorkplacesReservation.addressReservationWorkplaces.workplace,
                                        wrd.id.ToString(),
                                        wrd.dateTimeFrom.ToString(),
                                        wrd.dateTimeTo.ToString(),
                                        TypeBookingObject.Workplace,
                                        new List<int>(wrd.id)
                                        );
                            }
                        }
                    }
                    else
                    {
                        if (failureResponse.RESULT_FAILURE != null)
                            DetailedMessageBox.ShowMessage(failureResponse.RESULT_FAILURE, LocalizationTools.MESSAGE_BOX_SUBJECT_ERROR, LocalizationTools.RIBBON_CONTEXT_MENU_SEARCH_WORKPLACE_RESERVATION_BY_LABEL_ID, failureResponse.ERROR_CODE, postJson);
                        else
                            MessageBox.Show(LocalizationTools.MESSAGE_BOX_BODY_TEXT_SERVER_ANSWER_NO_RESERVATION_FOUND, LocalizationTools.MESSAGE_BOX_SUBJECT_NOTIFICATION);
                    }
                }
                catch (Exception sException)
                {
                    // Catches the abort thrown above as well as exceptions from lookups, date
                    // parsing and appointment creation inside the loop; an exception created
                    // without a message shows the default system text. The list request itself
                    // runs outside this try.
                    DetailedMessageBox.ShowMessage(sException.Message, LocalizationTools.MESSAGE_BOX_SUBJECT_ERROR, LocalizationTools.RIBBON_CONTEXT_MENU_SEARCH_WORKPLACE_RESERVATION_BY_LABEL_ID, 0, "");
                }
            }
        }

        // Вход в систему, event Click
        public void LoginUser(Office.IRibbonControl control)
        {
            // Does nothing once the user is logged in, so Logout and ShowDpa can call it first and
            // it raises the login form only for a logged-out user. An already open FormLogin is
            // brought to the front rather than a second one being created.
            if (LogIn.Value)
                return;
            // Если форма входа отображается, показываем фокус 
            System.Windows.Forms.Form formLogin = System.Windows.Forms.Application.OpenForms.Cast<System.Windows.Forms.Form>().FirstOrDefault(c => c is FormLogin);
            if (formLogin != null)
            {
                formLogin.Activate();
            }
            else
            {
                // Show is non-modal, so this returns at once while the form stays open; the form
                // receives the stored ribbon handle.
                FormLogin formLogin2 = new FormLogin(this._ribbon);
                formLogin2.Show();
            }
        }

        // Выход из системы, event Click
        public void Logout(Office.IRibbonControl control)
        {
            // A logged-out user pressing this control gets the login form from LoginUser, and the
            // check below then returns; a logged-in user goes straight on to the confirmation.
            LoginUser(null);
            // Если вход в систему не произведен, то выходить не нужно
            if (!LogIn.Value)
                return;
            // Спрашиваем, действительно ли сессия окончена
            DialogResult result = MessageBox.Show(LocalizationTools.MESSAGE_BOX_BODY_TEXT_LOGOUT, LocalizationTools.MESSAGE_BOX_SUBJECT_CONFIRM, MessageBoxButtons.YesNo, MessageBoxIcon.Question);

            // Если ответ нет то игнорируем все действия
            if (result != DialogResult.Yes)
                return;

            // Завершаем последний сеанс
            LogIn.Value = false;
            // Обнуляем прошлые данные
            Properties.Settings.Default.isLoginByDefaultTokenUUID = false;
            // Clearing isLoginByDefaultTokenUUID and saving it keeps the logout in settings as
            // well as in the in-memory LogIn flag.
            Properties.Settings.Default.Save();
            // Refreshing the ribbon switches the LogoutFrom label to the login text and hides the
            // controls bound to the login visibility callbacks.
            InvalidateThisRibbon();
        }

        // Синхронизация обновления 
        private void InstallUpdateSyncWithInfo()
        {
            // Если приложение доступно в сети
            System.Deployment.Application.UpdateCheckInfo info = null;

            // Only a ClickOnce network deployment can check for updates; any other installation
            // returns without a message.
            if (System.Deployment.Application.ApplicationDeployment.IsNetworkDeployed)
            {
                System.Deployment.Application.ApplicationDeployment currentDeployment = System.Deployment.Application.ApplicationDeployment.CurrentDeployment;

                try
                {
                    // Each of the three catch blocks reports its error and returns, so info is
                    // never read while it is still null.
                    info = currentDeployment.CheckForDetailedUpdate();

                }
                catch (System.Deployment.Application.DeploymentDownloadException dde)
                {
                    System.Windows.Forms.MessageBox.Show("The new version of the application cannot be downloaded at this time. \n\nPlease check your network connection, or try again later. Error: " + dde.Message);
                    return;
                }
                catch (System.Deployment.Application.InvalidDeploymentException ide)
                {
                    System.Windows.Forms.MessageBox.Show("Cannot check for a new version of the application. The ClickOnce deployment is corrupt. Please redeploy the application and try again. Error: " + ide.Message);
                    return;
                }
                catch (InvalidOperationException ioe)
                {
                    System.Windows.Forms.MessageBox.Show("This application cannot be updated. It is likely not a ClickOnce application. Error: " + ioe.Message);
                    return;
                }

                // An optional update asks for OK first; a required one only informs the user,
                // quoting MinimumRequiredVersion from the deployment, and then proceeds.
                if (info.UpdateAvailable)
                {
                    Boolean doUpdate = true;

                    if (!info.IsUpdateRequired)
                    {
                        DialogResult dr = System.Windows.Forms.MessageBox.Show("An update is available. Would you like to update the application now?", "Update Available", MessageBoxButtons.OKCancel);
                        if (!(System.Windows.Forms.DialogResult.OK == dr))
                        {
                            doUpdate = false;
                        }
                    }
                    else
                    {
                        // Display a message that the app MUST reboot. Display the minimum required version.
                        System.Windows.Forms.MessageBox.Show("This application has detected a mandatory update from your current version to version " + info.MinimumRequiredVersion.ToString() + ". The application will now install the update and restart.", "Update Available", MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Information);
                    }

                    if (doUpdate)
                    {
                        try
                        {
                            // Update downloads and installs synchronously; the restart runs only
                            // if it did not throw, and a download failure is reported instead.
                            currentDeployment.Update();
                            System.Windows.Forms.MessageBox.Show("The application has been upgraded, and will now restart.");
                            System.Windows.Forms.Application.Restart();
                        }
                        catch (System.Deployment.Application.DeploymentDownloadException dde)
                        {
                            System.Windows.Forms.MessageBox.Show("Cannot install the latest version of the application. \n\nPlease check your network connection, or try again later. Error: " + dde);
                            return;
                        }
                    }
                }
            }
        }

        // Показать обновление
        public void ShowUpdate(Office.IRibbonControl control)
        {
            // The whole check and install run on the calling thread, so Outlook's interface waits
            // for the network check and any download.
            InstallUpdateSyncWithInfo();
        }

        // Показать версию
        public void ShowVersion(Office.IRibbonControl control)
        {
            // The About box is modal and disposed when it closes.
            using (AboutBox formAboutBox = new AboutBox())
            {
                formAboutBox.ShowDialog();
            }
        }

        // Показать форму получения дпа
        public void ShowDpa(Office.IRibbonControl control)
        {
            // Uses the same HTML-to-text route as GetShowAssignDPA, but behind the login gate of
            // LoginUser, with the browser command names taken from LocalizationTools constants,
            // and with server failure details shown on error.
            LoginUser(null);
            if (!LogIn.Value)
                return;
            // Отправляем запрос на сервер
            string postJson = string.Empty;

            RestPost restPost = new RestPost();
            PostGetSuccessResponse successResponse = new PostGetSuccessResponse();
            DPARoot dpaRoot = new DPARoot();
            PostFAILURERoot failureResponse = new PostFAILURERoot();

            restPost.GetLastDpa(Properties.Settings.Default.defaultUrlServer, ref successResponse, ref failureResponse, ref postJson, ref dpaRoot);

            // A null dpaRoot is tolerated through the null-conditional access and falls into the
            // failure branch with the rest.
            if (successResponse != null && dpaRoot?.htmlBody != null)
            {
                // Полученный ХТМЛ контент
                string htmlString = dpaRoot.htmlBody;

                // Конвертер ХТМЛ в РТФ
                RichTextBox rtb = new RichTextBox();

                // Копирует форматированный текст в RichTextBox
                WebBrowser browser = new WebBrowser();
                browser.Navigate(LocalizationTools.CONST_STRING_DPA_ABOUT_BLANK);
                
                if (browser.Document != null)
                {
                    browser.Document.Write(htmlString);
                    browser.Document.ExecCommand(LocalizationTools.CONST_STRING_DPA_SELECT_ALL, false, null);
                    browser.Document.ExecCommand(LocalizationTools.CONST_STRING_DPA_COPY, false, null);
                    rtb.SelectAll();
                    rtb.Paste();
                }
                browser.Dispose();

                // Открываем форму DPA
                using (FormDpa formDpa = new FormDpa())
                {
                    // Установка опций формы 
                    formDpa.SetDpaText(rtb.Text);
                    rtb.Dispose();
                    formDpa.SetDpaId(dpaRoot.id);
                    formDpa.SetLabelId(Properties.Settings.Default.defaultLabelId);
                    formDpa.ShowDialog();
               }
            }
            else
            {
                // failureResponse starts as a new object, so this message appears whenever
                // RestPost leaves it non-null, even if RESULT_FAILURE itself is null.
                if (failureResponse != null)
                    DetailedMessageBox.ShowMessage(failureResponse.RESULT_FAILURE, LocalizationTools.MESSAGE_BOX_SUBJECT_ERROR, LocalizationTools.FORM_BOOKING_GET_SHOW_ASSIGN_DPA, failureResponse.ERROR_CODE, postJson);
            }
        }

        // Показать помощь
        public void ShowHelp(Office.IRibbonControl control)
        {
            // Help goes through OpenLink, so the same fallback applies when the shell cannot open
            // the link.
            OpenLink(LocalizationTools.CONST_LINK_TO_GET_HELP);
        }

        // Открыть ссылку (страницу или письмо mailto:)
        public static void OpenLink(string link)
        {
            // In the fallback, backslashes are doubled before quotes are escaped, so the backslash
            // added in front of a quote is not doubled again; the link a"b\c becomes the single
            // argument "a\"b\\c".
            try
            {
                // Starting a link relies on the operating system's handler for its scheme; a
                // Win32Exception triggers the fallback below, while any other exception, and any
                // failure of the fallback itself, reaches the caller.
                System.Diagnostics.Process.Start(link);
            }
            catch (System.ComponentModel.Win32Exception)
            {
                // Mono не открывает ссылку через оболочку, открываем её программой рабочего стола,
                // передавая ссылку одним аргументом в кавычках
                System.Diagnostics.Process.Start("xdg-open", "\"" + link.Replace("\\", "\\\\").Replace("\"", "\\\"") + "\"");
            }
        }

        // Работа с письмом
        public void WorkWithReadMail(Office.IRibbonControl control)
        {
            // Спрашиваем, действительно ли сессия окончена
            DialogResult result = MessageBox.Show("Завершить сеанс Smart Office plugin?", LocalizationTools.MESSAGE_BOX_SUBJECT_CONFIRM, MessageBoxButtons.YesNo, MessageBoxIcon.Question);

            // Если ответ нет то игнорируем все действия
            if (result == DialogResult.No)
                return;

            // Завершаем последний сеанс
            LogIn.Value = false;

            // Once the user agrees, login is cleared before anything else, so it becomes true
            // again only if the open mail's subject equals SubjectMailToSearch and its body yields
            // a non-empty token; any other mail leaves the user logged out.
            Outlook.Application outlookApp = Globals.ThisAddIn.Application;
            Outlook.Inspector inspector = outlookApp.ActiveInspector();
            // The inspector's item is used only when it is a mail; any other item skips the token
            // step but still ends the session and refreshes the ribbon.
            Outlook.MailItem mailItem = inspector.CurrentItem as Outlook.MailItem;
            if (mailItem != null)
            {
                // Проверяем тему письма, если тема - уже обработанная (ярлык), то парсим тело письма
                if (mailItem.Subject == Properties.Settings.Default.SubjectMailToSearch)
                {
                    GetTokenInfoFromMailBody(mailItem.Body);
                    // GetTokenInfoFromMailBody stores an empty token when the JSON has no uuid, so
                    // this check separates a usable token mail from one with the right subject but
                    // no token.
                    if (Properties.Settings.Default.defaultTokenUUID != "")
                    {
                        LogIn.Value = true;
                        System.Windows.Forms.MessageBox.Show("Авторизация в системе Smart Office");
                    }
                }
            }
            // Refreshes labels and visibility for both outcomes, login restored or not.
            _ribbon.Invalidate();
        }
        
        /// <summary>
        /// Chooses a modal form by login state: the login form when logged out, otherwise the
        /// booking form, each disposed when it closes. Unlike StartAuthorizationForm, it does not
        /// look for a login form that is already open.
        /// </summary>
        private void CheckLogIn()
        {
            if (!LogIn.Value)
            {
                using (FormLogin formLogin = new FormLogin(this._ribbon))
                {
                    formLogin.ShowDialog();
                }
                return;
            }
            else
            {
                using (FormBooking formBooking = new FormBooking())
                {
                    formBooking.ShowDialog();
                }
                return;
            }
        }

        private void StartAuthorizationForm()
        {
            // Shared by the click handlers for the logged-out case; searching
            // Application.OpenForms means a second press focuses the existing login form instead
            // of opening another.
            System.Windows.Forms.Form formLogin = System.Windows.Forms.Application.OpenForms.Cast<System.Windows.Forms.Form>().FirstOrDefault(c => c is FormLogin);
            if (formLogin != null)
            {
                formLogin.Activate();
            }
            else
            {
                FormLogin formLogin2 = new FormLogin(this._ribbon);
                // The new form stays open after this returns and receives the stored ribbon
                // handle, which is null if Ribbon_Load has not run.
                formLogin2.Show();
            }
        }

        // Пользовательское исключение от сервера
        public class FailResponeFromServerException : Exception
        {
            /// <summary>
            /// The class has only the implicit parameterless constructor, and Message always
            /// returns the localized request-failed text.
            /// </summary>
            public override string Message => LocalizationTools.MESSAGE_TEXT_ERROR_REQUEST_FAILED;
        }

        /// <summary>
        /// Converts the string id from BillingInformation to an int: "42" becomes 42, while text
        /// that is not an integer, such as "abc", leaves -5000, and that value is sent as it is.
        /// </summary>
        public bool DeleteWorkplaceReservation(string workplaceReservationId)
        {
            int workplaceReservationIdInt = -5000;
            if (int.TryParse(workplaceReservationId, out int outputParam))
            {
                workplaceReservationIdInt = outputParam;
            }

            // Подготовка к POST запросу на измение бронирования
            string postJson = string.Empty;

            RestPost restPost = new RestPost();
            PostGetSuccessResponse successResponse = new PostGetSuccessResponse();
            PostFAILURERoot failureResponse = new PostFAILURERoot();

            // Only RESULT_SUCCESS decides the result, true when it is non-null; the failure object
            // and request JSON are dropped, so callers cannot show server error details.
            restPost.CancelWorkplaceReservation(ref successResponse, ref failureResponse, ref postJson, ref workplaceReservationIdInt);

            return successResponse?.RESULT_SUCCESS != null;
        }

        public void ReadWorplaceReservationFromAppointment(Office.IRibbonControl control)
        {
            // Выводим сведения о брони из открытой встречи
            Outlook.Application outlookApp = Globals.ThisAddIn.Application;
            // Shows the open appointment's raw BillingInformation, start and end in three separate
            // message boxes, one after another. There is no login check, and an item that is not
            // an appointment shows nothing.
            Outlook.Inspector inspector = outlookApp.ActiveInspector();
            Outlook.AppointmentItem AppointmentItem = inspector.CurrentItem as Outlook.AppointmentItem;
            if (AppointmentItem != null)
            {
                string bookingID = "ID брони: " + AppointmentItem.BillingInformation;
                MessageBox.Show(bookingID);

                string timeStart = "Время начала: " + AppointmentItem.Start.ToString();
                MessageBox.Show(timeStart);

                string timeEnd = "Время окончания: " + AppointmentItem.End.ToString();
                MessageBox.Show(timeEnd);
            }
        }
        
        // Работа с выделением для чтения брони
        public void ReadWorkplaceReservationFromSelectedAppointment(Office.IRibbonControl control)
        {
            // Like WorkWithSelectedWorkpalceReservation, it opens a prefilled booking form for one
            // selected appointment, but it refuses only when the JSON link has a non-empty id; an
            // appointment whose BillingInformation parses with an empty id still gets the form.
            if (LogIn.Value)
            {

                DateTime dateNull = new DateTime(4501, 1, 1, 0, 0, 0);

                Outlook.Explorer explorer = Globals.ThisAddIn.Application.ActiveExplorer();
                if (explorer?.Selection != null && explorer.Selection.Count == 1)
                {
                    object selectedItem = explorer.Selection[1];
                    if (selectedItem is Outlook.AppointmentItem)
                    {
                        Outlook.AppointmentItem selectedItemOutlook = selectedItem as Outlook.AppointmentItem;
                        JavaScriptSerializer JSerializer = new JavaScriptSerializer();
                        // Starts as an empty AppointmentInfo, so a null BillingInformation skips
                        // parsing and the id check below finds no id.
                        AppointmentInfo appointmentInfo = new AppointmentInfo();
                        if (selectedItemOutlook != null)
                            if (selectedItemOutlook.BillingInformation != null)
                                appointmentInfo = JSerializer.Deserialize<AppointmentInfo>(selectedItemOutlook.BillingInformation);

                        if (selectedItemOutlook.BillingInformation != null && appointmentInfo?.id?.Length > 0)
                        {
                            // Выводим сообщение о невозможности создания бронирования из системной брони
                            MessageBox.Show(LocalizationTools.MESSAGE_BOX_BODY_TEXT_APPOINTMENT_CONNECTED_TO_RESERVATION, LocalizationTools.MESSAGE_BOX_SUBJECT_NOTIFICATION);
                        }
                        else
                        {
                            // Обработать выбор brony  
                            // Открыть форму добавления бронирования 
                            using (FormBooking formBooking = new FormBooking())
                            {
                                // Установка опций формы brony
                                DateTime DTStart = selectedItemOutlook.Start;
                                DateTime DTEnd = selectedItemOutlook.End;

                                // Same both-ends rule as the other handlers, but the skip flag is
                                // not set here, so SkipLoadBeginAndEndWorkTimeFromBuilding stays
                                // as the form itself sets it.
                                if (DTStart != dateNull)
                                    if (DTEnd != dateNull)
                                    {
                                        formBooking.SetDateTimeFrom(DTStart);
                                        formBooking.SetDateTimeTo(DTEnd);
                                    }
                                formBooking.ShowDialog();
                            }
                        }
                    }
                }

            }
            else
                StartAuthorizationForm();
            return;
        }

        // Удаление выбранной броницй, event Click
        public void RemoveWorplaceReservation(Office.IRibbonControl control)
        {
            // Counterpart of RemoveWorkplaceReservationByAppointmentItem for the item open in the
            // active inspector rather than a selection; here the confirmation comes before the
            // item is even read.
            if (LogIn.Value)
            {
                // Спрашиваем о выполнении действия 
                DialogResult result = MessageBox.Show(LocalizationTools.MESSAGE_BOX_BODY_TEXT_QUESTION_REMOVE_RESERVATION, LocalizationTools.MESSAGE_BOX_SUBJECT_CONFIRM, MessageBoxButtons.YesNo, MessageBoxIcon.Question);
                if (result == DialogResult.Yes)
                {
                    Outlook.Application outlookApp = Globals.ThisAddIn.Application;
                    Outlook.Inspector inspector = outlookApp.ActiveInspector();
                    Outlook.AppointmentItem AppointmentItem = inspector.CurrentItem as Outlook.AppointmentItem;
                    JavaScriptSerializer JSerializer = new JavaScriptSerializer();
                    // The ?? keeps a null BillingInformation, or a missing item, from reaching
                    // Deserialize as null; the ?. checks on the next line cover a null result or a
                    // missing id.
                    AppointmentInfo appointmentInfo = JSerializer.Deserialize<AppointmentInfo>(AppointmentItem?.BillingInformation ?? "");
                    if (AppointmentItem != null && appointmentInfo?.id?.Length > 0)
                    {
                        if(DeleteWorkplaceReservation(appointmentInfo.id)) // Если запрос на удаление выполнен
                        {
                            MessageBox.Show(LocalizationTools.MESSAGE_BOX_BODY_TEXT_RESERVATION_CANCELED, LocalizationTools.MESSAGE_BOX_SUBJECT_CONFIRM);
                            // Same unlink-then-save sequence as the selection-based removal,
                            // followed by its own optional delete prompt.
                            AppointmentItem.BillingInformation = "";
                            AppointmentItem.Subject = LocalizationTools.MESSAGE_BOX_BODY_TEXT_RESERVATION_CANCELED;
                            AppointmentItem.Save();

                            // Удаляем встречу?
                            DialogResult result2 = MessageBox.Show("Удалить встречу в Outlook?", LocalizationTools.MESSAGE_BOX_SUBJECT_CONFIRM, MessageBoxButtons.YesNo, MessageBoxIcon.Question);
                            if (result2 == DialogResult.Yes)
                                AppointmentItem.Delete();
                        }
                        else
                            MessageBox.Show("Ошибка снятия брони");
                    }
                    else
                    {
                        MessageBox.Show(LocalizationTools.MESSAGE_BOX_BODY_TEXT_NO_SUCH_RESERVATION, LocalizationTools.MESSAGE_BOX_SUBJECT_CONFIRM);
                    }
                }
            }
            else
                StartAuthorizationForm();
        }
        /// <summary>
        /// Formats both times with milliseconds and a zone offset, then removes the character at
        /// index 27, which is the colon inside the offset, so +03:00 ends up as +0300. The index
        /// holds because everything before the offset has a fixed width: the date fills 0 to 9, the
        /// time 11 to 22, the offset sign sits at 24 and its hours at 25 and 26.
        /// </summary>
        private PostGetSuccessResponse ChangeWorkplaceReservationsDateTime(int workplaceReservationId, int workplaceId, DateTime dateTimePickerChangeFrom, DateTime dateTimePickerChangeTo)
        {
            // Подгототовка к POST запросу на измение бронирования
            string dateFrom = dateTimePickerChangeFrom.ToString("yyyy-MM-dd HH:mm:ss.fff zzz").Remove(27, 1);
            string dateTo = dateTimePickerChangeTo.ToString("yyyy-MM-dd HH:mm:ss.fff zzz").Remove(27, 1);
            string response = string.Empty;

            RestPost restPost = new RestPost();
            PostGetSuccessResponse successResponse = new PostGetSuccessResponse();
            PostFAILURERoot failureResponse = new PostFAILURERoot();

            // Only successResponse is returned; the failure object and the response text stay
            // local, so the caller sees a failure as a null RESULT_SUCCESS.
            restPost.ChangeWorkplaceReservation(ref successResponse, ref failureResponse, ref response, ref workplaceReservationId, ref workplaceId, ref dateFrom, ref dateTo);

            return successResponse;
        }

        // Открывает форму бронирования
        public void CreateWorkplaceReservationWithAppointmentItem(Office.IRibbonControl control)
        {
            // Prefills the booking form from the appointment open in the inspector, without the
            // fixed-date check used for selections, and sets the skip flag only when such an
            // appointment exists; any other item gets an unfilled form.
            if (LogIn.Value)
            {
                // Открываем форму бронирования
                using (FormBooking formBooking = new FormBooking())
                {
                    Outlook.Application outlookApp = Globals.ThisAddIn.Application;
                    Outlook.Inspector inspector = outlookApp.ActiveInspector();
                    Outlook.AppointmentItem AppointmentItem = inspector.CurrentItem as Outlook.AppointmentItem;

                    // Установка опций формы 
                    if (AppointmentItem != null)
                    {
                        formBooking.SkipLoadBeginAndEndWorkTimeFromBuilding = true;
                        formBooking.SetDateTimeFrom(AppointmentItem.Start);
                        formBooking.SetDateTimeTo(AppointmentItem.End);
                    }
                    formBooking.ShowDialog();
                }
            }
            else
                StartAuthorizationForm();
        }
        // Вызов формы бронирования
        public void CreateWorkplaceReservation(Office.IRibbonControl control)
        {
            // Opens the booking form for a logged-in user with no prefilled times.
            if (LogIn.Value)
            {
                // Открываем форму бронирования
                using (FormBooking formBooking = new FormBooking())
                {
                    formBooking.ShowDialog();
                }
            }
            else
                StartAuthorizationForm();
        }

        // Перенести бронь по минутам
        public void ChangeWorplaceReservationTime(Office.IRibbonControl control)
        {
            // Sends the open appointment's current Start and End to the server as the
            // reservation's new times, so the times must already be edited in the appointment
            // before this runs.
            if (LogIn.Value)
            {
                DialogResult result = MessageBox.Show("Запросить изменение времяни брони ?", "Подтвердите действие", MessageBoxButtons.YesNo, MessageBoxIcon.Question);
                if (result == DialogResult.No)
                    return;

                Outlook.Application outlookApp = Globals.ThisAddIn.Application;
                Outlook.Inspector inspector = outlookApp.ActiveInspector();
                Outlook.AppointmentItem AppointmentItem = inspector.CurrentItem as Outlook.AppointmentItem;
                if (AppointmentItem != null && AppointmentItem.BillingInformation != null)
                {
                    JavaScriptSerializer JSerializer = new JavaScriptSerializer();
                    AppointmentInfo appointmentInfo = JSerializer.Deserialize<AppointmentInfo>(AppointmentItem.BillingInformation);
                    if (appointmentInfo?.id?.Length > 0)
                    {
                        int workplaceReservationIdInt = -5000;
                        if (int.TryParse(appointmentInfo.id, out int outputParam))
                        {
                            workplaceReservationIdInt = outputParam;
                        }

                        // The reservation id falls back to -5000 when the stored id is not an
                        // integer, and -5000 is always passed as the workplace id, so only the
                        // reservation id and the two times vary.
                        PostGetSuccessResponse response = ChangeWorkplaceReservationsDateTime(workplaceReservationIdInt, -5000, AppointmentItem.Start, AppointmentItem.End);
                        if (response.RESULT_SUCCESS == null)
                        {
                            MessageBox.Show("Не удалось изменить бронь");
                        }
                        else
                        {
                            // Saving only after the server accepts keeps Outlook in step with the
                            // server; when the server refuses, nothing is saved and the edits
                            // remain unsaved in the open window.
                            AppointmentItem.Save();
                            MessageBox.Show(response.RESULT_SUCCESS);
                        }
                    }
                }
            }
            else
                StartAuthorizationForm();
        }

        #region Вспомогательные функции
        /// <summary>
        ///  Читаем потоком из ресурсов текст ресурса по имени
        /// </summary>
        private static string GetResourceText(string resourceName)
        {
            // Со всех ресурсов собираем в массив имена
            var asm = System.Reflection.Assembly.GetExecutingAssembly();
            // Names are compared ignoring case, so outlookaddin2.ribboncontextmenu.xml finds the
            // same resource; the first match is read in full as text, and null is returned when no
            // name matches.
            var resourceNames = asm.GetManifestResourceNames();
            for (int i = 0; i < resourceNames.Length; i++)
            {
                // Находим имя ресурса
                if (string.Compare(resourceName, resourceNames[i], StringComparison.OrdinalIgnoreCase) == 0)
                {
                    // Получаем содержимое ресурса и конвертируем его
                    using (System.IO.StreamReader resourceReader = new System.IO.StreamReader(asm.GetManifestResourceStream(resourceNames[i])))
                    {
                        if (resourceReader != null)
                        {
                            // Если есть 
                            return resourceReader.ReadToEnd();
                        }
                    }
                }
            }
            return null;
        }
        #endregion


    }
}
