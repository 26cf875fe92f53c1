/*
 * Supplies the add-in's user-facing text and fixed string constants through public static fields,
 * so any code can read them without holding an instance. Fields marked readonly get their values
 * when the type initializes, while the translatable text fields stay null until MakeDictionary
 * runs. MakeDictionary first builds a list of named entries, each with a Russian and an English
 * version. It then fills the translatable fields by calling FindStringInDictionary with a key and
 * the Language.Ru flag, which picks one of the two columns. Callers must invoke MakeDictionary
 * before reading those fields, and a key missing from the list yields the text "not found" instead
 * of an error.
 */
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Windows.Forms;

namespace OutlookAddIn2
{
    /// <summary>
    /// The instance method MakeDictionary writes to static fields, so its results are shared by all
    /// code in the application domain. Calling it again from another instance simply overwrites the
    /// same fields with the same lookups.
    /// </summary>
    public class LocalizationTools
    {
        /// <summary>
        /// Translatable field with no initializer, so it reads as null until MakeDictionary assigns
        /// the looked-up text. The same holds for the other non-readonly string fields in this
        /// class.
        /// </summary>
        public static string STRING_NO_AVAILABLE;
        /// <summary>
        /// The looked-up value ends with the number sign, so a floor number appended directly
        /// follows it; in English, "Floor №" + "3" gives "Floor №3".
        /// </summary>
        public static string STRING_FLOOR;
        /// <summary>
        /// The looked-up value ends with a space, which becomes part of any text built by appending
        /// the address to it.
        /// </summary>
        public static string STRING_ADDRESS_BUILDING;
        /// <summary>
        /// The key matches the field name exactly. The lookup compares names case-sensitively, so
        /// renaming only the key string or only the entry's NAME breaks the match and leaves "not
        /// found".
        /// </summary>
        public static string MESSAGE_QUALITY_ZERO;
        public static string MESSAGE_TEXT_ERROR_REQUEST_FAILED;
        /// <summary>
        /// Looked up under the key "textMessageBoxShowSubjectNotification", not under its own name.
        /// Several fields follow this pattern, so searching the entry list for the field name will
        /// not find its entry.
        /// </summary>
        public static string MESSAGE_BOX_SUBJECT_NOTIFICATION;
        public static string MESSAGE_BOX_SUBJECT_ERROR;
        /// <summary>
        /// Looked up under "textMessageBoxShowConfirm", so edits to its text belong to that entry.
        /// </summary>
        public static string MESSAGE_BOX_SUBJECT_CONFIRM;
        public static string MESSAGE_BOX_SUBJECT_INFORMATION;
        public static string MESSAGE_BOX_BODY_TEXT_SMART_OFFICE_WELCOMES_YOU;
        /// <summary>
        /// Looked up under "textMessageBoxShowLogout". The text ends with a question mark, as do
        /// the other confirmation prompts here: remove, change time, create and assign.
        /// </summary>
        public static string MESSAGE_BOX_BODY_TEXT_LOGOUT;
        /// <summary>
        /// Looked up under "textMessageBoxShowCreateWorkplaceReservation"; its English value keeps
        /// a trailing space after the question mark.
        /// </summary>
        public static string MESSAGE_BOX_BODY_TEXT_QUESTION_CREATE_RESERVATION;
        public static string MESSAGE_BOX_BODY_TEXT_BOOKING;
        /// <summary>
        /// Looked up under "textMessageBoxShowNoReservationOnServer".
        /// </summary>
        public static string MESSAGE_BOX_BODY_TEXT_SERVER_ANSWER_NO_RESERVATION_FOUND;
        /// <summary>
        /// Looked up under "textMessageBoxShowAppoinmentConnectedToReservation". The key must be
        /// kept character for character, because the lookup needs an exact match.
        /// </summary>
        public static string MESSAGE_BOX_BODY_TEXT_APPOINTMENT_CONNECTED_TO_RESERVATION;
        /// <summary>
        /// Both language columns of its entry hold the same code-like text, so the chosen language
        /// does not change what this field reads.
        /// </summary>
        public static string MESSAGE_BOX_BODY_TEXT_ERROR_RESPONSE_SUCCESS_AND_FAIL_IS_NULL;
        public static string MESSAGE_BOX_BODY_TEXT_ERROR_GET_DPA;
        public static string MESSAGE_BOX_BODY_TEXT_ERROR_NO_BUILDING_FOUND;
        /// <summary>
        /// Looked up under "textMessageBoxShowQAssignDPA".
        /// </summary>
        public static string MESSAGE_BOX_BODY_TEXT_QUESTION_ASSIGN_DPA;
        /// <summary>
        /// Looked up under "textMessageBoxShowMessageDPAAssignIsOk".
        /// </summary>
        public static string MESSAGE_BOX_BODY_TEXT_SERVER_ANSWER_DPA_SIGNED_SUCCESSFULLY;
        public static string MESSAGE_BOX_BODY_TEXT_QUESTION_REMOVE_RESERVATION;
        public static string MESSAGE_BOX_BODY_TEXT_QUESTION_CHANGE_RESERVATION_TIME;
        public static string MESSAGE_BOX_BODY_TEXT_RESERVATION_CANCELED;
        public static string MESSAGE_BOX_BODY_TEXT_NO_SUCH_RESERVATION;
        public static string MESSAGE_BOX_BODY_TEXT_CANCELLATION_ERROR;
        public static string MESSAGE_BOX_BODY_TEXT_APPOINTMENT_NOT_CONNECTED_TO_BOOKING;
        public static string MESSAGE_BOX_BODY_TEXT_BOOKING_TIME_EXCEEDED;
        public static string MESSAGE_BOX_BODY_TEXT_BOOKING_TIME_IS_TOO_SHORT;
        public static string MESSAGE_BOX_BODY_TEXT_BY_THE_ADDRESS;
        /// <summary>
        /// The field name and the key are identical, and both must stay in sync character for
        /// character.
        /// </summary>
        public static string MESSAGE_BOX_BODY_TEXT_THE_END_TIME_OF_THE_BOOKING_IS_GREATER_THAN_THE_ALLOWED_END_TIME_OF_THE_BOOKING;
        /// <summary>
        /// Declared static readonly rather than const, so other code reads the value from this
        /// field at run time instead of having the number copied in at compile time. No translation
        /// applies.
        /// </summary>
        public static readonly int ErrorCodeDpaNotSigned = 5008;
        /// <summary>
        /// Fixed, untranslated text. Unlike the translatable fields, it does not depend on
        /// MakeDictionary having run.
        /// </summary>
        public static readonly string ErrorStringJsonDeserializeError = "Json deserialize error";
        /// <summary>
        /// The text literally names a comparison against "OK", the same value that CONST_STRING_OK
        /// holds.
        /// </summary>
        public static readonly string ERROR_STRING_RESULT_SUCCESS_NOT_EQUALS_OK = "RESULT_SUCCESS not equals OK";

        /// <summary>
        /// Fixed marker text that is never translated, so it is the same under either language
        /// setting.
        /// </summary>
        public static readonly string CONST_SUBJECT_MARK_TO_DELETE = "SUBJECT_MARK_TO_DELETE";
        /// <summary>
        /// Fixed uppercase codes. They are distinct from TYPE_WORKPLACE_DEFAULT and
        /// TYPE_WORKPLACE_COMPLEMENTARY, which hold the translated display names and change with
        /// the column chosen in MakeDictionary.
        /// </summary>
        public static readonly string CONST_WORKPLACE_DEFAULT = "DEFAULT";
        public static readonly string CONST_WORKPLACE_COMPLEMENTARY = "COMPLEMENTARY";
        /// <summary>
        /// The help address is kept outside the dictionary, so both language settings point to the
        /// same page.
        /// </summary>
        public static readonly string CONST_LINK_TO_GET_HELP = "https://manual.selrerex.example/outlook-plug-in/";
        public static readonly string CONST_STRING_OAE_TYPE_EX = "EX";
        /// <summary>
        /// Shaped like an HTTP Authorization header value using the Basic scheme: the scheme name,
        /// one space, then the credentials part.
        /// </summary>
        public static readonly string CONST_STRING_DEFAULT_AUTHORIZATION_HARD_CODE = "Basic <BASIC_AUTH_CREDENTIALS>";
        /// <summary>
        /// Custom TimeSpan format in which mm is minutes and ss is seconds. The colon is escaped
        /// with a backslash because TimeSpan custom formats reject an unescaped colon. A TimeSpan
        /// of 90 seconds formats as "01:30". Only the minutes component is shown, so 61 minutes 5
        /// seconds prints "01:05".
        /// </summary>
        public static readonly string FormatIntToTimeHHSS = "mm\\:ss";
        public static readonly string CommaSeparator = ", "; // разделитель. Запятая с пробелом
        /// <summary>
        /// Carriage return plus line feed, the Windows line break sequence.
        /// </summary>
        public static readonly string CONST_STRING_RTF_NEW_LINE = "\r\n";
        /// <summary>
        /// Fixed diagnostic text, not translated and available before MakeDictionary runs.
        /// </summary>
        public static readonly string CONST_STRING_DEBUG_ADD_LINE_IS_NULL = "addLine is null";
        /// <summary>
        /// about:blank is the standard address of an empty browser page.
        /// </summary>
        public static readonly string CONST_STRING_DPA_ABOUT_BLANK = "about:blank";
        /// <summary>
        /// Select-all and copy command names held as fixed, untranslated strings next to the other
        /// DPA constants.
        /// </summary>
        public static readonly string CONST_STRING_DPA_SELECT_ALL = "SelectAll";
        public static readonly string CONST_STRING_DPA_COPY = "Copy";

