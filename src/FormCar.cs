/*
 * Modal picker that lets the user choose one vehicle and then exposes its id. SetVehicles fills
 * the combo box with CarInfo items and preselects the first one. The owner-draw handler renders
 * each item as the plate label, the plate and the name. Committing a choice records its id and
 * closes the form, and every close records the current selection again, so GetCarId should be read
 * after the form has closed.
 */
using OutlookAddIn2.Properties;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

namespace OutlookAddIn2
{
    public class FormCar : Form
    {
        private Panel panelM;        
        private ComboBox comboBoxVehicle;

        /// <summary>
        /// Replaced only by a non-null argument to SetVehicles, so a null call reuses the previous
        /// list.
        /// </summary>
        private List<AvailableVehicle> _vehicles = new List<AvailableVehicle>();
        /// <summary>
        /// -5000 is returned while no id has been recorded, and again whenever nothing is selected.
        /// </summary>
        private int _carId = -5000;
        private System.ComponentModel.IContainer components = null;

        public FormCar()
        {
            InitializeComponent();
            comboBoxVehicle.DrawMode = DrawMode.OwnerDrawVariable;
            comboBoxVehicle.DrawItem += ComboBoxVehicle_DrawItem;
        }

        public void SetVehicles (List<AvailableVehicle> availableVehicles)
        {
            Text = LocalizationTools.FORM_CAR_TITLE;

            if (availableVehicles != null)
                _vehicles = availableVehicles;

            comboBoxVehicle.Items.Clear();

            // An empty list leaves the box with no items and no selection, so closing yields
            // -5000.
            if (_vehicles == null || (_vehicles.Count <= 0 ))
                return;
            foreach (AvailableVehicle av in _vehicles)
            {
                comboBoxVehicle.Items.Add(new CarInfo() { id = av.id, plate = av.plate, name = av.name });
            }
            comboBoxVehicle.SelectedIndex = 0; //это чтобы по умолчанию первый был выбран
            comboBoxVehicle.Refresh();
        }

        public int GetCarId()
        {
            return _carId;
        }

        private void ComboBoxVehicle_DrawItem(object sender, DrawItemEventArgs e)
        {           
            e.DrawBackground();
            // The index is negative when there is no item to draw, for example with an empty list;
            // only the background is painted then.
            if (e.Index < 0)
                return;
            Brush brush = Brushes.Black;               
            e.Graphics.DrawString(LocalizationTools.FORM_CAR_PLATE + " " + ((CarInfo)comboBoxVehicle.Items[e.Index]).plate + ", " + ((CarInfo)comboBoxVehicle.Items[e.Index]).name, e.Font, brush, e.Bounds, StringFormat.GenericDefault);
            e.DrawFocusRectangle();
        }

        //обработка события закрытия формы
        private void FormCar_FormClosed(object sender, FormClosedEventArgs e)
        {
            // Closing without a committed choice still returns the preselected first vehicle's id.
            if (comboBoxVehicle.SelectedItem != null)
                _carId = ((CarInfo)comboBoxVehicle.SelectedItem).id;
            else
                _carId = -5000; //значит провайдерских вообще нет
        }

        //обработка события выбора значений из комбо бокса формы
        private void ComboBoxVehicle_SelectionChangeCommitted(object sender, EventArgs e)
        {
            if (comboBoxVehicle.SelectedItem != null)
                _carId = ((CarInfo)comboBoxVehicle.SelectedItem).id;
            else
                _carId = -5000; //значит провайдерских вообще нет
            Close();
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            panelM = new Panel();
            comboBoxVehicle = new ComboBox();
            panelM.SuspendLayout();
            SuspendLayout();
            // 
            // panelM
            // 
            panelM.AutoSizeMode = AutoSizeMode.GrowAndShrink;
            panelM.BackColor = SystemColors.Control;
            panelM.Controls.Add(comboBoxVehicle);
            panelM.Location = new Point(0, 0);
            panelM.Margin = new Padding(0);
            panelM.Name = "panelM";
            panelM.Padding = new Padding(7);
            panelM.Size = new Size(511, 43);
            panelM.TabIndex = 3;
            // 
            // comboBoxVehicle
            // 
            comboBoxVehicle.BackColor = SystemColors.Window;
            comboBoxVehicle.DropDownStyle = ComboBoxStyle.DropDownList;
            comboBoxVehicle.DropDownWidth = 285;
            comboBoxVehicle.FlatStyle = FlatStyle.System;
            comboBoxVehicle.Font = new Font("Microsoft Sans Serif", 10.8F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(204)));
            comboBoxVehicle.ForeColor = SystemColors.ControlText;
            comboBoxVehicle.FormattingEnabled = true;
            comboBoxVehicle.Location = new Point(7, 9);
            comboBoxVehicle.Margin = new Padding(0);
            comboBoxVehicle.Name = "comboBoxVehicle";
            comboBoxVehicle.Size = new Size(496, 25);
            comboBoxVehicle.TabIndex = 20;
            comboBoxVehicle.SelectionChangeCommitted += new EventHandler(ComboBoxVehicle_SelectionChangeCommitted);
            // 
            // FormCar
            // 
            AutoScaleDimensions = new SizeF(6F, 13F);
            AutoScaleMode = AutoScaleMode.Font;
            AutoSize = true;
            AutoSizeMode = AutoSizeMode.GrowAndShrink;
            ClientSize = new Size(511, 43);
            Controls.Add(panelM);
            MaximizeBox = false;
            MinimizeBox = false;
            Name = "FormCar";
            ShowIcon = false;
            ShowInTaskbar = false;
            StartPosition = FormStartPosition.CenterScreen;
            FormClosed += new FormClosedEventHandler(FormCar_FormClosed);
            panelM.ResumeLayout(false);
            ResumeLayout(false);
        }
    }
}
