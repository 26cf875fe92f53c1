/*
 * Runs a booking dialog. On load it fetches tags and offices. Choosing an office resets the floors
 * and, unless the caller fixed them, the times; choosing a floor loads its plan image. Every
 * change of floor, time, type or checked tags requests available objects and filters them locally
 * into listBoxObjects, whose rows match _objects by index. The booking button checks the times
 * against office hours, sends the matching reservation request, adds a calendar entry carrying the
 * reservation id and closes with DialogResult.OK. _isFilling suppresses refreshes while controls
 * are filled from code.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Windows.Forms;

namespace OutlookAddIn2
{
    /// <summary>
    /// Бронирование рабочего места, парковочного места или переговорной: офис, этаж, время,
    /// тип и теги выбирают свободный объект, кнопка бронирует его и добавляет запись в календарь.
    /// </summary>
    public class FormBooking : Form
    {
        private TableLayoutPanel tableLayoutPanel;
        private Label labelBuilding;
        private ComboBox comboBoxBuilding;
        private Label labelFloor;
        private ComboBox comboBoxFloor;
        private Label labelFrom;
        private DateTimePicker dateTimePickerFrom;
        private Label labelTo;
        private DateTimePicker dateTimePickerTo;
        private Label labelType;
        private ComboBox comboBoxType;
        private Label labelTags;
        private CheckedListBox checkedListBoxTags;
        private Label labelChooseObject;
        private ListBox listBoxObjects;
        private Label labelEquipment;
        private PictureBox pictureBoxFloorMap;
        private Button buttonBooking;
        private ToolTip toolTip;
        private System.ComponentModel.IContainer components = null;

        // Индексы списка типов объектов бронирования
        private const int TypeWorkplaceDefault = 0, TypeWorkplaceComplementary = 1, TypeParkingLot = 2, TypeRoom = 3;

        /// <summary>
        /// _buildings and _tags are indexed by the positions of the comboBoxBuilding and
        /// checkedListBoxTags items, so each must stay in step with its control's item list.
        /// </summary>
        private List<Building> _buildings = new List<Building>();
        private List<Tag> _tags = new List<Tag>();
        /// <summary>
        /// _objects holds exactly the rows shown in listBoxObjects, in the same order; when nothing
        /// is available the list box shows a placeholder row while _objects stays empty.
        /// </summary>
        private List<AvailableBookingObject> _objects = new List<AvailableBookingObject>();
        /// <summary>
        /// Holds the vehicles from the latest availability response and is passed to FormCar when a
        /// parking lot is booked.
        /// </summary>
        private List<AvailableVehicle> _vehicles = new List<AvailableVehicle>();
        private Building _building;
        private FloorMap _floorMap;
        // Пока форма заполняется, список объектов не запрашивается
        private bool _isFilling;

        /// <summary>
        /// true - время от/до задано вызывающим и не меняется на часы работы офиса.
        /// </summary>
        public bool SkipLoadBeginAndEndWorkTimeFromBuilding { get; set; }

        public FormBooking()
        {
            InitializeComponent();
            Text = LocalizationTools.FORM_BOOKING_CAPTION;
            labelBuilding.Text = LocalizationTools.LABEL_BUILDING_TEXT;
            labelFloor.Text = LocalizationTools.LABEL_FLOOR_TEXT;
            labelFrom.Text = LocalizationTools.LABEL_FROM_TEXT;
            labelTo.Text = LocalizationTools.LABEL_TO_TEXT;
            labelType.Text = LocalizationTools.LABEL_TYPE_WORKPLACE_TEXT;
            labelTags.Text = LocalizationTools.LABEL_TAGS_TEXT;
            labelChooseObject.Text = LocalizationTools.LABEL_CHOOSE_WORKPLACE_TEXT;
            labelEquipment.Text = LocalizationTools.LABEL_WORKPLACE_EQUIPMENT_TEXT;
            buttonBooking.Text = LocalizationTools.BUTTON_BOOKING_CAPTION;
            // The order of these items must match the index constants, because RefreshObjects and
            // ButtonBooking_Click switch on SelectedIndex.
            comboBoxType.Items.AddRange(new object[]
            {
                LocalizationTools.TYPE_WORKPLACE_DEFAULT,
                LocalizationTools.TYPE_WORKPLACE_COMPLEMENTARY,
                LocalizationTools.TYPE_PARKING_LOT,
                LocalizationTools.TYPE_RESERVATION_ROOM
            });
        }

        /// <summary>
        /// To keep times set here, SkipLoadBeginAndEndWorkTimeFromBuilding must also be true, since
        /// selecting an office otherwise overwrites both pickers.
        /// </summary>
        public void SetDateTimeFrom(DateTime dateTime)
        {
            dateTimePickerFrom.Value = dateTime;
        }

        public void SetDateTimeTo(DateTime dateTime)
        {
            dateTimePickerTo.Value = dateTime;
        }

        // Офисы и теги загружаются при открытии, после того как вызывающий задал время
        private void FormBooking_Load(object sender, EventArgs e)
        {
            // Selecting the default type fires Filter_Changed; the flag stops that from requesting
            // objects before any floor exists.
            _isFilling = true;
            comboBoxType.SelectedIndex = TypeWorkplaceDefault;

            var restPost = new RestPost();
            var tagsRoot = new TagsRoot();
            var successResponse = new PostGetSuccessResponse();
            var failResponse = new PostFAILURERoot();
            restPost.GetTagsDictionaryData(ref successResponse, ref failResponse, ref tagsRoot);
            // A null tags root or list becomes an empty list, so the form still opens without
            // tags.
            _tags = tagsRoot?.tags ?? new List<Tag>();
            checkedListBoxTags.Items.AddRange(_tags.Select(t => (object)t.name).ToArray());

            var buildingsRoot = new BuildingsRoot();
            var response = string.Empty;
            restPost.GetOutlookPluginGetBuildingsByTokenUuid(ref successResponse, ref failResponse, ref response, ref buildingsRoot);
            _buildings = buildingsRoot?.buildings ?? new List<Building>();
            _isFilling = false;
            if (_buildings.Count == 0)
            {
                MessageBox.Show(LocalizationTools.MESSAGE_BOX_BODY_TEXT_ERROR_NO_BUILDING_FOUND, LocalizationTools.MESSAGE_BOX_SUBJECT_ERROR);
                return;
            }
            comboBoxBuilding.Items.AddRange(_buildings.Select(b => (object)b.name).ToArray());
            // Selecting index 0 raises ComboBoxBuilding_SelectedIndexChanged, which loads the
            // floors and, through them, the objects.
            comboBoxBuilding.SelectedIndex = 0;
        }

        private void ComboBoxBuilding_SelectedIndexChanged(object sender, EventArgs e)
        {
            // The combo box items were built from _buildings in order, so the selected index
            // addresses the same office.
            _building = _buildings[comboBoxBuilding.SelectedIndex];
            toolTip.SetToolTip(comboBoxBuilding, string.Format(LocalizationTools.BUILDING_HELP_TOOLTIP, _building.beginWorkTime, _building.endWorkTime));

            // The flag keeps the picker changes below from each triggering a server request.
            _isFilling = true;
            if (!SkipLoadBeginAndEndWorkTimeFromBuilding)
            {
                // Office hours are strings parsed as TimeSpan, e.g. "09:00" and "18:00" give today
                // 09:00 to today 18:00; a string TimeSpan.Parse rejects throws here.
                dateTimePickerFrom.Value = DateTime.Today + TimeSpan.Parse(_building.beginWorkTime);
                dateTimePickerTo.Value = DateTime.Today + TimeSpan.Parse(_building.endWorkTime);
            }
            comboBoxFloor.Items.Clear();
            _floorMap = null;
            var floorMaps = _building.floorMaps ?? new List<FloorMap>();
            comboBoxFloor.Items.AddRange(floorMaps.Select(f => (object)f.name).ToArray());
            _isFilling = false;
            // Selecting the first floor loads its plan and objects; without floors RefreshObjects
            // runs directly and, with _floorMap null, only clears the list.
            if (floorMaps.Count > 0)
                comboBoxFloor.SelectedIndex = 0;
            else
                RefreshObjects();
        }

        private void ComboBoxFloor_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Floor items mirror _building.floorMaps in order, so the index picks the matching
            // floor map.
            _floorMap = _building.floorMaps[comboBoxFloor.SelectedIndex];

            // План этажа приходит в base64, пустая строка - без картинки
            var image = new RestPost().GetOutlookPluginGetFloorMapImageById(_floorMap.id);
            // The MemoryStream is left open because an Image created by Image.FromStream needs its
            // stream for the image's lifetime.
            pictureBoxFloorMap.Image = string.IsNullOrEmpty(image)
                ? null
                : Image.FromStream(new MemoryStream(Convert.FromBase64String(image)));
            RefreshObjects();
        }

        private void Filter_Changed(object sender, EventArgs e)
        {
            // The type combo box and both time pickers share this handler.
            if (!_isFilling)
                RefreshObjects();
        }

        // Отметка тега применяется после события, поэтому список обновляется позже
        private void CheckedListBoxTags_ItemCheck(object sender, ItemCheckEventArgs e)
        {
            // Inside this event CheckedIndices still holds the previous state, which is why
            // RefreshObjects is queued with BeginInvoke instead of being called.
            if (!_isFilling)
                BeginInvoke(new MethodInvoker(RefreshObjects));
        }

        // Свободные объекты выбранного типа на этаже за выбранное время, у которых есть все отмеченные теги
        private void RefreshObjects()
        {
            // The list, _objects and the equipment label are reset first, so a missing floor or a
            // failed request leaves an empty selection.
            listBoxObjects.Items.Clear();
            _objects = new List<AvailableBookingObject>();
            labelEquipment.Text = LocalizationTools.LABEL_WORKPLACE_EQUIPMENT_TEXT;
            if (_floorMap == null)
                return;

            var successResponse = new PostGetSuccessResponse();
            var failResponse = new PostFAILURERoot();
            var response = string.Empty;
            var bookingObjects = new AvailableObjectForBookingRoot();
            new RestPost().GetOutlookPluginGetAvailableBookingObjectsByTokenUuid(_floorMap.id,
                FormatDateTime(dateTimePickerFrom.Value), FormatDateTime(dateTimePickerTo.Value),
                ref successResponse, ref failResponse, ref response, ref bookingObjects);
            // A response without RESULT_SUCCESS, or with no objects root, shows the failure text,
            // its error code (0 when absent) and the raw response.
            if (successResponse?.RESULT_SUCCESS == null || bookingObjects == null)
            {
                DetailedMessageBox.ShowMessage(failResponse?.RESULT_FAILURE, LocalizationTools.MESSAGE_BOX_SUBJECT_ERROR,
                    LocalizationTools.FORM_BOOKING_GET_FREE_WORKPLACES_BY_FLOOR, failResponse?.ERROR_CODE ?? 0, response);
                return;
            }

            _vehicles = bookingObjects.vehicles;
            IEnumerable<AvailableBookingObject> objects;
            // Both workplace types come from the workplaces list and differ only by the type
            // field; any other index falls to rooms.
            switch (comboBoxType.SelectedIndex)
            {
                case TypeWorkplaceDefault:
                    objects = (bookingObjects.workplaces ?? new List<AvailableBookingObject>()).Where(o => o.type == LocalizationTools.CONST_WORKPLACE_DEFAULT);
                    break;
                case TypeWorkplaceComplementary:
                    objects = (bookingObjects.workplaces ?? new List<AvailableBookingObject>()).Where(o => o.type == LocalizationTools.CONST_WORKPLACE_COMPLEMENTARY);
                    break;
                case TypeParkingLot:
                    objects = bookingObjects.parkingLots ?? new List<AvailableBookingObject>();
                    break;
                default:
                    objects = bookingObjects.rooms ?? new List<AvailableBookingObject>();
                    break;
            }
            // Checked positions map to tag ids through _tags, whose order matches the checklist
            // items.
            var checkedTagIds = checkedListBoxTags.CheckedIndices.Cast<int>().Select(i => _tags[i].id).ToList();
            // An object passes only if its tagIds contain every checked id: with no tags checked,
            // All is true for any object; with some checked, null tagIds are dropped. Checked ids
            // {3, 7} keep {1, 3, 7} and drop {3}.
            _objects = objects.Where(o => checkedTagIds.All(id => o.tagIds != null && o.tagIds.Contains(id))).ToList();

            if (_objects.Count == 0)
                listBoxObjects.Items.Add(LocalizationTools.STRING_NO_AVAILABLE);
            else
                listBoxObjects.Items.AddRange(_objects.Select(o => (object)o.name).ToArray());
        }

        // Оснащение выбранного объекта - имена его тегов
        private void ListBoxObjects_SelectedIndexChanged(object sender, EventArgs e)
        {
            var bookingObject = GetSelectedObject();
            if (bookingObject == null)
                return;
            // Tag names follow _tags order, not the object's tagIds order; ids with no known tag
            // are skipped.
            var tagNames = _tags.Where(t => bookingObject.tagIds != null && bookingObject.tagIds.Contains(t.id)).Select(t => t.name);
            labelEquipment.Text = LocalizationTools.LABEL_WORKPLACE_EQUIPMENT_TEXT + ": " + string.Join(LocalizationTools.CommaSeparator, tagNames);
        }

        private AvailableBookingObject GetSelectedObject()
        {
            var index = listBoxObjects.SelectedIndex;
            // The bounds check turns no selection (-1) and the placeholder row into null.
            return index >= 0 && index < _objects.Count ? _objects[index] : null;
        }

        // Формат даты для сервера: смещение без двоеточия, например +0300
        private static string FormatDateTime(DateTime dateTime)
        {
            // With a four-digit year the text before the offset has 24 characters, so the sign and
            // hour digits sit at 24 to 26 and index 27 is the offset colon.
            return dateTime.ToString("yyyy-MM-dd HH:mm:ss.fff zzz").Remove(27, 1);
        }

        private static DateTime TruncateToMinutes(DateTime dateTime)
        {
            // Subtracting the ticks past the last whole minute drops seconds and fractions, e.g.
            // 10:15:42.500 becomes 10:15:00.000.
            return dateTime.AddTicks(-(dateTime.Ticks % TimeSpan.TicksPerMinute));
        }

        private void ButtonBooking_Click(object sender, EventArgs e)
        {
            var bookingObject = GetSelectedObject();
            if (_building == null || _floorMap == null || bookingObject == null)
                return;

            // Times are cut to whole minutes before checking, so stray seconds reach neither the
            // server nor the calendar.
            var dateFrom = TruncateToMinutes(dateTimePickerFrom.Value);
            var dateTo = TruncateToMinutes(dateTimePickerTo.Value);
            // With hours 09:00 to 18:00: an end at or before the start fails the first check, an
            // end after 18:00 on the start's day fails the second, and 07:00 to 17:00, a 10-hour
            // span, fails the third.
            var beginWorkTime = TimeSpan.Parse(_building.beginWorkTime);
            var endWorkTime = TimeSpan.Parse(_building.endWorkTime);
            // Время брони проверяется по часам работы офиса
            if (dateTo <= dateFrom)
            {
                MessageBox.Show(LocalizationTools.MESSAGE_BOX_BODY_TEXT_BOOKING_TIME_IS_TOO_SHORT, LocalizationTools.MESSAGE_BOX_SUBJECT_ERROR);
                return;
            }
            if (dateTo > dateFrom.Date + endWorkTime)
            {
                MessageBox.Show(LocalizationTools.MESSAGE_BOX_BODY_TEXT_THE_END_TIME_OF_THE_BOOKING_IS_GREATER_THAN_THE_ALLOWED_END_TIME_OF_THE_BOOKING, LocalizationTools.MESSAGE_BOX_SUBJECT_ERROR);
                return;
            }
            if (dateTo - dateFrom > endWorkTime - beginWorkTime)
            {
                MessageBox.Show(LocalizationTools.MESSAGE_BOX_BODY_TEXT_BOOKING_TIME_EXCEEDED, LocalizationTools.MESSAGE_BOX_SUBJECT_ERROR);
                return;
            }
            if (MessageBox.Show(LocalizationTools.MESSAGE_BOX_BODY_TEXT_QUESTION_CREATE_RESERVATION, LocalizationTools.MESSAGE_BOX_SUBJECT_CONFIRM,
                    MessageBoxButtons.YesNo, MessageBoxIcon.Question) != DialogResult.Yes)
                return;

            var restPost = new RestPost();
            var successResponse = new PostObjectReservationSuccessResponse();
            var failResponse = new PostFAILURERootShort();
            var response = string.Empty;
            string appointmentSubject;
            TypeBookingObject typeBookingObject;
            switch (comboBoxType.SelectedIndex)
            {
                case TypeParkingLot:
                    // Машину выбирают в FormCar; -5000 - бронь без машины
                    int carId;
                    // FormCar is shown modally and disposed after its chosen car id is read.
                    using (var formCar = new FormCar())
                    {
                        formCar.SetVehicles(_vehicles);
                        formCar.ShowDialog();
                        carId = formCar.GetCarId();
                    }
                    restPost.PutParkingLotReservation(bookingObject.id, carId, dateFrom, dateTo, ref successResponse, ref failResponse, ref response);
                    appointmentSubject = LocalizationTools.APPOINTMENT_SUBJECT_PARKING_LOT_RESERVATION;
                    typeBookingObject = TypeBookingObject.ParkingLot;
                    break;
                case TypeRoom:
                    restPost.PutRoomReservation(bookingObject.id, LocalizationTools.APPOINTMENT_SUBJECT_ROOM_RESERVATION, dateFrom, dateTo, ref successResponse, ref failResponse, ref response);
                    appointmentSubject = LocalizationTools.APPOINTMENT_SUBJECT_ROOM_RESERVATION;
                    typeBookingObject = TypeBookingObject.Room;
                    break;
                // Both workplace types use the workplace request and are stored as
                // TypeBookingObject.Workplace.
                default:
                    restPost.PutWorkplaceReservation(bookingObject.id, dateFrom, dateTo, ref successResponse, ref failResponse, ref response);
                    appointmentSubject = LocalizationTools.APPOINTMENT_SUBJECT_WORKPLACE_RESERVATION;
                    typeBookingObject = TypeBookingObject.Workplace;
                    break;
            }

            // Success needs both RESULT_SUCCESS and a reservationId, because the id links the
            // calendar entry to the server booking.
            if (successResponse?.RESULT_SUCCESS == null || successResponse.reservationId == null)
            {
                DetailedMessageBox.ShowMessage(failResponse?.RESULT_FAILURE, LocalizationTools.MESSAGE_BOX_SUBJECT_ERROR,
                    LocalizationTools.FORM_BOOKING_WORKPLACE_RESERVE, failResponse?.ERROR_CODE ?? 0, response);
                return;
            }

            // Запись в календаре такая же, как при синхронизации, и показывается пользователю
            var appointmentLocation = LocalizationTools.APPOINTMENT_BODY_TEXT_BUILDING +
                _building.name + LocalizationTools.CommaSeparator +
                _building.address + LocalizationTools.CommaSeparator +
                _floorMap.name + LocalizationTools.CommaSeparator +
                bookingObject.name;
            // The entry stores the reservation id and type as JSON in BillingInformation, which
            // later lookups by id and type match on.
            new OutlookAppointmentDaemon().AddAppointmentToOutlook(
                appointmentSubject,
                LocalizationTools.APPOINTMENT_BODY_TEXT_INFORMS_YOU_HAVE_RESERVATION + appointmentLocation,
                false,
                appointmentLocation,
                dateFrom,
                dateTo,
                successResponse.reservationId,
                null,
                typeBookingObject,
                bookingObject.name);
            // The "s" format writes local times as yyyy-MM-ddTHH:mm:ss with no offset.
            new ActionsWithAppointments().NeedShowToUser(successResponse.reservationId, dateFrom.ToString("s"), dateTo.ToString("s"));
            DialogResult = DialogResult.OK;
            Close();
        }

        protected override void Dispose(bool disposing)
        {
            // components owns the ToolTip, so disposing it releases the tooltip too.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Builds a three-column grid of labels, inputs and, spanning all nine rows of the last
        /// column, the zoomed floor plan. The type box and both pickers go to Filter_Changed, the
        /// tag list to ItemCheck and Load to FormBooking_Load.
        /// </summary>
        private void InitializeComponent()
        {
            components = new System.ComponentModel.Container();
            tableLayoutPanel = new TableLayoutPanel();
            labelBuilding = new Label();
            comboBoxBuilding = new ComboBox();
            labelFloor = new Label();
            comboBoxFloor = new ComboBox();
            labelFrom = new Label();
            dateTimePickerFrom = new DateTimePicker();
            labelTo = new Label();
            dateTimePickerTo = new DateTimePicker();
            labelType = new Label();
            comboBoxType = new ComboBox();
            labelTags = new Label();
            checkedListBoxTags = new CheckedListBox();
            labelChooseObject = new Label();
            listBoxObjects = new ListBox();
            labelEquipment = new Label();
            pictureBoxFloorMap = new PictureBox();
            buttonBooking = new Button();
            toolTip = new ToolTip(components);
            tableLayoutPanel.SuspendLayout();
            SuspendLayout();
            // 
            // tableLayoutPanel
            // 
            tableLayoutPanel.ColumnCount = 3;
            tableLayoutPanel.ColumnStyles.Add(new ColumnStyle(SizeType.Absolute, 180F));
            tableLayoutPanel.ColumnStyles.Add(new ColumnStyle(SizeType.Absolute, 300F));
            tableLayoutPanel.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 100F));
            tableLayoutPanel.Controls.Add(labelBuilding, 0, 0);
            tableLayoutPanel.Controls.Add(comboBoxBuilding, 1, 0);
            tableLayoutPanel.Controls.Add(labelFloor, 0, 1);
            tableLayoutPanel.Controls.Add(comboBoxFloor, 1, 1);
            tableLayoutPanel.Controls.Add(labelFrom, 0, 2);
            tableLayoutPanel.Controls.Add(dateTimePickerFrom, 1, 2);
            tableLayoutPanel.Controls.Add(labelTo, 0, 3);
            tableLayoutPanel.Controls.Add(dateTimePickerTo, 1, 3);
            tableLayoutPanel.Controls.Add(labelType, 0, 4);
            tableLayoutPanel.Controls.Add(comboBoxType, 1, 4);
            tableLayoutPanel.Controls.Add(labelTags, 0, 5);
            tableLayoutPanel.Controls.Add(checkedListBoxTags, 1, 5);
            tableLayoutPanel.Controls.Add(labelChooseObject, 0, 6);
            tableLayoutPanel.Controls.Add(listBoxObjects, 1, 6);
            tableLayoutPanel.Controls.Add(labelEquipment, 1, 7);
            tableLayoutPanel.Controls.Add(buttonBooking, 1, 8);
            tableLayoutPanel.Controls.Add(pictureBoxFloorMap, 2, 0);
            tableLayoutPanel.SetRowSpan(pictureBoxFloorMap, 9);
            tableLayoutPanel.Dock = DockStyle.Fill;
            tableLayoutPanel.Name = "tableLayoutPanel";
            tableLayoutPanel.Padding = new Padding(7);
            tableLayoutPanel.RowCount = 9;
            // 
            // comboBoxBuilding, comboBoxFloor, comboBoxType
            // 
            foreach (var comboBox in new[] { comboBoxBuilding, comboBoxFloor, comboBoxType })
            {
                comboBox.DropDownStyle = ComboBoxStyle.DropDownList;
                comboBox.Dock = DockStyle.Fill;
            }
            comboBoxBuilding.Name = "comboBoxBuilding";
            comboBoxBuilding.SelectedIndexChanged += new EventHandler(ComboBoxBuilding_SelectedIndexChanged);
            comboBoxFloor.Name = "comboBoxFloor";
            comboBoxFloor.SelectedIndexChanged += new EventHandler(ComboBoxFloor_SelectedIndexChanged);
            comboBoxType.Name = "comboBoxType";
            comboBoxType.SelectedIndexChanged += new EventHandler(Filter_Changed);
            // 
            // dateTimePickerFrom, dateTimePickerTo
            // 
            foreach (var dateTimePicker in new[] { dateTimePickerFrom, dateTimePickerTo })
            {
                dateTimePicker.CustomFormat = "dd.MM.yyyy HH:mm";
                dateTimePicker.Dock = DockStyle.Fill;
                dateTimePicker.Format = DateTimePickerFormat.Custom;
                dateTimePicker.ValueChanged += new EventHandler(Filter_Changed);
            }
            dateTimePickerFrom.Name = "dateTimePickerFrom";
            dateTimePickerTo.Name = "dateTimePickerTo";
            // 
            // checkedListBoxTags
            // 
            checkedListBoxTags.CheckOnClick = true;
            checkedListBoxTags.Dock = DockStyle.Fill;
            checkedListBoxTags.Name = "checkedListBoxTags";
            checkedListBoxTags.Size = new Size(300, 90);
            checkedListBoxTags.ItemCheck += new ItemCheckEventHandler(CheckedListBoxTags_ItemCheck);
            // 
            // listBoxObjects
            // 
            listBoxObjects.Dock = DockStyle.Fill;
            listBoxObjects.Name = "listBoxObjects";
            listBoxObjects.Size = new Size(300, 150);
            listBoxObjects.SelectedIndexChanged += new EventHandler(ListBoxObjects_SelectedIndexChanged);
            // 
            // labels
            // 
            foreach (var label in new[] { labelBuilding, labelFloor, labelFrom, labelTo, labelType, labelTags, labelChooseObject, labelEquipment })
                label.AutoSize = true;
            labelEquipment.Name = "labelEquipment";
            // 
            // pictureBoxFloorMap
            // 
            pictureBoxFloorMap.Dock = DockStyle.Fill;
            pictureBoxFloorMap.Name = "pictureBoxFloorMap";
            pictureBoxFloorMap.SizeMode = PictureBoxSizeMode.Zoom;
            // 
            // buttonBooking
            // 
            buttonBooking.Dock = DockStyle.Fill;
            buttonBooking.Name = "buttonBooking";
            buttonBooking.Size = new Size(300, 36);
            buttonBooking.Click += new EventHandler(ButtonBooking_Click);
            // 
            // FormBooking
            // 
            AutoScaleDimensions = new SizeF(6F, 13F);
            AutoScaleMode = AutoScaleMode.Font;
            ClientSize = new Size(900, 480);
            Controls.Add(tableLayoutPanel);
            MaximizeBox = false;
            MinimizeBox = false;
            Name = "FormBooking";
            ShowIcon = false;
            ShowInTaskbar = false;
            StartPosition = FormStartPosition.CenterScreen;
            Load += new EventHandler(FormBooking_Load);
            tableLayoutPanel.ResumeLayout(false);
            tableLayoutPanel.PerformLayout();
            ResumeLayout(false);
        }
    }
}