        /// <summary>
        /// Single-character and single-word pieces held as fields, so text joined from them uses
        /// one spelling.
        /// </summary>
        public static readonly string CONST_STRING_QUESTION = "?";
        public static readonly string CONST_STRING_SPACE = " ";
        public static readonly string CONST_STRING_SMART_OFFICE = "SmartOffice";
        public static readonly string CONST_STRING_OK = "OK";

        /// <summary>
        /// Fixed Type.Method style labels, one per named operation. They are readonly, untranslated
        /// and available before MakeDictionary runs.
        /// </summary>
        public static readonly string
            FORM_LOGIN_GET_TOKEN_BY_EMAIL = "FormLogin.GetTokenByEmail";
        public static readonly string
            FORM_DPA_ASSIGN_DPA = "FormDPA.AssignDPA";
        public static readonly string
            FORM_BOOKING_WORKPLACE_RESERVE = "FormBooking.WorkplaceReserve";
        public static readonly string
            FORM_BOOKING_CHECKED_LIST_BOX_ADD_TAGS = "FormBooking.checkedListBoxTagsAvailableWorkplacesAddTags";
        public static readonly string
            FORM_BOOKING_GET_FREE_WORKPLACES_BY_FLOOR = "FormBooking.getFreeWorkplacesByFloor";
        public static readonly string
            FORM_BOOKING_GET_SHOW_ASSIGN_DPA = "FormBooking.GetShowAssignDPA";
        public static readonly string
            THIS_ADD_IN_MONITOR_APPOINTMENT_MODIFIED = "ThisAddIn.monitor_AppointmentModified";
        public static readonly string
            THIS_ADD_IN_BEFORE_ITEM_MOVE = "ThisAddIn.BeforeItemMove";
        public static readonly string
            THIS_ADD_IN_FIND_TOKEN = "ThisAddIn.FindToken";
        public static readonly string
            RIBBON_CONTEXT_MENU_REMOVE_WORKPLACE_RESERVATION_BY_APPOINTMENT_ITEM = "RibbonContextMenu.RemoveWorkplaceReservationByAppointmentItem";
        public static readonly string
            RIBBON_CONTEXT_MENU_SEARCH_WORKPLACE_RESERVATION_BY_LABEL_ID = "SearchWorkplaceReservationsByLabelID";

        /// <summary>
        /// Appointment subject texts, each looked up under a key equal to its field name.
        /// </summary>
        public static string APPOINTMENT_SUBJECT_ROOM_RESERVATION;
        public static string APPOINTMENT_SUBJECT_WORKPLACE_RESERVATION;
        public static string APPOINTMENT_SUBJECT_PARKING_LOT_RESERVATION;

        /// <summary>
        /// Looked up under "textAppointmentLocationBuilding". The value ends with a colon and a
        /// space, so a building name appended directly reads as "Office: " followed by the name.
        /// </summary>
        public static string APPOINTMENT_BODY_TEXT_BUILDING;
        /// <summary>
        /// Looked up under "textAppointmentBodySayInfoGoodBooking". The text ends with a colon, so
        /// the content that follows completes the sentence.
        /// </summary>
        public static string APPOINTMENT_BODY_TEXT_INFORMS_YOU_HAVE_RESERVATION;

        /// <summary>
        /// About-box lines, each looked up under a key equal to its field name. Entries 07, 11 and
        /// 12 contain a {0} placeholder and need String.Format before display; in English,
        /// String.Format(ABOUT_BOX_STRING_12, "srv") gives "Server: srv".
        /// </summary>
        public static string ABOUT_BOX_STRING_01;
        public static string ABOUT_BOX_STRING_02;
        public static string ABOUT_BOX_STRING_03;
        public static string ABOUT_BOX_STRING_04;
        public static string ABOUT_BOX_STRING_05;
        public static string ABOUT_BOX_STRING_06;
        public static string ABOUT_BOX_STRING_07;
        public static string ABOUT_BOX_STRING_08;
        public static string ABOUT_BOX_STRING_09;
        public static string ABOUT_BOX_STRING_10;
        public static string ABOUT_BOX_STRING_11;
        public static string ABOUT_BOX_STRING_12;
        /// <summary>
        /// Filled the same way as the about-box lines, but it has no placeholder and can be shown
        /// as is.
        /// </summary>
        public static string ABOUT_BOX_MESSAGE_SERVER_NOT_CONNECTED;

        /// <summary>
        /// Ribbon captions. VERSION, UPDATE, HELP and DPA use keys equal to their names, while
        /// CREATE_RESERVATION, LOGOUT, LOGIN and EVENT_SYNCHRONIZATION use the text* keys from the
        /// entry list.
        /// </summary>
        public static string RIBBON_ICON_LABEL_VERSION;
        public static string RIBBON_ICON_LABEL_UPDATE;
        public static string RIBBON_ICON_LABEL_HELP;
        public static string RIBBON_ICON_LABEL_CREATE_RESERVATION;
        public static string RIBBON_ICON_LABEL_LOGOUT;
        public static string RIBBON_ICON_LABEL_LOGIN;
        public static string RIBBON_ICON_LABEL_EVENT_SYNCHRONIZATION;
        public static string RIBBON_ICON_LABEL_DPA;

        /// <summary>
        /// Looked up under "buttonDPAAssign".
        /// </summary>
        public static string BUTTON_DPAASSIGN_CAPTION;

        /// <summary>
        /// Looked up under "textFromDPA". Its Russian value is the same as RIBBON_ICON_LABEL_DPA
        /// and BUTTON_DPA_CAPTION, but each of the three has a different English text.
        /// </summary>
        public static string FORM_DPA_CAPTION;

        /// <summary>
        /// Car selection texts, each looked up under a key equal to its field name.
        /// </summary>
        public static string FORM_CAR_PLATE;
        public static string FORM_CAR_MODEL;
        public static string FORM_CAR_TITLE;
        public static string FORM_CAR_BUTTON_SELECT_CAR_CAPTION;

        public static string FORM_BOOKING_CAPTION;

        /// <summary>
        /// Booking form labels with keys equal to their field names. LABEL_FROM_TEXT and
        /// LABEL_TO_TEXT are single words ("from" and "till" in English).
        /// </summary>
        public static string LABEL_BUILDING_TEXT;
        public static string LABEL_FROM_TEXT;
        public static string LABEL_TO_TEXT;
        public static string LABEL_FLOOR_TEXT;
        public static string LABEL_TYPE_WORKPLACE_TEXT;
        public static string LABEL_TAGS_TEXT;
        public static string LABEL_CHOOSE_WORKPLACE_TEXT;
        public static string LABEL_WORKPLACE_EQUIPMENT_TEXT;


        /// <summary>
        /// Button captions with keys equal to their names. The English booking caption is longer
        /// than its Russian counterpart ("Booking a workplace").
        /// </summary>
        public static string BUTTON_DPA_CAPTION;
        public static string BUTTON_BOOKING_CAPTION;


        /// <summary>
        /// Format string with two placeholders: in English, String.Format(BUILDING_HELP_TOOLTIP,
        /// "09:00", "18:00") gives "hours of booking from 09:00 to 18:00". If it is read before
        /// MakeDictionary, it is null, and String.Format throws ArgumentNullException on a null
        /// format.
        /// </summary>
        public static string BUILDING_HELP_TOOLTIP;
        public static string REFRESH_BUILDING_LIST_TOOLTIP;
        public static string REFRESH_BUILDING_LIST_IN_PROGRESS_TOOLTIP;
        /// <summary>
        /// Prompts for choosing a building and a floor, looked up under keys equal to their names.
        /// </summary>
        public static string FORM_BOOKING_LABEL_CHOOSE_BUILDING_FLOOR_TEXT_CHOOSE_BUILDING;
        public static string FORM_BOOKING_LABEL_CHOOSE_BUILDING_FLOOR_TEXT_CHOOSE_FLOOR;
        public static string MESSAGE_BOX_BODY_TEXT_BOOKING_PARKING_LOT_CAR_NOT_SELECTED;

        /// <summary>
        /// Translated type display names. Compare them with the fixed codes CONST_WORKPLACE_DEFAULT
        /// and CONST_WORKPLACE_COMPLEMENTARY, which do not change with language.
        /// </summary>
        public static string TYPE_WORKPLACE_DEFAULT;
        public static string TYPE_WORKPLACE_COMPLEMENTARY;
        public static string TYPE_PARKING_LOT;
        public static string TYPE_RESERVATION_ROOM;
        public static string TYPE_LOCKER;

        /// <summary>
        /// Its looked-up text invites the user to open an interactive map.
        /// </summary>
        public static string FORM_BOOKING_LINKLABEL_BACK_TEXT;
        /// <summary>
        /// Format with two placeholders: in English,
        /// String.Format(HTML_TEXT_BOOKING_DATE_TIME_FROM_TO, "a", "b") gives "from a to b". The
        /// Russian form keeps the same placeholder order.
        /// </summary>
        public static string HTML_TEXT_BOOKING_DATE_TIME_FROM_TO;

