/*
 * Builds a fixed-size modal about box whose single label lists localized description lines, the
 * support address fetched from the server, the assembly version and the connection state, above an
 * OK button that closes it.
 */
using OutlookAddIn2.Properties;
using System.Drawing;
using System.Reflection;
using System.Windows.Forms;

namespace OutlookAddIn2
{
    /// <summary>
    /// Окно "О программе": описание модуля, адрес поддержки, версия и сервер.
    /// </summary>
    public class AboutBox : Form
    {
        private Label labelText;
        private Button buttonOk;

        public AboutBox()
        {
            InitializeComponent();
            Text = LocalizationTools.RIBBON_ICON_LABEL_VERSION;

            // Адрес поддержки берётся с сервера; без ответа строка остаётся без адреса
            var supportContacts = new PostGetSuccessResponseOutlookPluginGetSupportContacts();
            var failResponse = new PostFAILURERoot();
            var supportEmail = string.Empty;
            // The request runs inside the constructor, so the dialog appears only after the server
            // call has returned.
            new RestPost().GetOutlookPluginGetSupportContacts(ref supportContacts, ref failResponse, ref supportEmail);

            // The last line depends on LogIn.Value: the server address from settings when it is
            // true, otherwise a not-connected message.
            labelText.Text = string.Join("\n", new[]
            {
                LocalizationTools.ABOUT_BOX_STRING_01,
                LocalizationTools.ABOUT_BOX_STRING_02,
                LocalizationTools.ABOUT_BOX_STRING_03,
                LocalizationTools.ABOUT_BOX_STRING_04,
                LocalizationTools.ABOUT_BOX_STRING_05,
                LocalizationTools.ABOUT_BOX_STRING_06,
                string.Format(LocalizationTools.ABOUT_BOX_STRING_07, supportEmail),
                LocalizationTools.ABOUT_BOX_STRING_08,
                LocalizationTools.ABOUT_BOX_STRING_09,
                LocalizationTools.ABOUT_BOX_STRING_10,
                string.Format(LocalizationTools.ABOUT_BOX_STRING_11, Assembly.GetExecutingAssembly().GetName().Version),
                LogIn.Value
                    ? string.Format(LocalizationTools.ABOUT_BOX_STRING_12, Settings.Default.defaultUrlServer)
                    : LocalizationTools.ABOUT_BOX_MESSAGE_SERVER_NOT_CONNECTED
            });
        }

        /// <summary>
        /// The label is added before the button, so docking gives the button the bottom strip and
        /// the label fills the rest.
        /// </summary>
        private void InitializeComponent()
        {
            labelText = new Label();
            buttonOk = new Button();
            SuspendLayout();
            // 
            // labelText
            // 
            labelText.Dock = DockStyle.Fill;
            labelText.Name = "labelText";
            labelText.Padding = new Padding(7);
            // 
            // buttonOk
            // 
            buttonOk.DialogResult = DialogResult.OK;
            buttonOk.Dock = DockStyle.Bottom;
            buttonOk.Name = "buttonOk";
            buttonOk.Size = new Size(511, 30);
            buttonOk.Text = "OK";
            // 
            // AboutBox
            // 
            AcceptButton = buttonOk;
            ClientSize = new Size(511, 330);
            Controls.Add(labelText);
            Controls.Add(buttonOk);
            FormBorderStyle = FormBorderStyle.FixedDialog;
            MaximizeBox = false;
            MinimizeBox = false;
            Name = "AboutBox";
            ShowIcon = false;
            ShowInTaskbar = false;
            StartPosition = FormStartPosition.CenterScreen;
            ResumeLayout(false);
        }
    }
}
