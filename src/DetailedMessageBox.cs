/*
 * Shows a modal message dialog and, when the settings allow it, lets the user email technical
 * support about it. ShowMessage first asks RestPost for the support contact. It then stores the
 * message, location, status code and server response in public static fields, builds the form,
 * picks its title and shows it. The mailto link handler later reads those statics through
 * CreateSupportInfo, so the link reports whatever the latest ShowMessage call stored. The link is
 * visible only when sending is allowed and the final title is the error subject.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace OutlookAddIn2
{
    /// <summary>
    /// Форма сообщения пользователю об ошибке/информации.
    /// Позволяет направить обращение в службу технической поддержки.
    /// </summary>
    public class DetailedMessageBox : Form
    {
        /// <summary>
        /// Тело ошибки/информации пользователю (для отправки обращения).
        /// </summary>
        public static string STRING_BODY;

        /// <summary>
        /// Место где возникла ошибка/информация (для отправки обращения).
        /// </summary>
        public static string STRING_WHERE_IT_HAPPEN;

        /// <summary>
        /// Ответ сервера (для отправки обращения).
        /// </summary>
        public static string STRING_RESPONSE;

        /// <summary>
        /// Код статуса ответа (для отправки обращения).
        /// </summary>
        public static int INT_RESPONSE_ID;

        /// <summary>
        /// Email к которому мы будем добавлять те данные, что нужны для обращения и прикреплять к запросу.
        /// </summary>
        public static string STRING_SUPPORT_EMAIL;

        private const string StringSupportDefaultEmail = "support@vendor.example";
        private const string StringEndLine = "\r\n";

        private LinkLabel linkLabelSendEmail;
        private TextBox textBoxBody;
        private TextBox textBoxWhereItHappen;
        private Button buttonClose;
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Конструктор.
        /// </summary>
        public DetailedMessageBox()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Быстрый вызов формы.
        /// </summary>
        public static void ShowMessage(string body, string subject, string whereItHappen, int failResponseId, string response)
        {
            // Normalized so that the Contains("500") check below never runs on a null response.
            if (response == null) response = string.Empty;

            string stringSupportContacts = string.Empty;
            RestPost restPost = new RestPost();
            PostGetSuccessResponseOutlookPluginGetSupportContacts outlookPluginGetSupportContactsRoot = new PostGetSuccessResponseOutlookPluginGetSupportContacts();
            PostFAILURERoot failResponse = new PostFAILURERoot();
            // The support contact is fetched on every call, before the form exists;
            // stringSupportContacts is filled by reference and becomes the mailto recipient.
            restPost.GetOutlookPluginGetSupportContacts(ref outlookPluginGetSupportContactsRoot, ref failResponse, ref stringSupportContacts);
            STRING_SUPPORT_EMAIL = stringSupportContacts;

            //формируем форму
            DetailedMessageBox formDetailedMessageBox = new DetailedMessageBox();
            formDetailedMessageBox.linkLabelSendEmail.Text = LocalizationTools.LINK_LABEL_SEND_EMAIL_TEXT;
            // Each value goes both to its control and to its static field, so the link handler can
            // rebuild the report while the dialog is open.
            formDetailedMessageBox.textBoxBody.Text = STRING_BODY = body;
            formDetailedMessageBox.textBoxWhereItHappen.Text = STRING_WHERE_IT_HAPPEN = whereItHappen;
            INT_RESPONSE_ID = failResponseId;
            STRING_RESPONSE = response;
            formDetailedMessageBox.Text = subject;

            //если ошибка 500/404 - подправляем;
            if (failResponseId == 404)
            {
                // A 404 status replaces the caller's subject with the error title, which makes the
                // send link eligible below.
                formDetailedMessageBox.Text = LocalizationTools.MESSAGE_BOX_SUBJECT_ERROR;
            }
            else if (STRING_RESPONSE.Contains("500"))
            {
                // Checked only for non-404 statuses: for example, status 500 with a response
                // containing "500" gets the information title, so the send link stays hidden.
                formDetailedMessageBox.Text = LocalizationTools.MESSAGE_BOX_SUBJECT_INFORMATION;
            }

            //это для того чтобы можно было управлять через настройки возможностью пользователю отправлять обращения
            if (Properties.Settings.Default.IsUserAllowedSendMailToTechnicalSupport && formDetailedMessageBox.Text.Equals(LocalizationTools.MESSAGE_BOX_SUBJECT_ERROR))
                formDetailedMessageBox.linkLabelSendEmail.Visible = true; else
                formDetailedMessageBox.linkLabelSendEmail.Visible = false;

            formDetailedMessageBox.Focus();
            // Blocks until the user closes the dialog; only after that is the form disposed.
            formDetailedMessageBox.ShowDialog();
            formDetailedMessageBox.Dispose();
        }

        /// <summary>
        /// Builds the mailto body. Lines are joined with CR LF: place, message, then the mail,
        /// locale and server settings, then the server response, which has no trailing break.
        /// The link handler URL-encodes the whole body.
        /// </summary>
        private static string CreateSupportInfo()
        {
            //собираем лог
            string supportInfo = STRING_WHERE_IT_HAPPEN + StringEndLine + 
                STRING_BODY + StringEndLine;

            //собираем тело email
            supportInfo += Properties.Settings.Default.defaultMail + StringEndLine;
            supportInfo += Properties.Settings.Default.defaultLocale + StringEndLine;
            supportInfo += Properties.Settings.Default.defaultUrlServer + StringEndLine;
            supportInfo += STRING_RESPONSE;
            return supportInfo;
        }

        /// <summary>
        /// Builds the report from the statics and opens a mailto URI: the recipient from
        /// STRING_SUPPORT_EMAIL, a subject carrying today's date, and the escaped body, where each
        /// CR LF becomes %0D%0A.
        /// </summary>
        private void LinkLabelSendEmail_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            string supportInfo = CreateSupportInfo();
            string supportEmail = STRING_SUPPORT_EMAIL;//будем работать с именем эмэйла в списке контактов

            RibbonContextMenu.OpenLink("mailto:" + supportEmail +
                "?subject=Ошибка " + DateTime.Today.ToString() +
                "&body=" + Uri.EscapeDataString(supportInfo));
        }

        private void Form_Load(object sender, EventArgs e)
        {
        }

        private void ButtonClose_Click(object sender, EventArgs e)
        {
            // Closing ends the modal loop, so ShowMessage resumes and disposes the form.
            Close();
        }

        protected override void Dispose(bool disposing)
        {
            // The designer container is disposed only when it exists and only during explicit
            // disposal.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            linkLabelSendEmail = new LinkLabel();
            textBoxBody = new TextBox();
            textBoxWhereItHappen = new TextBox();
            buttonClose = new Button();
            SuspendLayout();
            // 
            // linkLabelSendEmail
            // 
            linkLabelSendEmail.Font = new Font("Microsoft Sans Serif", 7.8F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(204)));
            linkLabelSendEmail.LinkColor = Color.Black;
            linkLabelSendEmail.Location = new Point(9, 74);
            linkLabelSendEmail.Name = "linkLabelSendEmail";
            linkLabelSendEmail.Size = new Size(383, 23);
            linkLabelSendEmail.TabIndex = 4;
            linkLabelSendEmail.TabStop = true;
            linkLabelSendEmail.Text = "Направить письмо в службу технической поддержки";
            linkLabelSendEmail.TextAlign = ContentAlignment.MiddleCenter;
            linkLabelSendEmail.LinkClicked += new LinkLabelLinkClickedEventHandler(LinkLabelSendEmail_LinkClicked);
            // 
            // textBoxBody
            // 
            textBoxBody.BorderStyle = BorderStyle.None;
            textBoxBody.Location = new Point(12, 12);
            textBoxBody.Multiline = true;
            textBoxBody.Name = "textBoxBody";
            textBoxBody.ReadOnly = true;
            textBoxBody.Size = new Size(570, 51);
            textBoxBody.TabIndex = 6;
            textBoxBody.TabStop = false;
            textBoxBody.TextAlign = HorizontalAlignment.Center;
            // 
            // textBoxWhereItHappen
            // 
            textBoxWhereItHappen.Location = new Point(513, 74);
            textBoxWhereItHappen.Multiline = true;
            textBoxWhereItHappen.Name = "textBoxWhereItHappen";
            textBoxWhereItHappen.ReadOnly = true;
            textBoxWhereItHappen.Size = new Size(69, 27);
            textBoxWhereItHappen.TabIndex = 7;
            textBoxWhereItHappen.Visible = false;
            // 
            // buttonClose
            // 
            buttonClose.Location = new Point(212, 64);
            buttonClose.Name = "buttonClose";
            buttonClose.Size = new Size(180, 33);
            buttonClose.TabIndex = 8;
            buttonClose.Text = "OK";
            buttonClose.UseVisualStyleBackColor = true;
            buttonClose.Click += new EventHandler(ButtonClose_Click);
            // 
            // DetailedMessageBox
            // 
            AutoScaleDimensions = new SizeF(8F, 16F);
            AutoScaleMode = AutoScaleMode.Font;
            AutoSizeMode = AutoSizeMode.GrowAndShrink;
            ClientSize = new Size(593, 113);
            Controls.Add(buttonClose);
            Controls.Add(textBoxWhereItHappen);
            Controls.Add(textBoxBody);
            Controls.Add(linkLabelSendEmail);
            FormBorderStyle = FormBorderStyle.FixedDialog;
            MaximizeBox = false;
            MinimizeBox = false;
            Name = "DetailedMessageBox";
            StartPosition = FormStartPosition.CenterScreen;
            Load += new EventHandler(Form_Load);
            ResumeLayout(false);
            PerformLayout();
        }
    }
}