        /// <summary>
        /// Support link text, looked up under its own name.
        /// </summary>
        public static string LINK_LABEL_SEND_EMAIL_TEXT;
        /// <summary>
        /// Login form texts. Many are looked up under label*, text* or button* keys rather than
        /// their field names, so check the lookup call in MakeDictionary before editing an entry.
        /// </summary>
        public static string FORM_LOGIN_LABEL_TEXT_MESSAGE_FROM_ADDON_ANSWER_CHOOSE_EMAIL;
        public static string FORM_LOGIN_LABEL_TEXT_MESSAGE_FROM_ADDON_ANSWER_NO_LINK_TO_SERVER;
        public static string FORM_LOGIN_LABEL_TEXT_MESSAGE_FROM_ADDON_ANSWER_WAITING_FOR_REGISTRATION;
        public static string FORM_LOGIN_LABEL_TEXT_MESSAGE_FROM_ADDON_ANSWER_USER_REGISTRATION_FAILURE;
        public static string FORM_LOGIN_LABEL_TEXT_MESSAGE_FROM_ADDON_ANSWER_ERROR_WORK_REST;
        public static string FORM_LOGIN_LABEL_TEXT_MESSAGE_FROM_ADDON_ANSWER_ERROR_NO_LINK_TO_FARMS_LICENSE_SERVER;
        public static string FORM_LOGIN_LABEL_TEXT_MESSAGE_FROM_ADDON_ANSWER_ERROR_NO_LINK_TO_DOMAIN;
        public static string FORM_LOGIN_LABEL_TEXT_MESSAGE_FROM_ADDON_ANSWER_ERROR_NO_EMAIL;
        public static string FORM_LOGIN_LABEL_TEXT_MESSAGE_FROM_ADDON_ANSWER_ERROR_GETTING_SETTING_FROM_FARMS_LICENSE_SERVER;
        /// <summary>
        /// Looked up under "textToolTipTextBoxDomanOrUrlServerAnswerInputDomainName". The key must
        /// match the entry's NAME exactly.
        /// </summary>
        public static string FORM_LOGIN_TOOLTIPTEXTBOX_TEXT_DOMAIN_OR_URL_SERVER_AIDN;
        public static string FORM_LOGIN_TOOLTIPTEXTBOX_TEXT_COMBOBOX_SERVER_SELECTOR;
        public static string FORM_LOGIN_TOOLTIPTEXTBOX_TEXT_COMBOBOX_EMAIL_NAME;
        /// <summary>
        /// Looked up under "textToolTipTextBoxDomanOrUrlServerAnswerInputLinkToServer", with the
        /// same exact-match requirement.
        /// </summary>
        public static string FORM_LOGIN_TOOLTIPTEXTBOX_TEXT_DOMAIN_OR_URL_SERVER_AILTS;
        /// <summary>
        /// Looked up under "labelWelcome".
        /// </summary>
        public static string FORM_LOGIN_LABEL_WELCOM_TEXT;
        public static string FORM_LOGIN_LABEL_IN_SYSTEM_TEXT;
        public static string FORM_LOGIN_LABEL_SMART_OFFICE_TEXT;
        /// <summary>
        /// Looked up under "buttonLogin". The next field uses a key equal to its own name.
        /// </summary>
        public static string FORM_LOGIN_BUTTON_LOGIN_TEXT;
        public static string FORM_LOGIN_BUTTON_LOGIN_AGAIN_TEXT;
        public static string FORM_LOGIN_LABEL_CHECK_IN_TEXT;
        public static string FORM_LOGIN_BUTTON_SEND_OTP_CODE;
        public static string FORM_LOGIN_TEXT_THE_REPLY_IS_IN_PROCESS;
        public static string FORM_LOGIN_TEXT_SEND_AGAIN;
        public static string FORM_LOGIN_LINK_LABEL_BACK_TEXT;
        public static string FORM_LOGIN_TOOLTIP_TEXT_TEXTBOX_OTP;
        public static string FORM_LOGIN_OTP_TEXT_ERROR;
        /// <summary>
        /// The value ends with a space, so a time appended directly stays separated; "OTP lifetime
        /// " + "04:59" gives "OTP lifetime 04:59".
        /// </summary>
        public static string FORM_LOGIN_TEXT_OTP_LIFE_TIME;
        /// <summary>
        /// Composite format: String.Format(FormLoginButtonResendOtpCodeTextFormat, "Send again",
        /// "00:30") gives "Send again (00:30)".
        /// </summary>
        public static readonly string FormLoginButtonResendOtpCodeTextFormat = "{0} ({1})";
        /// <summary>
        /// DateTime custom format: four-digit year, then two-digit month and day separated by dots,
        /// then 24-hour hours and minutes. In .NET custom formats MM is the month and mm is
        /// minutes, so swapping their case changes the meaning.
        /// </summary>
        public static readonly string HTML_DATE_TIME_FORMAT = "yyyy.MM.dd HH:mm";

        /// <summary>
        /// Fixed diagnostic text, not translated.
        /// </summary>
        public static readonly string CONST_STRING_DEBUG_FORM_LOGIN_RESPONSE_IS_NULL = "response is null";

        /// <summary>
        /// Builds the bilingual entry list, assigns the translatable static fields from it, and
        /// returns the list. The two phases must stay in this order: each lookup scans the list as
        /// it exists at the moment of the call, so an entry added after its lookup is not found.
        /// Running the method again rebuilds the list and reassigns the same fields.
        /// </summary>
        public List<DictionaryItem> MakeDictionary() {
            List<DictionaryItem> languageDictionary = new List<DictionaryItem>();

            // Each entry pairs a lookup key (NAME) with Russian (RU) and English (ENG) text. The
            // order of entries does not affect results unless two share a NAME, in which case the
            // lookup returns the one added first.
            languageDictionary.Add(new DictionaryItem() { NAME = "MESSAGE_BOX_SUBJECT_INFORMATION", RU = "Информация", ENG = "Information" });
            languageDictionary.Add(new DictionaryItem() { NAME = "MESSAGE_BOX_BODY_TEXT_APPOINTMENT_NOT_CONNECTED_TO_BOOKING", RU = "Встреча не связана с бронью", ENG = "Appointment not connected to booking" });
            languageDictionary.Add(new DictionaryItem() { NAME = "MESSAGE_BOX_SUBJECT_ERROR", RU = "Ошибка", ENG = "Error" });
            languageDictionary.Add(new DictionaryItem() { NAME = "MESSAGE_BOX_BODY_TEXT_SMART_OFFICE_WELCOMES_YOU", RU = "Успешно авторизован", ENG = "Successful authorization" });
            // From here on, some keys use camelCase text*, label* or button* names instead of the
            // field name. The lookup calls further down map these keys to the upper-case fields.
            languageDictionary.Add(new DictionaryItem() { NAME = "textMessageBoxShowSubjectNotification", RU = "Уведомление", ENG = "Notification" });
            languageDictionary.Add(new DictionaryItem() { NAME = "textMessageBoxShowConfirm", RU = "Подтвердите действие", ENG = "Confirm" });
            languageDictionary.Add(new DictionaryItem() { NAME = "APPOINTMENT_SUBJECT_WORKPLACE_RESERVATION", RU = "Бронирование рабочего места", ENG = "Booking a workplace" });
            languageDictionary.Add(new DictionaryItem() { NAME = "APPOINTMENT_SUBJECT_ROOM_RESERVATION", RU = "Бронирование переговорной комнаты", ENG = "Booking a room" });
            languageDictionary.Add(new DictionaryItem() { NAME = "APPOINTMENT_SUBJECT_PARKING_LOT_RESERVATION", RU = "Бронирование парковочного места", ENG = "Booking a parking lot" });
            languageDictionary.Add(new DictionaryItem() { NAME = "textAppointmentLocationBuilding", RU = "Офис: ", ENG = "Office: " });

            // Sentence-length texts are stored whole. Only those with {0} or {1} markers need
            // formatting before display.
            languageDictionary.Add(new DictionaryItem() { NAME = "textAppointmentBodySayInfoGoodBooking", RU = "Сервер Smart Office сообщает, что у вас забронировано место:", ENG = "Smart Office server informs you, that you have a seat reserved:" });
            languageDictionary.Add(new DictionaryItem() { NAME = "textMessageBoxShowNoReservationOnServer", RU = "Отсутствуют брони на сервере Smart Office", ENG = "No reservations found" });
            languageDictionary.Add(new DictionaryItem() { NAME = "textMessageBoxShowAppoinmentConnectedToReservation", RU = "Встреча связана с бронью", ENG = "Appointment connected to booking" });
            languageDictionary.Add(new DictionaryItem() { NAME = "textMessageBoxShowError", RU = "Ошибка", ENG = "Error" });
            languageDictionary.Add(new DictionaryItem() { NAME = "MESSAGE_BOX_BODY_TEXT_ERROR_RESPONSE_SUCCESS_AND_FAIL_IS_NULL", RU = "SUCCESS_AND_FAIL_IS_NULL", ENG = "SUCCESS_AND_FAIL_IS_NULL" });
            // Confirmation prompts keep a space before the question mark in both languages, and
            // that space is part of the stored text.
            languageDictionary.Add(new DictionaryItem() { NAME = "MESSAGE_BOX_BODY_TEXT_QUESTION_REMOVE_RESERVATION", RU = "Удалить бронь ?", ENG = "Remove reservation ?" });
            languageDictionary.Add(new DictionaryItem() { NAME = "MESSAGE_BOX_BODY_TEXT_QUESTION_CHANGE_RESERVATION_TIME", RU = "Изменить время брони ?", ENG = "Change reservation time ?" });
            languageDictionary.Add(new DictionaryItem() { NAME = "MESSAGE_BOX_BODY_TEXT_RESERVATION_CANCELED", RU = "Бронь снята", ENG = "Reservation canceled" });
            languageDictionary.Add(new DictionaryItem() { NAME = "MESSAGE_BOX_BODY_TEXT_NO_SUCH_RESERVATION", RU = "Такой брони нет!", ENG = "There is no such reservation!" });
            languageDictionary.Add(new DictionaryItem() { NAME = "MESSAGE_BOX_BODY_TEXT_CANCELLATION_ERROR", RU = "Ошибка снятия брони", ENG = "Cancellation error" });
            languageDictionary.Add(new DictionaryItem() { NAME = "MESSAGE_TEXT_ERROR_REQUEST_FAILED", RU = "Ошибка запроса", ENG = "The request failed" });
            languageDictionary.Add(new DictionaryItem() { NAME = "MESSAGE_BOX_BODY_TEXT_BOOKING", RU = "Забронировать", ENG = "Booking" });
            languageDictionary.Add(new DictionaryItem() { NAME = "MESSAGE_BOX_BODY_TEXT_BY_THE_ADDRESS", RU = "по адресу", ENG = "by the address" });

            // Login screen entries. Some values end with a trailing space (for example the Russian
            // FORM_LOGIN_TEXT_SEND_AGAIN), and the field keeps that space after lookup.
            languageDictionary.Add(new DictionaryItem() { NAME = "labelWelcome", RU = "Добро пожаловать", ENG = "Welcome" });
            languageDictionary.Add(new DictionaryItem() { NAME = "labelInSystem", RU = "в систему", ENG = "to Smart Office" });
            languageDictionary.Add(new DictionaryItem() { NAME = "labelSmartOffice", RU = "Smart Office", ENG = "" });
            languageDictionary.Add(new DictionaryItem() { NAME = "FORM_LOGIN_BUTTON_LOGIN_AGAIN_TEXT", RU = "Повторить запрос авторизации", ENG = "Repeat authorization request" });
            languageDictionary.Add(new DictionaryItem() { NAME = "buttonLogin", RU = "Продолжить", ENG = "Proceed" });
            languageDictionary.Add(new DictionaryItem() { NAME = "labelCheckIn", RU = "Авторизация в системе Smart Office", ENG = "Authorization in the Smart Office system" });
            languageDictionary.Add(new DictionaryItem() { NAME = "labelMessageFromAddonAnswerChooseEmail", RU = "Выберите emal для прохождения регистрации", ENG = "Select email to login" });
            languageDictionary.Add(new DictionaryItem() { NAME = "labelMessageFromAddonAnswerNoLinkToServer", RU = "Нет ссылки на сервер", ENG = "Server name required" });
            // The Russian value ends with a trailing space that the English one lacks; the lookup
            // copies it unchanged.
            languageDictionary.Add(new DictionaryItem() { NAME = "labelMessageFromAddonAnswerWaitingForRegistration", RU = "Ожидаем код авторизации на выбранный адрес электронной почты ", ENG = "Waiting for the authorization code to the selected email address" });
            languageDictionary.Add(new DictionaryItem() { NAME = "labelMessageFromAddonAnswerUserRegistrationFailure", RU = "Отказ регистрации пользователя", ENG = "User registration denied" });
            languageDictionary.Add(new DictionaryItem() { NAME = "labelMessageFromAddonAnswerErrorWorkRest", RU = "Ошибка работы Rest", ENG = "Error Rest work" });
            languageDictionary.Add(new DictionaryItem() { NAME = "textToolTipTextBoxDomanOrUrlServerAnswerInputDomainName", RU = "Введите доменное имя", ENG = "Enter domain name" });
            languageDictionary.Add(new DictionaryItem() { NAME = "labelMessageFromAddonAnswerErrorNoLinkToFarmsLicenseServer", RU = "Отсутствует ссылка на сервер лицензий", ENG = "Missing link to license server" });
            languageDictionary.Add(new DictionaryItem() { NAME = "labelMessageFromAddonAnswerErrorNoLinkToDomain", RU = "Не указано доменное имя", ENG = "Domain name required" });
            languageDictionary.Add(new DictionaryItem() { NAME = "labelMessageFromAddonAnswerErrorNoEmail", RU = "Не указан email", ENG = "Email not specified" });
            languageDictionary.Add(new DictionaryItem() { NAME = "labelMessageFromAddonAnswerErrorGettingSettingsFromFarmsLicenseServer", RU = "Ошибка получения ссылки с сервера лицензий", ENG = "Error getting link from license server" });
            languageDictionary.Add(new DictionaryItem() { NAME = "textToolTipTextBoxDomanOrUrlServerAnswerInputLinkToServer", RU = "Введите ссылку на сервер", ENG = "Enter a link to the server" });
            languageDictionary.Add(new DictionaryItem() { NAME = "textToolTipComboBoxServiceSelector", RU = "Выберите способ регистрации в системе", ENG = "Choose a registration method in the system" });
            languageDictionary.Add(new DictionaryItem() { NAME = "textToolTipComboBoxEmailName", RU = "Выберите или введите email", ENG = "Select or enter email" });
            languageDictionary.Add(new DictionaryItem() { NAME = "FORM_LOGIN_BUTTON_SEND_OTP_CODE", RU = "Подтвердить", ENG = "Confirm" });
            languageDictionary.Add(new DictionaryItem() { NAME = "FORM_LOGIN_TEXT_THE_REPLY_IS_IN_PROCESS", RU = "Ожидание ответа...", ENG = "The reply is in process..." });
            languageDictionary.Add(new DictionaryItem() { NAME = "FORM_LOGIN_TEXT_SEND_AGAIN", RU = "Отправить заново ", ENG = "Send again" });
            languageDictionary.Add(new DictionaryItem() { NAME = "FORM_LOGIN_LINK_LABEL_BACK_TEXT", RU = "Назад", ENG = "Back" });
            languageDictionary.Add(new DictionaryItem() { NAME = "FORM_LOGIN_TOOLTIP_TEXT_TEXTBOX_OTP", RU = "Введите код авторизации", ENG = "Enter authorization code" });
            languageDictionary.Add(new DictionaryItem() { NAME = "FORM_LOGIN_OTP_TEXT_ERROR", RU = "OTP код не верен", ENG = "OTP code is not correct" });
            languageDictionary.Add(new DictionaryItem() { NAME = "FORM_LOGIN_TEXT_OTP_LIFE_TIME", RU = "Срок жизни OTP ", ENG = "OTP lifetime " });
            
            // Ribbon and session entries. Their keys are read by the RIBBON_ICON_LABEL_* and
            // MESSAGE_BOX_BODY_TEXT_LOGOUT lookups, not by fields of the same name.
            languageDictionary.Add(new DictionaryItem() { NAME = "textCreateWorplaceReservation", RU = "Забронировать", ENG = "Booking" });
            languageDictionary.Add(new DictionaryItem() { NAME = "textLogOut", RU = "Выход", ENG = "Logout" });
            languageDictionary.Add(new DictionaryItem() { NAME = "textLogIn", RU = "Вход", ENG = "LogIn" });
            languageDictionary.Add(new DictionaryItem() { NAME = "textLoadWorkplaceReservation", RU = "Cинхронизация с сервером", ENG = "Synchronization with the server" });
            languageDictionary.Add(new DictionaryItem() { NAME = "textMessageBoxShowLogout", RU = "Завершить сеанс Smart Office ?", ENG = "End Smart Office session ?" });
            languageDictionary.Add(new DictionaryItem() { NAME = "textMessageBoxShowCreateWorkplaceReservation", RU = "Создать бронь ?", ENG = "Create a booking ? " });

            // DPA-related entries. The ribbon label, the form caption and the button caption share
            // Russian text but differ in English.
            languageDictionary.Add(new DictionaryItem() { NAME = "RIBBON_ICON_LABEL_DPA", RU = "Пользовательское соглашение", ENG = "EULA" });
            languageDictionary.Add(new DictionaryItem() { NAME = "RIBBON_ICON_LABEL_HELP", RU = "Помощь", ENG = "Help" });
            languageDictionary.Add(new DictionaryItem() { NAME = "RIBBON_ICON_LABEL_UPDATE", RU = "Проверить наличие обновления", ENG = "Check update" });
            languageDictionary.Add(new DictionaryItem() { NAME = "RIBBON_ICON_LABEL_VERSION", RU = "О программе", ENG = "About" });
            languageDictionary.Add(new DictionaryItem() { NAME = "buttonDPAAssign", RU = "Подписать соглашение на обработку персональных данных", ENG = "Sign a data processing agreement" });
            languageDictionary.Add(new DictionaryItem() { NAME = "textMessageBoxShowMessageDPAAssignIsOk", RU = "Соглашение на обработку персональных данных подписано успешно", ENG = "The data processing agreement has been successfully signed" });
            languageDictionary.Add(new DictionaryItem() { NAME = "textMessageBoxShowQAssignDPA", RU = "Подписать соглашение ?", ENG = "To sign an agreement ?" });
            languageDictionary.Add(new DictionaryItem() { NAME = "textFromDPA", RU = "Пользовательское соглашение", ENG = "Data processing agreement" });

            // Car form entries, with keys equal to the FORM_CAR_* field names.
            languageDictionary.Add(new DictionaryItem() { NAME = "FORM_CAR_PLATE", RU = "Номер машины", ENG = "Plate" });
            languageDictionary.Add(new DictionaryItem() { NAME = "FORM_CAR_MODEL", RU = "Модель машины", ENG = "Model" });
            languageDictionary.Add(new DictionaryItem() { NAME = "FORM_CAR_TITLE", RU = "Выберите машину для парковки", ENG = "Select car for parking" });
            languageDictionary.Add(new DictionaryItem() { NAME = "FORM_CAR_BUTTON_SELECT_CAR_CAPTION", RU = "Выбрать", ENG = "Select" });
            
            languageDictionary.Add(new DictionaryItem() { NAME = "MESSAGE_BOX_BODY_TEXT_ERROR_NO_BUILDING_FOUND", RU = "Не удалось найти офисы", ENG = "No office found" });
            languageDictionary.Add(new DictionaryItem() { NAME = "STRING_ADDRESS_BUILDING", RU = "Адрес здания ", ENG = "Building address " });
            languageDictionary.Add(new DictionaryItem() { NAME = "STRING_FLOOR", RU = "Этаж №", ENG = "Floor №" });
            languageDictionary.Add(new DictionaryItem() { NAME = "STRING_NO_AVAILABLE", RU = "Нет доступных", ENG = "No available" });
            
            // Booking form entries. Each key here equals the name of the field it fills.
            languageDictionary.Add(new DictionaryItem() { NAME = "FORM_BOOKING_CAPTION", RU = "Модуль бронирования рабочих мест", ENG = "Workplace reservation module" });
            languageDictionary.Add(new DictionaryItem() { NAME = "LABEL_BUILDING_TEXT", RU = "Офис", ENG = "Office" });
            languageDictionary.Add(new DictionaryItem() { NAME = "LABEL_FROM_TEXT", RU = "от", ENG = "from" });
            languageDictionary.Add(new DictionaryItem() { NAME = "LABEL_TO_TEXT", RU = "до", ENG = "till" });
            languageDictionary.Add(new DictionaryItem() { NAME = "LABEL_FLOOR_TEXT", RU = "Этаж", ENG = "Floor" });
            languageDictionary.Add(new DictionaryItem() { NAME = "LABEL_TYPE_WORKPLACE_TEXT", RU = "Тип объекта бронирования", ENG = "Booking object type" });
            languageDictionary.Add(new DictionaryItem() { NAME = "LABEL_TAGS_TEXT", RU = "Теги критерий поиска", ENG = "Search term tags" });
            languageDictionary.Add(new DictionaryItem() { NAME = "LABEL_CHOOSE_WORKPLACE_TEXT", RU = "Выбрать объект бронирования", ENG = "Select booking object" });
            languageDictionary.Add(new DictionaryItem() { NAME = "LABEL_WORKPLACE_EQUIPMENT_TEXT", RU = "Оснащение объекта бронирования", ENG = "Booking object equipment" });
            
            languageDictionary.Add(new DictionaryItem() { NAME = "BUTTON_DPA_CAPTION", RU = "Пользовательское соглашение", ENG = "DPA" });
            languageDictionary.Add(new DictionaryItem() { NAME = "BUTTON_BOOKING_CAPTION", RU = "Забронировать", ENG = "Booking a workplace" });
            
            // Booking-time and DPA error messages, each looked up under a key equal to its field
            // name.
            languageDictionary.Add(new DictionaryItem() { NAME = "MESSAGE_BOX_BODY_TEXT_ERROR_GET_DPA", RU = "Ошибка получения DPA с сервера Smart Office", ENG = "Error getting DPA from Smart Office server" });
            languageDictionary.Add(new DictionaryItem() { NAME = "MESSAGE_BOX_BODY_TEXT_BOOKING_TIME_EXCEEDED", RU = "Превышено разрешенное время бронирования", ENG = "Booking time exceeded" });
            languageDictionary.Add(new DictionaryItem() { NAME = "MESSAGE_BOX_BODY_TEXT_BOOKING_TIME_IS_TOO_SHORT", RU = "Время бронирования слишком мало", ENG = "Booking time is too short" });
            languageDictionary.Add(new DictionaryItem() { NAME = "MESSAGE_BOX_BODY_TEXT_THE_END_TIME_OF_THE_BOOKING_IS_GREATER_THAN_THE_ALLOWED_END_TIME_OF_THE_BOOKING", RU = "Время окончания бронирования больше разрешенного времяни окончания бронирования", ENG = "The end time of the booking is greater than the allowed end time of the booking" });
            
            // Format entry with two markers. In both languages {0} comes before {1}, so the first
            // argument appears first in the text.
            languageDictionary.Add(new DictionaryItem() { NAME = "BUILDING_HELP_TOOLTIP", RU = "часы бронирования рабочих мест с {0} по {1}", ENG = "hours of booking from {0} to {1}" });
            languageDictionary.Add(new DictionaryItem() { NAME = "REFRESH_BUILDING_LIST_TOOLTIP", RU = "Обновить список зданий", ENG = "Refresh building list" });
            languageDictionary.Add(new DictionaryItem() { NAME = "REFRESH_BUILDING_LIST_IN_PROGRESS_TOOLTIP", RU = "Обновление в процессе", ENG = "Update in progress" });
            languageDictionary.Add(new DictionaryItem() { NAME = "FORM_BOOKING_LABEL_CHOOSE_BUILDING_FLOOR_TEXT_CHOOSE_BUILDING", RU = "Выберите офис", ENG = "Choose office" });
            languageDictionary.Add(new DictionaryItem() { NAME = "FORM_BOOKING_LABEL_CHOOSE_BUILDING_FLOOR_TEXT_CHOOSE_FLOOR", RU = "Выберите этаж", ENG = "Choose floor map" });

            languageDictionary.Add(new DictionaryItem() { NAME = "MESSAGE_BOX_BODY_TEXT_BOOKING_PARKING_LOT_CAR_NOT_SELECTED", RU = "Не выбран автомобиль для бронирования парковочного места", ENG = "A car has not been selected for booking a parking lot" });

            languageDictionary.Add(new DictionaryItem() { NAME = "HTML_TEXT_BOOKING_DATE_TIME_FROM_TO", RU = "с {0} по {1}", ENG = "from {0} to {1}" });
            
            // Display names for booking object types. They are looked up into the TYPE_* fields
            // with identical keys.
            languageDictionary.Add(new DictionaryItem() { NAME = "TYPE_WORKPLACE_DEFAULT", RU = "Основное рабочее место", ENG = "Default" });
            languageDictionary.Add(new DictionaryItem() { NAME = "TYPE_WORKPLACE_COMPLEMENTARY", RU = "Дополнительное рабочее место", ENG = "Complementary" });
            languageDictionary.Add(new DictionaryItem() { NAME = "TYPE_PARKING_LOT", RU = "Парковочное место", ENG = "Parking Lot" });
            languageDictionary.Add(new DictionaryItem() { NAME = "TYPE_LOCKER", RU = "Шкафчики", ENG = "Lockers" });
            languageDictionary.Add(new DictionaryItem() { NAME = "TYPE_RESERVATION_ROOM", RU = "Переговорные комнаты", ENG = "Reservation room" });
            
            languageDictionary.Add(new DictionaryItem() { NAME = "FORM_BOOKING_LINKLABEL_BACK_TEXT", RU = "Посмотреть интерактивную карту в приложении Smart Office", ENG = "View an interactive map in the Smart Office app" });

            // About-box texts. Entries 05, 08, 09 and 10 exist in the list, so their lookups
            // return the stored values instead of the "not found" fallback.
            languageDictionary.Add(new DictionaryItem() { NAME = "ABOUT_BOX_STRING_01", RU = "Модуль бронирования рабочих мест через интерфейс MS Outlook версий с MS Office 2016 ", ENG = "Workdesk booking module for MS Outlook interface. We support all versions from MS Office 2016" });
            languageDictionary.Add(new DictionaryItem() { NAME = "ABOUT_BOX_STRING_02", RU = "Модуль предназначен для пользователей, которые используют Selrerex СУОП (Smartoffice).", ENG = "This module can be used by users who already has Selrerex (Smart office application)." });
            languageDictionary.Add(new DictionaryItem() { NAME = "ABOUT_BOX_STRING_03", RU = "Для работы требуется зарегистрированная электронная почта на сервере Selrerex СУОП.", ENG = "This module can be used by users who already has Selrerex (Smart office application)." });
            languageDictionary.Add(new DictionaryItem() { NAME = "ABOUT_BOX_STRING_04", RU = "На выбранную электронную почту приходит письмо с аутентификацией с сервера и модуль автоматически подключается к серверу.", ENG = "You will get authorization email and will be connected to Selrerex Smartoffice  server automatically in case your email is valid." });
            languageDictionary.Add(new DictionaryItem() { NAME = "ABOUT_BOX_STRING_05", RU = "", ENG = "" });
            languageDictionary.Add(new DictionaryItem() { NAME = "ABOUT_BOX_STRING_06", RU = "По вопросам приобретения модуля или подключения демо периода для вашей организации пожалуйста обращайтесь : info@selrerex.example", ENG = "For sales and demo purpose please submit a request on email: info@selrerex.example" });
            // Contains a {0} placeholder and needs String.Format with one argument before display.
            languageDictionary.Add(new DictionaryItem() { NAME = "ABOUT_BOX_STRING_07", RU = "По вопросам подключения вашего адреса электронной почты к уже работающему серверу : {0}", ENG = "If you are existing customer and has issues with connectivity please contact your support team: {0}" });
            languageDictionary.Add(new DictionaryItem() { NAME = "ABOUT_BOX_STRING_08", RU = "", ENG = "" });
            languageDictionary.Add(new DictionaryItem() { NAME = "ABOUT_BOX_STRING_09", RU = "", ENG = "" });
            languageDictionary.Add(new DictionaryItem() { NAME = "ABOUT_BOX_STRING_10", RU = "", ENG = "" });
            languageDictionary.Add(new DictionaryItem() { NAME = "ABOUT_BOX_STRING_11", RU = "Версия программного обеспечения: {0}", ENG = "Software version: {0}"});
            languageDictionary.Add(new DictionaryItem() { NAME = "ABOUT_BOX_STRING_12", RU = "Сервер: {0}", ENG = "Server: {0}"});
            languageDictionary.Add(new DictionaryItem() { NAME = "ABOUT_BOX_MESSAGE_SERVER_NOT_CONNECTED", RU = "Модуль не активен, т.к.не имеет подключения к серверу Selrerex СУОП", ENG = "Module is inactive as you do not have connectivity to Selrerex Smartoffice server" });
            
            languageDictionary.Add(new DictionaryItem() { NAME = "LINK_LABEL_SEND_EMAIL_TEXT", RU = "Направить письмо в службу технической поддержки", ENG = "Send an email to technical support" });
            // Added last. Its position in the list does not matter as long as it is added before
            // the lookup phase begins.
            languageDictionary.Add(new DictionaryItem() { NAME = "MESSAGE_QUALITY_ZERO", RU = "Не удается синхронизировать календарь пройдите повторную авторизацию", ENG = "Unable to sync calendar, please re-authorize" });

            // *** ***
            // STRING
            // *** ***
            FORM_LOGIN_LABEL_TEXT_MESSAGE_FROM_ADDON_ANSWER_CHOOSE_EMAIL =
                FindStringInDictionary(languageDictionary, "labelMessageFromAddonAnswerChooseEmail", Language.Ru);
            // Lookup phase. Each call scans the list from the start until it meets the key, so one
            // scan is paid per field. Every call in this method passes Language.Ru as the isRu
            // flag, so all fields come from the same column: RU when that flag is true, ENG when
            // it is false.
            FORM_LOGIN_LABEL_TEXT_MESSAGE_FROM_ADDON_ANSWER_NO_LINK_TO_SERVER =
                FindStringInDictionary(languageDictionary, "labelMessageFromAddonAnswerNoLinkToServer",
                    Language.Ru);
            FORM_LOGIN_LABEL_TEXT_MESSAGE_FROM_ADDON_ANSWER_WAITING_FOR_REGISTRATION =
                FindStringInDictionary(languageDictionary, "labelMessageFromAddonAnswerWaitingForRegistration", Language.Ru);
            FORM_LOGIN_LABEL_TEXT_MESSAGE_FROM_ADDON_ANSWER_USER_REGISTRATION_FAILURE =
                FindStringInDictionary(languageDictionary, "labelMessageFromAddonAnswerUserRegistrationFailure",
                    Language.Ru);
            FORM_LOGIN_LABEL_TEXT_MESSAGE_FROM_ADDON_ANSWER_ERROR_WORK_REST =
                FindStringInDictionary(languageDictionary, "labelMessageFromAddonAnswerErrorWorkRest",
                    Language.Ru);
            FORM_LOGIN_LABEL_TEXT_MESSAGE_FROM_ADDON_ANSWER_ERROR_NO_LINK_TO_FARMS_LICENSE_SERVER =
                FindStringInDictionary(languageDictionary,
                    "labelMessageFromAddonAnswerErrorNoLinkToFarmsLicenseServer", Language.Ru);
            FORM_LOGIN_LABEL_TEXT_MESSAGE_FROM_ADDON_ANSWER_ERROR_NO_LINK_TO_DOMAIN =
                FindStringInDictionary(languageDictionary,
                    "labelMessageFromAddonAnswerErrorNoLinkToDomain", Language.Ru);
            FORM_LOGIN_LABEL_TEXT_MESSAGE_FROM_ADDON_ANSWER_ERROR_NO_EMAIL =
                FindStringInDictionary(languageDictionary,
                    "labelMessageFromAddonAnswerErrorNoEmail", Language.Ru);
            FORM_LOGIN_LABEL_TEXT_MESSAGE_FROM_ADDON_ANSWER_ERROR_GETTING_SETTING_FROM_FARMS_LICENSE_SERVER =
                FindStringInDictionary(languageDictionary,
                    "labelMessageFromAddonAnswerErrorGettingSettingsFromFarmsLicenseServer", Language.Ru);
            // The key passed here differs from the field name. A change to either the key string
            // or the entry's NAME must be made in both places.
            FORM_LOGIN_TOOLTIPTEXTBOX_TEXT_DOMAIN_OR_URL_SERVER_AIDN = FindStringInDictionary(languageDictionary,
                "textToolTipTextBoxDomanOrUrlServerAnswerInputDomainName", Language.Ru);
            FORM_LOGIN_TOOLTIPTEXTBOX_TEXT_COMBOBOX_SERVER_SELECTOR = FindStringInDictionary(languageDictionary,
                "textToolTipComboBoxServiceSelector", Language.Ru);
            FORM_LOGIN_TOOLTIPTEXTBOX_TEXT_COMBOBOX_EMAIL_NAME = FindStringInDictionary(languageDictionary,
                "textToolTipComboBoxEmailName", Language.Ru);
            FORM_LOGIN_TOOLTIPTEXTBOX_TEXT_DOMAIN_OR_URL_SERVER_AILTS = FindStringInDictionary(languageDictionary,
                "textToolTipTextBoxDomanOrUrlServerAnswerInputLinkToServer", Language.Ru);
            // The welcome, in-system and product labels are looked up under the label* keys from
            // the entry list.
            FORM_LOGIN_LABEL_WELCOM_TEXT = FindStringInDictionary(languageDictionary, "labelWelcome", Language.Ru);
            FORM_LOGIN_LABEL_IN_SYSTEM_TEXT = FindStringInDictionary(languageDictionary, "labelInSystem", Language.Ru);
            FORM_LOGIN_LABEL_SMART_OFFICE_TEXT = FindStringInDictionary(languageDictionary, "labelSmartOffice", Language.Ru);
            FORM_LOGIN_BUTTON_LOGIN_TEXT = FindStringInDictionary(languageDictionary, "buttonLogin", Language.Ru);
            // The key equals the field name here, unlike the label* lookups just above.
            FORM_LOGIN_BUTTON_LOGIN_AGAIN_TEXT = FindStringInDictionary(languageDictionary,
                "FORM_LOGIN_BUTTON_LOGIN_AGAIN_TEXT", Language.Ru);
            FORM_LOGIN_BUTTON_SEND_OTP_CODE = FindStringInDictionary(languageDictionary, "FORM_LOGIN_BUTTON_SEND_OTP_CODE",
                    Language.Ru);
            FORM_LOGIN_TOOLTIP_TEXT_TEXTBOX_OTP = FindStringInDictionary(languageDictionary, "FORM_LOGIN_TOOLTIP_TEXT_TEXTBOX_OTP",
                    Language.Ru);
            FORM_LOGIN_OTP_TEXT_ERROR = FindStringInDictionary(languageDictionary, "FORM_LOGIN_OTP_TEXT_ERROR",
                Language.Ru);
            FORM_LOGIN_TEXT_SEND_AGAIN = FindStringInDictionary(languageDictionary, "FORM_LOGIN_TEXT_SEND_AGAIN",
                Language.Ru);
            FORM_LOGIN_TEXT_THE_REPLY_IS_IN_PROCESS = FindStringInDictionary(languageDictionary,
                "FORM_LOGIN_TEXT_THE_REPLY_IS_IN_PROCESS",
                Language.Ru);
            FORM_LOGIN_LABEL_CHECK_IN_TEXT = FindStringInDictionary(languageDictionary, "labelCheckIn", Language.Ru);
            FORM_LOGIN_LINK_LABEL_BACK_TEXT = FindStringInDictionary(languageDictionary,
                "FORM_LOGIN_LINK_LABEL_BACK_TEXT", Language.Ru);
            FORM_LOGIN_TEXT_OTP_LIFE_TIME = FindStringInDictionary(languageDictionary,
                "FORM_LOGIN_TEXT_OTP_LIFE_TIME", Language.Ru);
            // Message texts. Keys match field names except where a text* key is passed.
            MESSAGE_BOX_SUBJECT_INFORMATION = FindStringInDictionary(languageDictionary, "MESSAGE_BOX_SUBJECT_INFORMATION", Language.Ru);
            MESSAGE_TEXT_ERROR_REQUEST_FAILED = FindStringInDictionary(languageDictionary,
                "MESSAGE_TEXT_ERROR_REQUEST_FAILED", Language.Ru);
            MESSAGE_BOX_BODY_TEXT_CANCELLATION_ERROR = FindStringInDictionary(languageDictionary, "MESSAGE_BOX_BODY_TEXT_CANCELLATION_ERROR", Language.Ru);
            MESSAGE_BOX_BODY_TEXT_NO_SUCH_RESERVATION = FindStringInDictionary(languageDictionary,
                "MESSAGE_BOX_BODY_TEXT_NO_SUCH_RESERVATION", Language.Ru);

            MESSAGE_BOX_BODY_TEXT_RESERVATION_CANCELED = FindStringInDictionary(languageDictionary, "MESSAGE_BOX_BODY_TEXT_RESERVATION_CANCELED", Language.Ru);
            // The lookup position is independent of the entry's position, so this lookup works
            // even though its entry was added last.
            MESSAGE_QUALITY_ZERO = FindStringInDictionary(languageDictionary, "MESSAGE_QUALITY_ZERO", Language.Ru);
            STRING_NO_AVAILABLE = FindStringInDictionary(languageDictionary, "STRING_NO_AVAILABLE", Language.Ru);
            STRING_FLOOR = FindStringInDictionary(languageDictionary, "STRING_FLOOR", Language.Ru);
            STRING_ADDRESS_BUILDING = FindStringInDictionary(languageDictionary, "STRING_ADDRESS_BUILDING", Language.Ru);
            MESSAGE_BOX_BODY_TEXT_BOOKING = FindStringInDictionary(languageDictionary, "MESSAGE_BOX_BODY_TEXT_BOOKING", Language.Ru);
            MESSAGE_BOX_BODY_TEXT_BY_THE_ADDRESS = FindStringInDictionary(languageDictionary,
                "MESSAGE_BOX_BODY_TEXT_BY_THE_ADDRESS", Language.Ru);
            LINK_LABEL_SEND_EMAIL_TEXT = FindStringInDictionary(languageDictionary, "LINK_LABEL_SEND_EMAIL_TEXT",
                    Language.Ru);

            // Looked up under "buttonDPAAssign" rather than the field name.
            BUTTON_DPAASSIGN_CAPTION = FindStringInDictionary(languageDictionary, "buttonDPAAssign", Language.Ru);

            // Looked up under "textFromDPA" rather than the field name.
            FORM_DPA_CAPTION = FindStringInDictionary(languageDictionary, "textFromDPA", Language.Ru);

            // Car form fields, filled from keys equal to their names.
            FORM_CAR_PLATE = FindStringInDictionary(languageDictionary, "FORM_CAR_PLATE", Language.Ru);
            FORM_CAR_MODEL = FindStringInDictionary(languageDictionary, "FORM_CAR_MODEL", Language.Ru);
            FORM_CAR_TITLE = FindStringInDictionary(languageDictionary, "FORM_CAR_TITLE", Language.Ru);
            FORM_CAR_BUTTON_SELECT_CAR_CAPTION = FindStringInDictionary(languageDictionary, "FORM_CAR_BUTTON_SELECT_CAR_CAPTION", Language.Ru);


            FORM_BOOKING_CAPTION = FindStringInDictionary(languageDictionary, "FORM_BOOKING_CAPTION", Language.Ru);

            // Booking form labels, filled from keys equal to their names.
            LABEL_BUILDING_TEXT = FindStringInDictionary(languageDictionary, "LABEL_BUILDING_TEXT", Language.Ru);
            LABEL_FROM_TEXT = FindStringInDictionary(languageDictionary, "LABEL_FROM_TEXT", Language.Ru);
            LABEL_TO_TEXT = FindStringInDictionary(languageDictionary, "LABEL_TO_TEXT", Language.Ru);
            LABEL_FLOOR_TEXT = FindStringInDictionary(languageDictionary, "LABEL_FLOOR_TEXT", Language.Ru);
            LABEL_TYPE_WORKPLACE_TEXT = FindStringInDictionary(languageDictionary, "LABEL_TYPE_WORKPLACE_TEXT", Language.Ru);
            LABEL_TAGS_TEXT = FindStringInDictionary(languageDictionary, "LABEL_TAGS_TEXT", Language.Ru);
            LABEL_CHOOSE_WORKPLACE_TEXT = FindStringInDictionary(languageDictionary, "LABEL_CHOOSE_WORKPLACE_TEXT", Language.Ru);
            LABEL_WORKPLACE_EQUIPMENT_TEXT = FindStringInDictionary(languageDictionary, "LABEL_WORKPLACE_EQUIPMENT_TEXT", Language.Ru);


            BUTTON_DPA_CAPTION = FindStringInDictionary(languageDictionary, "BUTTON_DPA_CAPTION", Language.Ru);
            BUTTON_BOOKING_CAPTION = FindStringInDictionary(languageDictionary, "BUTTON_BOOKING_CAPTION", Language.Ru);

            // Assigns the raw format string. Its placeholders stay unfilled until a caller formats
            // it.
            BUILDING_HELP_TOOLTIP = FindStringInDictionary(languageDictionary, "BUILDING_HELP_TOOLTIP", Language.Ru);
            REFRESH_BUILDING_LIST_TOOLTIP = FindStringInDictionary(languageDictionary, "REFRESH_BUILDING_LIST_TOOLTIP", Language.Ru);
            REFRESH_BUILDING_LIST_IN_PROGRESS_TOOLTIP = FindStringInDictionary(languageDictionary, "REFRESH_BUILDING_LIST_IN_PROGRESS_TOOLTIP", Language.Ru);

            FORM_BOOKING_LINKLABEL_BACK_TEXT = FindStringInDictionary(languageDictionary, "FORM_BOOKING_LINKLABEL_BACK_TEXT", Language.Ru);

            // Also assigned as a raw two-placeholder format.
            HTML_TEXT_BOOKING_DATE_TIME_FROM_TO = FindStringInDictionary(languageDictionary, "HTML_TEXT_BOOKING_DATE_TIME_FROM_TO", Language.Ru);

            MESSAGE_BOX_BODY_TEXT_ERROR_NO_BUILDING_FOUND = FindStringInDictionary(languageDictionary, "MESSAGE_BOX_BODY_TEXT_ERROR_NO_BUILDING_FOUND", Language.Ru);

            MESSAGE_BOX_BODY_TEXT_ERROR_GET_DPA = FindStringInDictionary(languageDictionary, "MESSAGE_BOX_BODY_TEXT_ERROR_GET_DPA", Language.Ru);
            MESSAGE_BOX_BODY_TEXT_SMART_OFFICE_WELCOMES_YOU = FindStringInDictionary(languageDictionary, "MESSAGE_BOX_BODY_TEXT_SMART_OFFICE_WELCOMES_YOU", Language.Ru);
            // The notification and confirm subjects come from text* keys, while the error subject
            // uses its own name as key.
            MESSAGE_BOX_SUBJECT_NOTIFICATION = FindStringInDictionary(languageDictionary, "textMessageBoxShowSubjectNotification", Language.Ru);
            MESSAGE_BOX_SUBJECT_ERROR = FindStringInDictionary(languageDictionary, "MESSAGE_BOX_SUBJECT_ERROR", Language.Ru);
            MESSAGE_BOX_SUBJECT_CONFIRM = FindStringInDictionary(languageDictionary, "textMessageBoxShowConfirm", Language.Ru);
            MESSAGE_BOX_BODY_TEXT_LOGOUT = FindStringInDictionary(languageDictionary, "textMessageBoxShowLogout", Language.Ru);
            // The create-reservation prompt, the no-reservation and connected-to-reservation
            // messages, and the DPA prompts below come from text* keys.
            MESSAGE_BOX_BODY_TEXT_QUESTION_CREATE_RESERVATION = FindStringInDictionary(languageDictionary, "textMessageBoxShowCreateWorkplaceReservation", Language.Ru);
            MESSAGE_BOX_BODY_TEXT_SERVER_ANSWER_NO_RESERVATION_FOUND = FindStringInDictionary(languageDictionary, "textMessageBoxShowNoReservationOnServer", Language.Ru);
            MESSAGE_BOX_BODY_TEXT_APPOINTMENT_CONNECTED_TO_RESERVATION = FindStringInDictionary(languageDictionary, "textMessageBoxShowAppoinmentConnectedToReservation", Language.Ru);
            MESSAGE_BOX_BODY_TEXT_ERROR_RESPONSE_SUCCESS_AND_FAIL_IS_NULL = FindStringInDictionary(languageDictionary, "MESSAGE_BOX_BODY_TEXT_ERROR_RESPONSE_SUCCESS_AND_FAIL_IS_NULL", Language.Ru);
            MESSAGE_BOX_BODY_TEXT_QUESTION_ASSIGN_DPA = FindStringInDictionary(languageDictionary, "textMessageBoxShowQAssignDPA", Language.Ru);
            MESSAGE_BOX_BODY_TEXT_SERVER_ANSWER_DPA_SIGNED_SUCCESSFULLY = FindStringInDictionary(languageDictionary, "textMessageBoxShowMessageDPAAssignIsOk", Language.Ru);
            MESSAGE_BOX_BODY_TEXT_QUESTION_REMOVE_RESERVATION = FindStringInDictionary(languageDictionary, "MESSAGE_BOX_BODY_TEXT_QUESTION_REMOVE_RESERVATION", Language.Ru);
            MESSAGE_BOX_BODY_TEXT_QUESTION_CHANGE_RESERVATION_TIME = FindStringInDictionary(languageDictionary, "MESSAGE_BOX_BODY_TEXT_QUESTION_CHANGE_RESERVATION_TIME", Language.Ru);

            MESSAGE_BOX_BODY_TEXT_BOOKING_TIME_EXCEEDED = FindStringInDictionary(languageDictionary, "MESSAGE_BOX_BODY_TEXT_BOOKING_TIME_EXCEEDED", Language.Ru);
            MESSAGE_BOX_BODY_TEXT_BOOKING_TIME_IS_TOO_SHORT = FindStringInDictionary(languageDictionary, "MESSAGE_BOX_BODY_TEXT_BOOKING_TIME_IS_TOO_SHORT", Language.Ru);
            MESSAGE_BOX_BODY_TEXT_THE_END_TIME_OF_THE_BOOKING_IS_GREATER_THAN_THE_ALLOWED_END_TIME_OF_THE_BOOKING = FindStringInDictionary(languageDictionary, "MESSAGE_BOX_BODY_TEXT_THE_END_TIME_OF_THE_BOOKING_IS_GREATER_THAN_THE_ALLOWED_END_TIME_OF_THE_BOOKING", Language.Ru);
            MESSAGE_BOX_BODY_TEXT_BOOKING_PARKING_LOT_CAR_NOT_SELECTED = FindStringInDictionary(languageDictionary, "MESSAGE_BOX_BODY_TEXT_BOOKING_PARKING_LOT_CAR_NOT_SELECTED", Language.Ru);
            // Appointment subjects use their own names as keys, while the two appointment body
            // texts below come from textAppointment* keys.
            APPOINTMENT_SUBJECT_WORKPLACE_RESERVATION = FindStringInDictionary(languageDictionary, "APPOINTMENT_SUBJECT_WORKPLACE_RESERVATION", Language.Ru);
            APPOINTMENT_SUBJECT_PARKING_LOT_RESERVATION = FindStringInDictionary(languageDictionary, "APPOINTMENT_SUBJECT_PARKING_LOT_RESERVATION", Language.Ru);
            APPOINTMENT_SUBJECT_ROOM_RESERVATION = FindStringInDictionary(languageDictionary, "APPOINTMENT_SUBJECT_ROOM_RESERVATION", Language.Ru);
            APPOINTMENT_BODY_TEXT_BUILDING = FindStringInDictionary(languageDictionary, "textAppointmentLocationBuilding", Language.Ru);
            APPOINTMENT_BODY_TEXT_INFORMS_YOU_HAVE_RESERVATION = FindStringInDictionary(languageDictionary, "textAppointmentBodySayInfoGoodBooking", Language.Ru);

            // The first four ribbon labels use text* keys; the last four use their own names.
            RIBBON_ICON_LABEL_CREATE_RESERVATION = FindStringInDictionary(languageDictionary, "textCreateWorplaceReservation", Language.Ru);
            RIBBON_ICON_LABEL_LOGOUT = FindStringInDictionary(languageDictionary, "textLogOut", Language.Ru);
            RIBBON_ICON_LABEL_LOGIN = FindStringInDictionary(languageDictionary, "textLogIn", Language.Ru);
            RIBBON_ICON_LABEL_EVENT_SYNCHRONIZATION = FindStringInDictionary(languageDictionary, "textLoadWorkplaceReservation", Language.Ru);
            RIBBON_ICON_LABEL_DPA = FindStringInDictionary(languageDictionary, "RIBBON_ICON_LABEL_DPA", Language.Ru);
            RIBBON_ICON_LABEL_HELP = FindStringInDictionary(languageDictionary, "RIBBON_ICON_LABEL_HELP", Language.Ru);
            RIBBON_ICON_LABEL_UPDATE = FindStringInDictionary(languageDictionary, "RIBBON_ICON_LABEL_UPDATE", Language.Ru);
            RIBBON_ICON_LABEL_VERSION = FindStringInDictionary(languageDictionary, "RIBBON_ICON_LABEL_VERSION", Language.Ru);

            FORM_BOOKING_LABEL_CHOOSE_BUILDING_FLOOR_TEXT_CHOOSE_BUILDING = FindStringInDictionary(languageDictionary, "FORM_BOOKING_LABEL_CHOOSE_BUILDING_FLOOR_TEXT_CHOOSE_BUILDING", Language.Ru);
            FORM_BOOKING_LABEL_CHOOSE_BUILDING_FLOOR_TEXT_CHOOSE_FLOOR = FindStringInDictionary(languageDictionary, "FORM_BOOKING_LABEL_CHOOSE_BUILDING_FLOOR_TEXT_CHOOSE_FLOOR", Language.Ru);

            // Type display names, filled from keys equal to their names.
            TYPE_WORKPLACE_DEFAULT = FindStringInDictionary(languageDictionary, "TYPE_WORKPLACE_DEFAULT", Language.Ru);
            TYPE_WORKPLACE_COMPLEMENTARY = FindStringInDictionary(languageDictionary, "TYPE_WORKPLACE_COMPLEMENTARY", Language.Ru);
            TYPE_PARKING_LOT = FindStringInDictionary(languageDictionary, "TYPE_PARKING_LOT", Language.Ru);
            TYPE_LOCKER = FindStringInDictionary(languageDictionary, "TYPE_LOCKER", Language.Ru);
            TYPE_RESERVATION_ROOM = FindStringInDictionary(languageDictionary, "TYPE_RESERVATION_ROOM", Language.Ru);

            // About-box assignments are independent of each other, so a missing key affects only
            // its own field.
            ABOUT_BOX_STRING_01 = FindStringInDictionary(languageDictionary, "ABOUT_BOX_STRING_01", Language.Ru);
            ABOUT_BOX_STRING_02 = FindStringInDictionary(languageDictionary, "ABOUT_BOX_STRING_02", Language.Ru);
            ABOUT_BOX_STRING_03 = FindStringInDictionary(languageDictionary, "ABOUT_BOX_STRING_03", Language.Ru);
            ABOUT_BOX_STRING_04 = FindStringInDictionary(languageDictionary, "ABOUT_BOX_STRING_04", Language.Ru);
            ABOUT_BOX_STRING_05 = FindStringInDictionary(languageDictionary, "ABOUT_BOX_STRING_05", Language.Ru);
            ABOUT_BOX_STRING_06 = FindStringInDictionary(languageDictionary, "ABOUT_BOX_STRING_06", Language.Ru);
            ABOUT_BOX_STRING_07 = FindStringInDictionary(languageDictionary, "ABOUT_BOX_STRING_07", Language.Ru);
            ABOUT_BOX_STRING_08 = FindStringInDictionary(languageDictionary, "ABOUT_BOX_STRING_08", Language.Ru);
            ABOUT_BOX_STRING_09 = FindStringInDictionary(languageDictionary, "ABOUT_BOX_STRING_09", Language.Ru);
            ABOUT_BOX_STRING_10 = FindStringInDictionary(languageDictionary, "ABOUT_BOX_STRING_10", Language.Ru);
            ABOUT_BOX_STRING_11 = FindStringInDictionary(languageDictionary, "ABOUT_BOX_STRING_11", Language.Ru);
            ABOUT_BOX_STRING_12 = FindStringInDictionary(languageDictionary, "ABOUT_BOX_STRING_12", Language.Ru);
            // Last lookup. After it, every field assigned in this method holds text from the
            // chosen column.
            ABOUT_BOX_MESSAGE_SERVER_NOT_CONNECTED = FindStringInDictionary(languageDictionary, "ABOUT_BOX_MESSAGE_SERVER_NOT_CONNECTED", Language.Ru);

            // Returns the list it built, so a caller can run FindStringInDictionary on the same
            // entries with the other language flag without rebuilding it.
            return languageDictionary;

        }

        /// <summary>
        /// Поиск по словарю с учетом выбранного языка
        /// </summary>
        public string FindStringInDictionary(List<DictionaryItem> languageDictionary, string name, bool isRu)
        {
            // List.Find scans from index 0 and returns the first entry whose NAME equals the key,
            // or null when none matches. String.Equals here is ordinal and case-sensitive, so
            // "labelwelcome" does not match "labelWelcome".
            DictionaryItem item = languageDictionary.Find(dictionaryItem => dictionaryItem.NAME.Equals(name));
            if (item != null) {
                // True picks the Russian column and false the English one. The value is returned
                // as stored, including any trailing spaces.
                return isRu ? item.RU : item.ENG;
            }
            // A missing key returns this fixed English text rather than throwing, whatever the
            // language flag. A mistyped key therefore shows up as visible text in whatever field
            // receives it.
            return "not found";
        }
    }

}
