namespace OutlookAddIn2
{
    using System;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.Configuration;
    using System.Diagnostics;
    using System.Drawing;
    using System.Reflection;
    using System.Threading.Tasks;
    using System.Windows.Forms;
    using Properties;

    /// <summary>
    /// This is the login window. It chooses SaaS or on-premises, requests a one-time code for the
    /// selected e-mail and checks it. SetComponentStateFor drives which controls are visible.
    /// </summary>
    public class FormLogin : Form
    {
        /// <summary>
        ///  Состояния элемента формы
        /// </summary>
        private enum ComponentStateType { Begin, AwaitingAnswer, Confirm, ConfirmDelegate, SendOtpCode, OtpCodeError }

        /// <summary>
        ///  Состояния действия элемента формы
        /// </summary>
        private enum ComponentActionStateType { Free, Busy }

        /// <summary>
        ///  Тип лицензии
        /// </summary>
        private enum FarmsLicenseType { Work, Test }

        /// <summary>
        ///  Тип подключения к сервису
        /// </summary>
        private enum ServiceConnectionType { SaaS, OnPremises }

        /// <summary>
        /// This is filled from server settings, or 300 when those are unavailable.
        /// _lifeTimeOtpCount counts down from it once per timer tick.
        /// </summary>
        private int _otpLifeTimeSeconds;

        private int _lifeTimeOtpCount;

        private readonly Microsoft.Office.Core.IRibbonUI _ribbon;

        /// <summary>
        /// Read once from isSaaS. It decides whether the domain field is shown in the Begin state.
        /// </summary>
        private readonly bool _isAppForSaaS;

        /// <summary>
        ///  Константа замены строки
        /// </summary>
        private const string StringToReplace1 = "www.",
                             StringToReplace2 = ".vendor.example",
                             StringToReplace3 = "http:/",
                             StringToReplace4 = "http://",
                             StringToReplace5 = ".vendor";

        /// <summary>
        ///  Константа ссылки при выборе варианта SaaS сервиса
        /// </summary>
        private const string LinkToSendMail = "mailto:support@vendor.example",
                             LinkToFarmsLicenseWork = "https://license.vendor.example/rest/instances/",
                             LinkToFarmsLicenseTest = "https://testlicense.vendor.example/rest/instances/",
                             LinkToAlreNix = "https://client-a.vendor.example/back/",
                             LinkToLocalhost = "http://localhost:8080/",
                             LinkToNorsavex = "https://client-b.vendor.example/back/",
                             LinkToTesting = "https://testing.vendor.example/back/",
                             StringSaaS = "SaaS",
                             StringOnPremises = "On-Premises";

        /// <summary>
        /// These are keys in the application's appSettings. A missing key reads as false or as an
        /// empty string.
        /// </summary>
        private const string
            StringAppSettingsIsSaaS = "isSaaS",
            StringAppSettingsIsAlreNix = "isAlreNix",
            StringAppSettingsIsDebug = "isDebug",
            StringAppSettingsLinkOnPremises = "LinkOnPremises",
            StringAppSettingsFarmsLicenseType = "FarmsLicenseType",
            StringAppSettingsIsUserAllowedSendMailToTechnicalSupport = "IsUserAllowedSendMailToTechnicalSupport";

        private int GetOtpLifeTimeSeconds() => _otpLifeTimeSeconds;

        private void SetOtpLifeTimeSeconds(int val) => _otpLifeTimeSeconds = val;

        private int GetLifeTimeOtpCount() => _lifeTimeOtpCount;

        private void SetLifeTimeOtpCount(int val) => _lifeTimeOtpCount = val;

        private void DecLifeTimeOtpCount() => _lifeTimeOtpCount--;

        /// <summary>
        /// Convert.ToBoolean returns false for null but throws FormatException for any text other
        /// than "true" or "false".
        /// </summary>
        private static bool GetBoolFromAppSettingsByKey(string key)
        {
            var val = ConfigurationManager.AppSettings.Get(key);
            return Convert.ToBoolean(val);
        }

        private static string GetStringFromAppSettingsByKey(string key)
        {
            var val = ConfigurationManager.AppSettings.Get(key);
            return string.IsNullOrEmpty(val) ? "" : val;
        }

        /// <summary>
        ///  отрисовка текста в поле ввода перед взаимодействием с ним
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        public void RemoveText(object sender, EventArgs e)
        {
            // Only the placeholder is cleared, so a typed value survives focus changes.
            if(textBoxDomainOrUrlServer?.Text != LocalizationTools.FORM_LOGIN_TOOLTIPTEXTBOX_TEXT_DOMAIN_OR_URL_SERVER_AIDN) return;
            if (textBoxDomainOrUrlServer != null)
                textBoxDomainOrUrlServer.Text = "";
        }

        /// <summary>
        ///  отрисовка текста в поле ввода после взаимодействия с ним
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        public void AddText(object sender, EventArgs e)
        {
            // Blank text gets the placeholder back in silver. Any other text keeps the normal
            // color.
            if (string.IsNullOrWhiteSpace(textBoxDomainOrUrlServer.Text))
            {
                textBoxDomainOrUrlServer.Text = LocalizationTools.FORM_LOGIN_TOOLTIPTEXTBOX_TEXT_DOMAIN_OR_URL_SERVER_AIDN;
                textBoxDomainOrUrlServer.ForeColor = Color.Silver;
            }
            else
            {
                textBoxDomainOrUrlServer.ForeColor = Color.FromArgb(28, 104, 140);
            }
        }

        private IContainer components = null;

        /// <summary>
        /// Конструктор
        /// </summary>
        public FormLogin(Microsoft.Office.Core.IRibbonUI ribbon)
        {
            _ribbon = ribbon;
            InitializeComponent();

            LogIn.Debug = GetBoolFromAppSettingsByKey(StringAppSettingsIsDebug);

            //Заполняем ComboBox комбинированный список строками(SaaS, On-Premises)
            ComboBoxServiceSelectorFillTypeNames();

            //Заполняем ComboBox комбинированный список строками (два варианта SaaS сервиса)
            ComboBoxServerLicenseFillNames();

            //Получаем версию плагина из AssemblyInfo.cs 
            labelVersion.Text = GetAppVersion();

            // GotFocus clears the placeholder and LostFocus restores it.
            textBoxDomainOrUrlServer.GotFocus += RemoveText;
            textBoxDomainOrUrlServer.LostFocus += AddText;

            _isAppForSaaS = GetBoolFromAppSettingsByKey(StringAppSettingsIsSaaS);
            // This must run before comboBoxServiceSelector.SelectedIndex is set below.
            // OnPremisesSetup copies defaultUrlServer into the text box, and on-premises login
            // sends that text as the server URL.
            Settings.Default.defaultUrlServer = GetStringFromAppSettingsByKey(StringAppSettingsLinkOnPremises);
            linkServer.Visible = !_isAppForSaaS;
            linkServer.Text = Settings.Default.defaultUrlServer;
            // Only the exact value "Test" selects the test license; a missing or any other value
            // means Work. The enum order matches the item order in comboBoxServerLicense.
            var licenseType = (GetStringFromAppSettingsByKey(StringAppSettingsFarmsLicenseType) == FarmsLicenseType.Test.ToString()) ? FarmsLicenseType.Test : FarmsLicenseType.Work;
            Settings.Default.IsUserAllowedSendMailToTechnicalSupport = GetBoolFromAppSettingsByKey(StringAppSettingsIsUserAllowedSendMailToTechnicalSupport);
            if(_isAppForSaaS)
            {
                labelChooseDomainName.Visible = true;
                textBoxDomainOrUrlServer.Visible = true;
                // Setting the index fires ComboBoxServiceSelector_SelectedIndexChanged, which runs
                // SaaSSetup.
                comboBoxServiceSelector.SelectedIndex = (int)ServiceConnectionType.SaaS;
                Settings.Default.defaultServiceSelection = (int)ServiceConnectionType.SaaS;
                // This fires ComboBoxServerLicense_SelectedIndexChanged, which saves the selected
                // URL.
                comboBoxServerLicense.SelectedIndex = (int)licenseType;
                textBoxDomainOrUrlServer.Text = Settings.Default.defaultDomainName;
                Settings.Default.defaultServerLicense = licenseType == FarmsLicenseType.Work ? LinkToFarmsLicenseWork : LinkToFarmsLicenseTest;
                Settings.Default.Save();

            }
            else
            {
                labelChooseDomainName.Visible = false;
                textBoxDomainOrUrlServer.Visible = false;
                // Setting the index runs OnPremisesSetup, which fills the text box from
                // defaultUrlServer.
                comboBoxServiceSelector.SelectedIndex = (int)ServiceConnectionType.OnPremises;
                Settings.Default.defaultServiceSelection = (int)ServiceConnectionType.OnPremises;
                Settings.Default.Save();
            }
            //заполнить электронную почту значением из Outlook
            PutUserEmailFromOutlookToComboBox(comboBoxEmailName);
        }

        /// <summary>
        ///  Получить версию плагина
        /// </summary>
        /// <returns>Версия плагина</returns>
        private static string GetAppVersion()
        {
            try
            {
                // On failure the version label stays blank.
                var assembly = typeof(ThisAddIn).Assembly;
                var name = assembly.GetName();
                return name.Version.ToString();
            }
            catch (Exception)
            {
                return string.Empty;
            }
        }

        private void TextBoxDomainOrUrlServer_Click(object sender, EventArgs e)
        {
        }

        private void ComboBoxServiceSelector_Click(object sender, EventArgs e)
        {
        }

        private void ComboBoxEmailName_Click(object sender, EventArgs e)
        {
        }

        private void ButtonLogin_MouseHover(Object sender, EventArgs e)
        {
        }

        /// <summary>
        ///  Заполняем ComboBox комбинированный список название службы: Рабочий, Тестовый
        /// </summary>
        private void ComboBoxServerLicenseFillNames()
        {
            if (comboBoxServerLicense == null)
            {
                return;
            }
            // Clear first, because the designer already adds the same items. Duplicates would
            // shift indexes away from the enum values.
            comboBoxServerLicense.Items.Clear();
            comboBoxServerLicense.Items.Add(LinkToFarmsLicenseWork);
            comboBoxServerLicense.Items.Add(LinkToFarmsLicenseTest);
        }

        /// <summary>
        ///  Заполняем комбо-бокс - On-Premise или SaaS
        /// </summary>
        private void ComboBoxServiceSelectorFillTypeNames()
        {
            if (comboBoxServiceSelector == null)
            {
                return;
            }
            // Clear first, because the designer already adds these items. SelectedIndex must line
            // up with ServiceConnectionType.
            comboBoxServiceSelector.Items.Clear();
            comboBoxServiceSelector.Items.Add(StringSaaS);
            comboBoxServiceSelector.Items.Add(StringOnPremises);
        }

        /// <summary>
        /// Заполняем электронную почту пользователя адресом, полученным из Outlook
        /// </summary>
        /// <param name="comboBox"></param>
        private static void PutUserEmailFromOutlookToComboBox(ComboBox comboBox)
        {
            if (comboBox == null)
            {
                return;
            }

            // This clears the designer's preset items before the Outlook addresses are added.
            comboBox.Items.Clear();
            var setIndex = 0;

            if (DataEmail.Value != null && DataEmail.Value.Count != 0)
            {
                var i = 0;
                DataEmail.Value.ForEach(
                    delegate (string email)
                    {
                        comboBox.Items.Add(email);
                        // The saved default mail is preselected. Without a match, index 0 is used.
                        if (email.Equals(Settings.Default.defaultMail)) setIndex = i;
                        i += 1;
                    });
            }

            // The index is -1 when there are no addresses, since 0 would throw on an empty list.
            comboBox.SelectedIndex = comboBox.Items.Count > 0 ? setIndex : -1;
            comboBox.Visible = true;
        }

        private void ComboBoxServerLicense_SelectedIndexChanged(object sender, EventArgs e)
        {
            //Выбор: Рабочий или Тестовый сервис
            Settings.Default.defaultServerLicense = comboBoxServerLicense.Text;
            // Item text is the license URL itself, so Text can be stored directly.
            Settings.Default.Save();
        }

        private void LinkLabel_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            //Ссылка на страницу учебных пособий
            RibbonContextMenu.OpenLink(LocalizationTools.CONST_LINK_TO_GET_HELP);
        }

        private void LinkLabelSendEmail_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            //Отправить письмо в техподдержку
            RibbonContextMenu.OpenLink(LinkToSendMail);
        }

        /// <summary>
        ///  Переключение комбо с выбранным разделом OnPremise или SaaS
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void ComboBoxServiceSelector_SelectedIndexChanged(object sender, EventArgs e)
        {
            switch (comboBoxServiceSelector.SelectedIndex)
            {
                case (int)ServiceConnectionType.SaaS:
                    SaaSSetup();
                    break;
                case (int)ServiceConnectionType.OnPremises:
                    OnPremisesSetup();
                    break;
            }
        }

        /// <summary>
        /// This is the one place that switches control visibility. SendOtpCode also starts the code
        /// request; the other states only set controls.
        /// </summary>
        private void SetComponentStateFor(ComponentStateType setState)
        {
            switch (setState)
            {
                case ComponentStateType.SendOtpCode:
                    StopOtpLife();
                    linkLabelBack.Visible = false;
                    labelChooseEmailOrEnterOtpCodeHint.Visible = true;
                    labelChooseEmailOrEnterOtpCodeHint.Text = LocalizationTools.FORM_LOGIN_TOOLTIPTEXTBOX_TEXT_COMBOBOX_EMAIL_NAME;
                    // SaaS resolves the server from the domain before asking for the code.
                    // On-premises uses the text box as the server URL and shows the waiting state
                    // first.
                    switch (comboBoxServiceSelector.SelectedIndex)
                    {
                        case (int)ServiceConnectionType.SaaS:
                            var domainName = GetDomainNameFromString(textBoxDomainOrUrlServer.Text);
                            // SaaSConnect is async void and returns to this point at its first
                            // await.
                            SaaSConnect(domainName, comboBoxEmailName.Text);
                            break;
                        case (int)ServiceConnectionType.OnPremises:
                            // With an empty URL the form stays as it is.
                            if (!string.IsNullOrEmpty(textBoxDomainOrUrlServer.Text))
                            {
                                SetComponentStateFor(ComponentStateType.AwaitingAnswer);
                                GetOtpByEmail(textBoxDomainOrUrlServer.Text, comboBoxEmailName.Text);
                            }
                            break;
                    }

                    break;

                case ComponentStateType.AwaitingAnswer:
                    textBoxDomainOrUrlServer.Visible = false;
                    labelChooseDomainName.Visible = false;
                    StopOtpLife();
                    comboBoxEmailName.Visible = true;
                    comboBoxEmailName.Enabled = false;
                    textBoxOtp.Visible = false;
                    buttonLogin.Visible = false;
                    buttonSendOtpCode.Visible = false;
                    buttonResendOtpCode.Text = LocalizationTools.FORM_LOGIN_TEXT_THE_REPLY_IS_IN_PROCESS;
                    buttonResendOtpCode.Visible = true;
                    buttonResendOtpCode.Enabled = false;
                    pictureBoxGif.Visible = true;
                    pictureBoxGif.Enabled = true;
                    linkLabelBack.Visible = false;
                    labelChooseEmailOrEnterOtpCodeHint.Visible = false;
                    break;

                case ComponentStateType.Begin:
                    // The domain field is shown again only in SaaS mode.
                    textBoxDomainOrUrlServer.Visible = _isAppForSaaS;
                    labelChooseDomainName.Visible = _isAppForSaaS;
                    StopOtpLife();
                    comboBoxEmailName.Visible = true;
                    comboBoxEmailName.Enabled = true;
                    textBoxOtp.Visible = false;
                    buttonLogin.Visible = true;
                    buttonSendOtpCode.Visible = false;
                    buttonResendOtpCode.Visible = false;
                    pictureBoxGif.Visible = false;
                    pictureBoxGif.Enabled = false;
                    linkLabelBack.Visible = false;
                    labelChooseEmailOrEnterOtpCodeHint.Visible = true;
                    labelChooseEmailOrEnterOtpCodeHint.Text = LocalizationTools.FORM_LOGIN_TOOLTIPTEXTBOX_TEXT_COMBOBOX_EMAIL_NAME;
                    break;

                case ComponentStateType.Confirm:
                    textBoxDomainOrUrlServer.Visible = false;
                    labelChooseDomainName.Visible = false;
                    comboBoxEmailName.Visible = false;
                    textBoxOtp.Visible = true;
                    textBoxOtp.Text = string.Empty;
                    buttonLogin.Visible = false;
                    buttonSendOtpCode.Visible = true;
                    buttonResendOtpCode.Text = string.Empty;
                    buttonResendOtpCode.Text = LocalizationTools.FORM_LOGIN_TEXT_SEND_AGAIN;
                    buttonResendOtpCode.Visible = true;
                    buttonResendOtpCode.Enabled = false;
                    pictureBoxGif.Visible = false;
                    pictureBoxGif.Enabled = false;
                    linkLabelBack.Visible = true;
                    labelChooseEmailOrEnterOtpCodeHint.Visible = false;
                    labelChooseEmailOrEnterOtpCodeHint.Text = LocalizationTools.FORM_LOGIN_TOOLTIP_TEXT_TEXTBOX_OTP;
                    textBoxOtp.Focus();
                    break;

                case ComponentStateType.ConfirmDelegate:
                    // Invoke works both from a background continuation and from the UI thread,
                    // where it runs the delegate directly.
                    Invoke(new MethodInvoker(() =>
                    {
                        textBoxDomainOrUrlServer.Visible = false;
                        labelChooseDomainName.Visible = false;
                        // Disabling and re-enabling restarts the timer, so the first tick comes a
                        // full second after the countdown is reset.
                        timerOtpCodeLife.Enabled = false;
                        StartOtpLife();
                        timerOtpCodeLife.Enabled = true;
                        comboBoxEmailName.Visible = false;
                        textBoxOtp.Visible = true;
                        textBoxOtp.Text = string.Empty;
                        buttonLogin.Visible = false;
                        buttonSendOtpCode.Visible = true;
                        buttonResendOtpCode.Text = string.Empty;
                        buttonResendOtpCode.Text = LocalizationTools.FORM_LOGIN_TEXT_SEND_AGAIN;
                        buttonResendOtpCode.Visible = true;
                        pictureBoxGif.Visible = false;
                        pictureBoxGif.Enabled = false;
                        linkLabelBack.Visible = true;
                        labelChooseEmailOrEnterOtpCodeHint.Visible = false;
                        labelChooseEmailOrEnterOtpCodeHint.Text = LocalizationTools.FORM_LOGIN_TOOLTIP_TEXT_TEXTBOX_OTP;
                        textBoxOtp.Focus();
                    }
                    ));
                    break;

                case ComponentStateType.OtpCodeError:
                    // Only the resend button changes; the code-entry controls stay as in Confirm.
                    Invoke(new MethodInvoker(() =>
                    {
                        buttonResendOtpCode.Visible = true;
                        buttonResendOtpCode.ForeColor = Color.Red;
                        buttonResendOtpCode.Text = LocalizationTools.FORM_LOGIN_OTP_TEXT_ERROR;
                    }
                    ));
                    break;
            }
        }

        private void ButtonLogin_Click(object sender, EventArgs e)
        {
            //попытка регистрации в нашей системе
            SetComponentStateFor(ComponentStateType.SendOtpCode);
        }

        /// <summary>
        ///  Преобразуем url в домен для передачи name в serv/license/instance
        /// </summary>
        /// <param name="text"></param>
        /// <returns></returns>
        private static string GetDomainNameFromString(string text)
        {
            // Null or one-character input gives an empty name.
            if (text == null || text.Length < 2)
                return string.Empty;

            try
            {
                // Uri needs a scheme. Plain domain text throws UriFormatException and goes to the
                // fallback below.
                var uri = new Uri(text.ToLower());
                var domain = uri.Host;

                // With a scheme, only the host is kept, without StringToReplace1 and
                // StringToReplace2.
                var list = new List<string>() { StringToReplace1, StringToReplace2 };
                list.ForEach((oldValue) =>
                {
                    domain = domain.Replace(oldValue, string.Empty);
                });

                return domain;
            }
            catch (Exception)
            {
                text = text.ToLower().Trim();

                // StringToReplace4 is removed before StringToReplace3, so no "/" is left behind.
                // StringToReplace2 goes before StringToReplace5, which is its prefix. Replace
                // removes matches anywhere in the text, not only at the ends.
                var list = new List<string>() { StringToReplace4, StringToReplace3, StringToReplace1, StringToReplace2, StringToReplace5 };
                list.ForEach((oldValue) =>
                {
                    text = text.Replace(oldValue, string.Empty);
                });
                text = text.Trim();
                return text;
            }
        }

        private void FormLogin_FormClosing(object sender, FormClosingEventArgs e)
        {
            pictureBoxGif.Visible = false;
            pictureBoxGif.Enabled = false;
        }

        private void FormLogin_Load(object sender, EventArgs e)
        {
            linkLabelBack.Text = LocalizationTools.FORM_LOGIN_LINK_LABEL_BACK_TEXT;
            labelWelcome.Text = LocalizationTools.FORM_LOGIN_LABEL_WELCOM_TEXT;
            labelInSystem.Text = LocalizationTools.FORM_LOGIN_LABEL_IN_SYSTEM_TEXT;
            labelSmartOffice.Text = LocalizationTools.FORM_LOGIN_LABEL_SMART_OFFICE_TEXT;
            buttonLogin.Text = LocalizationTools.FORM_LOGIN_BUTTON_LOGIN_TEXT;
            labelCheckIn.Text = LocalizationTools.FORM_LOGIN_LABEL_CHECK_IN_TEXT;
            buttonSendOtpCode.Text = LocalizationTools.FORM_LOGIN_BUTTON_SEND_OTP_CODE;
            labelChooseEmailOrEnterOtpCodeHint.Visible = true;
            labelChooseEmailOrEnterOtpCodeHint.Text = LocalizationTools.FORM_LOGIN_TOOLTIPTEXTBOX_TEXT_COMBOBOX_EMAIL_NAME;
            labelChooseDomainName.Text = LocalizationTools.FORM_LOGIN_TOOLTIPTEXTBOX_TEXT_DOMAIN_OR_URL_SERVER_AIDN;
            toolTip.SetToolTip(textBoxOtp, LocalizationTools.FORM_LOGIN_TOOLTIP_TEXT_TEXTBOX_OTP);
            toolTip.SetToolTip(comboBoxEmailName, LocalizationTools.FORM_LOGIN_TOOLTIPTEXTBOX_TEXT_COMBOBOX_EMAIL_NAME);
            toolTip.SetToolTip(comboBoxServiceSelector, LocalizationTools.FORM_LOGIN_TOOLTIPTEXTBOX_TEXT_COMBOBOX_SERVER_SELECTOR);
        }

        private void SaaSSetup()
        {
            toolTip.SetToolTip(textBoxDomainOrUrlServer, LocalizationTools.FORM_LOGIN_TOOLTIPTEXTBOX_TEXT_DOMAIN_OR_URL_SERVER_AIDN);
            textBoxDomainOrUrlServer.Text = Settings.Default.defaultDomainName;
        }

        /// <summary>
        /// Подключение к SaaS-сервису по доменному имени
        /// </summary>
        /// <param name="domainName"></param>
        /// <param name="mail"></param>
        private async void SaaSConnect(string domainName, string mail)
        {
            // Missing license URL, domain or mail ends the attempt without a message.
            if (string.IsNullOrEmpty(Settings.Default.defaultServerLicense) || string.IsNullOrEmpty(domainName) || string.IsNullOrEmpty(mail)) return;

            var serverUrl = string.Empty;


            var restRequest = new RestGet();
            var errorRest = new ErrorRestRoot();

            // The request runs on a pool thread. serverUrl and errorRest are read back after the
            // await.
            await Task.Run(() => restRequest.GetSaaSServerUrl(Settings.Default.defaultServerLicense, domainName, ref serverUrl, ref errorRest));

            // No URL or an error status also ends the attempt without a message.
            if (string.IsNullOrEmpty(serverUrl) || errorRest.Status) return;


            Settings.Default.defaultServiceSelection = (int)ServiceConnectionType.SaaS;
            Settings.Default.defaultDomainName = domainName;
            Settings.Default.defaultUrlServer = serverUrl;
            Settings.Default.Save();
            // Reload reads back the values just saved.
            Settings.Default.Reload();

            var email = string.Empty;
            // The mail is read from the combo on the UI thread.
            Invoke(new MethodInvoker(() =>
                {
                    email = comboBoxEmailName.Text;
                }));

            GetOtpByEmail(Settings.Default.defaultUrlServer, email);
        }

        /// <summary>
        ///  Настройка для ON-PREMISES
        /// </summary>
        private void OnPremisesSetup()
        {
            toolTip.SetToolTip(textBoxDomainOrUrlServer, LocalizationTools.FORM_LOGIN_TOOLTIPTEXTBOX_TEXT_DOMAIN_OR_URL_SERVER_AILTS);
            textBoxDomainOrUrlServer.Text = Settings.Default.defaultUrlServer;
        }

        /// <summary>
        ///  Запрос на отправку OTP-кода
        /// </summary>
        /// <param name="serverUrl"></param>
        /// <param name="mail"></param>
        private async void GetOtpByEmail(string serverUrl, string mail)
        {
            if (string.IsNullOrEmpty(mail) || string.IsNullOrEmpty(serverUrl)) return;
            // The OTP lifetime is loaded before the code is requested, so StartOtpLife in
            // ConfirmDelegate has a value.
            await Task.Run(new Action(GetSmartOfficeSettingLite));

            var response = string.Empty;
            var restPost = new RestPost();
            var successResponse = new PostGetSuccessResponse();
            var failResponse = new PostFAILURERoot();
            await Task.Run(() => restPost.GetOtpCode(serverUrl, mail, ref successResponse, ref failResponse, ref response));

            // The selection, URL and mail are saved only after a success answer.
            if (successResponse != null && !string.IsNullOrEmpty(successResponse.RESULT_SUCCESS))
            {
                //если пришел успешный ответ от сервера

                Settings.Default.defaultServiceSelection = comboBoxServiceSelector.SelectedIndex;
                Settings.Default.defaultUrlServer = serverUrl;
                Settings.Default.defaultMail = mail;
                Settings.Default.Save();
            }
            else
            {
                //если код не отправлен, показываем ошибку и возвращаемся к выбору почты
                LogIn.Value = false;
                // On failure the form goes back to e-mail selection before the details are shown.
                SetComponentStateFor(ComponentStateType.Begin);
                DetailedMessageBox.ShowMessage(failResponse.RESULT_FAILURE, LocalizationTools.MESSAGE_BOX_SUBJECT_ERROR, LocalizationTools.FORM_LOGIN_GET_TOKEN_BY_EMAIL, failResponse.ERROR_CODE, response);
                return;
            }

            // This starts the code countdown and shows the code field.
            SetComponentStateFor(ComponentStateType.ConfirmDelegate);
        }

        /// <summary>
        /// This runs on a pool thread and only sets the lifetime field.
        /// </summary>
        private void GetSmartOfficeSettingLite()
        {
            var restPost = new RestPost();
            var restData = new RestData();

            restPost.OutlookPluginGetSettings(ref restData);
            if (restData != null && restData.IsAnswerRestGood())
            {
                try
                {
                    // A different object type throws InvalidCastException and falls back to the
                    // default.
                    var postGetSuccessResponseOutlookGetSettings = (PostGetSuccessResponseOutlookGetSettings)restData.Object;
                    SetOtpLifeTimeSeconds(postGetSuccessResponseOutlookGetSettings.smsAuthCodeLifetimeSeconds);
                }
                catch
                {
                    // The default is 5 * 60 = 300 seconds.
                    SetOtpLifeTimeSeconds(5 * 60);
                }

            }

            else SetOtpLifeTimeSeconds(5 * 60);
        }


        private void FormLogin_Paint(object sender, PaintEventArgs e)
        {
            buttonLogin.Focus();
            textBoxDomainOrUrlServer.Focus();
            buttonLogin.Focus();
            // Фокус задаётся только при первой отрисовке, чтобы не мешать вводу
            Paint -= FormLogin_Paint;
        }

        private void TextBoxDomainOrUrlServer_TextChanged(object sender, EventArgs e)
        {
            textBoxDomainOrUrlServer.ForeColor = textBoxDomainOrUrlServer.Text == LocalizationTools.FORM_LOGIN_TOOLTIPTEXTBOX_TEXT_DOMAIN_OR_URL_SERVER_AIDN
                ? Color.Silver
                : Color.FromArgb(28, 104, 140);
        }

        private async void ButtonSendOtpCode_Click(object sender, EventArgs e)
        {
            // The mask "# # # #" with ExcludePromptAndLiterals makes Text the digits only, so "1 2
            // 3 4" reads "1234". Fewer than four digits is ignored.
            var otpCode = textBoxOtp.Text.Trim();
            if (otpCode.Length < 4 || otpCode == string.Empty) return;

            var response = string.Empty;
            var restPost = new RestPost();
            var successResponse = new PostGetSuccessResponse();
            var failResponse = new PostFAILURERoot();
            var task = Task.Run(() => restPost.CheckOtpCode(otpCode, ref successResponse, ref failResponse, ref response));
            await task;

            // Success is decided by LogIn.Value, not by successResponse.
            if (task.IsCompleted && LogIn.Value)
            {
                // Invalidate makes the ribbon re-read its controls after login.
                _ribbon?.Invalidate();
                Invoke(new MethodInvoker(Close));
            }
            else SetComponentStateFor(ComponentStateType.OtpCodeError);

        }

        private void ButtonResendOtpCode_Click(object sender, EventArgs e)
        {
            // The designer sets Tag to "0", which matches neither enum value, so the first click
            // passes. Busy blocks repeat clicks until the countdown sets Free.
            if (buttonResendOtpCode.Tag.Equals(ComponentActionStateType.Busy)) return;
            buttonResendOtpCode.Tag = ComponentActionStateType.Busy;
            buttonResendOtpCode.BackColor = Color.FromArgb(131, 131, 131);

            SetComponentStateFor(ComponentStateType.SendOtpCode);
        }

        private void LinkLabelBack_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            SetComponentStateFor(ComponentStateType.Begin);
        }

        private void StartOtpLife() => SetLifeTimeOtpCount(GetOtpLifeTimeSeconds());

        private void StopOtpLife() => timerOtpCodeLife.Enabled = false;

        private void TimerOtpCodeLife_Tick(object sender, EventArgs e)
        {
            // Setting Busy on every tick keeps resend blocked while the code is still valid.
            buttonResendOtpCode.Tag = ComponentActionStateType.Busy;

            DecLifeTimeOtpCount();

            buttonResendOtpCode.FlatStyle = FlatStyle.Flat;
            buttonResendOtpCode.BackColor = Color.FromArgb(131, 131, 131);
            buttonResendOtpCode.ForeColor = Color.White;

            // Remaining seconds as a TimeSpan, so 299 is 4 minutes 59 seconds.
            var span = new TimeSpan(0, 0, GetLifeTimeOtpCount());

            buttonResendOtpCode.Text = string.Format(LocalizationTools.FormLoginButtonResendOtpCodeTextFormat,
                                                        LocalizationTools.FORM_LOGIN_TEXT_SEND_AGAIN,
                                                        span.ToString(LocalizationTools.FormatIntToTimeHHSS));


            // At zero or below, the countdown stops and resend becomes available again.
            if (GetLifeTimeOtpCount() > 0) return;

            timerOtpCodeLife.Enabled = false;

            buttonResendOtpCode.Enabled = true;
            buttonResendOtpCode.Tag = ComponentActionStateType.Free;
            buttonResendOtpCode.FlatStyle = FlatStyle.Popup;
            buttonResendOtpCode.Text = LocalizationTools.FORM_LOGIN_TEXT_SEND_AGAIN;
            buttonResendOtpCode.BackColor = Color.FromArgb(28, 104, 140);
            buttonResendOtpCode.ForeColor = Color.White;
        }

        private void ButtonResendOtpCode_EnabledChanged(object sender, EventArgs e)
        {
            var button = sender as Button;
            if (button == null) return;

            button.ForeColor = Color.White;
            button.BackColor = button.Enabled
                ? Color.FromArgb(28, 104, 140)
                : Color.FromArgb(118, 118, 118);
        }

        private void ButtonResendOtpCode_Paint(object sender, PaintEventArgs e)
        {
        }

        /// <summary>
        /// Process.Start on a URL opens it with the default handler. The text is the on-premises
        /// server URL set in the constructor.
        /// </summary>
        private void LinkServer_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            Process.Start(linkServer.Text);
        }

        private void textBoxOtp_Enter(object sender, EventArgs e)
        {
        }

        private void textBoxOtp_Click(object sender, EventArgs e)
        {
            PositionCursorInMaskedTextBox(textBoxOtp);
        }

        private void PositionCursorInMaskedTextBox(MaskedTextBox mtb){

            if (mtb == null) return;

            // Prompt characters appear in Text only with IncludePromptAndLiterals. The format is
            // switched briefly to find the first empty slot, then restored. With "1" typed, the
            // raw text is "1 _ _ _" and the caret goes to index 2.
            var mask = mtb.TextMaskFormat;
            mtb.TextMaskFormat = MaskFormat.IncludePromptAndLiterals;
            var rawText = mtb.Text;
            mtb.TextMaskFormat = mask;
            var index = rawText.IndexOf(mtb.PromptChar);

            // A full mask has no prompt left, and the caret stays where it is.
            if (index <= -1) return;

            // This is deferred so the click's own caret placement runs first and is then
            // overridden.
            BeginInvoke((Action)(() => mtb.Select(index, 0)));
        }

        #region Windows Form Designer generated code
        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        ///  Методы кроме метода конструктора, не изменяйте
        ///  содержимое этого метода с помощью редактора кода.
        /// </summary>
        private void InitializeComponent()
        {
            components = new Container();
            toolTip = new ToolTip(components);
            comboBoxEmailName = new ComboBox();
            textBoxDomainOrUrlServer = new TextBox();
            comboBoxServiceSelector = new ComboBox();
            linkLabel = new LinkLabel();
            linkLabelSendEmail = new LinkLabel();
            flowLayoutPanel = new FlowLayoutPanel();
            panelLeft = new Panel();
            linkServer = new LinkLabel();
            labelVersion = new Label();
            labelSmartOffice = new Label();
            labelInSystem = new Label();
            labelWelcome = new Label();
            pictureBox_Logo = new PictureBox();
            panelRigthLogin = new Panel();
            textBoxOtp = new MaskedTextBox();
            buttonSendOtpCode = new Button();
            buttonResendOtpCode = new Button();
            buttonLogin = new Button();
            linkLabelBack = new LinkLabel();
            panelServiceSelector = new Panel();
            comboBoxServerLicense = new ComboBox();
            labelCheckIn = new Label();
            labelChooseEmailOrEnterOtpCodeHint = new Label();
            pictureBoxGif = new PictureBox();
            labelChooseDomainName = new Label();
            timerOtpCodeLife = new Timer(components);
            flowLayoutPanel.SuspendLayout();
            panelLeft.SuspendLayout();
            ((ISupportInitialize)pictureBox_Logo).BeginInit();
            panelRigthLogin.SuspendLayout();
            panelServiceSelector.SuspendLayout();
            ((ISupportInitialize)pictureBoxGif).BeginInit();
            SuspendLayout();
            // 
            // toolTip
            // 
            toolTip.IsBalloon = true;
            toolTip.ShowAlways = true;
            // 
            // comboBoxEmailName
            // 
            comboBoxEmailName.BackColor = Color.White;
            comboBoxEmailName.Font = new Font("Microsoft Sans Serif", 12F, FontStyle.Regular, GraphicsUnit.Point, 204);
            comboBoxEmailName.ForeColor = Color.FromArgb(28, 104, 140);
            comboBoxEmailName.FormattingEnabled = true;
            comboBoxEmailName.Items.AddRange(new object[] { "SaaS", "On-Premise" });
            comboBoxEmailName.Location = new System.Drawing.Point(103, 230);
            comboBoxEmailName.Margin = new Padding(0);
            comboBoxEmailName.Name = "comboBoxEmailName";
            comboBoxEmailName.Size = new System.Drawing.Size(244, 28);
            comboBoxEmailName.TabIndex = 2;
            toolTip.SetToolTip(comboBoxEmailName, "Выберите e-mail для регистрации");
            comboBoxEmailName.Click += ComboBoxEmailName_Click;
            // 
            // textBoxDomainOrUrlServer
            // 
            textBoxDomainOrUrlServer.BackColor = Color.White;
            textBoxDomainOrUrlServer.BorderStyle = BorderStyle.FixedSingle;
            textBoxDomainOrUrlServer.Font = new Font("Microsoft Sans Serif", 12F, FontStyle.Regular, GraphicsUnit.Point, 204);
            textBoxDomainOrUrlServer.ForeColor = Color.FromArgb(28, 104, 140);
            textBoxDomainOrUrlServer.Location = new System.Drawing.Point(103, 162);
            textBoxDomainOrUrlServer.Margin = new Padding(0);
            textBoxDomainOrUrlServer.Name = "textBoxDomainOrUrlServer";
            textBoxDomainOrUrlServer.Size = new System.Drawing.Size(244, 26);
            textBoxDomainOrUrlServer.TabIndex = 1;
            toolTip.SetToolTip(textBoxDomainOrUrlServer, "Введите");
            textBoxDomainOrUrlServer.Click += TextBoxDomainOrUrlServer_Click;
            textBoxDomainOrUrlServer.TextChanged += TextBoxDomainOrUrlServer_TextChanged;
            // 
            // comboBoxServiceSelector
            // 
            comboBoxServiceSelector.BackColor = Color.White;
            comboBoxServiceSelector.DropDownStyle = ComboBoxStyle.DropDownList;
            comboBoxServiceSelector.FlatStyle = FlatStyle.Flat;
            comboBoxServiceSelector.Font = new Font("Microsoft Sans Serif", 10.2F, FontStyle.Regular, GraphicsUnit.Point, 204);
            comboBoxServiceSelector.ForeColor = Color.FromArgb(28, 104, 140);
            comboBoxServiceSelector.FormattingEnabled = true;
            comboBoxServiceSelector.Items.AddRange(new object[] { "SaaS", "On-Premises" });
            comboBoxServiceSelector.Location = new System.Drawing.Point(41, 7);
            comboBoxServiceSelector.Margin = new Padding(2, 2, 2, 2);
            comboBoxServiceSelector.Name = "comboBoxServiceSelector";
            comboBoxServiceSelector.Size = new System.Drawing.Size(278, 25);
            comboBoxServiceSelector.TabIndex = 1;
            toolTip.SetToolTip(comboBoxServiceSelector, "Выберите способ регистрации в системе");
            comboBoxServiceSelector.SelectedIndexChanged += ComboBoxServiceSelector_SelectedIndexChanged;
            comboBoxServiceSelector.Click += ComboBoxServiceSelector_Click;
            // 
            // linkLabel
            // 
            linkLabel.Font = new Font("Microsoft Sans Serif", 7.8F, FontStyle.Regular, GraphicsUnit.Point, 204);
            linkLabel.LinkColor = Color.White;
            linkLabel.Location = new System.Drawing.Point(0, 363);
            linkLabel.Margin = new Padding(2, 0, 2, 0);
            linkLabel.Name = "linkLabel";
            linkLabel.Size = new System.Drawing.Size(225, 19);
            linkLabel.TabIndex = 2;
            linkLabel.TabStop = true;
            linkLabel.Text = "Help";
            linkLabel.TextAlign = ContentAlignment.MiddleCenter;
            linkLabel.LinkClicked += LinkLabel_LinkClicked;
            // 
            // linkLabelSendEmail
            // 
            linkLabelSendEmail.Font = new Font("Microsoft Sans Serif", 7.8F, FontStyle.Regular, GraphicsUnit.Point, 204);
            linkLabelSendEmail.LinkColor = Color.White;
            linkLabelSendEmail.Location = new System.Drawing.Point(0, 382);
            linkLabelSendEmail.Margin = new Padding(2, 0, 2, 0);
            linkLabelSendEmail.Name = "linkLabelSendEmail";
            linkLabelSendEmail.Size = new System.Drawing.Size(225, 19);
            linkLabelSendEmail.TabIndex = 3;
            linkLabelSendEmail.TabStop = true;
            linkLabelSendEmail.Text = "support@vendor.example";
            linkLabelSendEmail.TextAlign = ContentAlignment.MiddleCenter;
            linkLabelSendEmail.LinkClicked += LinkLabelSendEmail_LinkClicked;
            // 
            // flowLayoutPanel
            // 
            flowLayoutPanel.AutoSize = true;
            flowLayoutPanel.AutoSizeMode = AutoSizeMode.GrowAndShrink;
            flowLayoutPanel.Controls.Add(panelLeft);
            flowLayoutPanel.Controls.Add(panelRigthLogin);
            flowLayoutPanel.Dock = DockStyle.Fill;
            flowLayoutPanel.Location = new System.Drawing.Point(0, 0);
            flowLayoutPanel.Margin = new Padding(0);
            flowLayoutPanel.Name = "flowLayoutPanel";
            flowLayoutPanel.Size = new System.Drawing.Size(903, 431);
            flowLayoutPanel.TabIndex = 3;
            // 
            // panelLeft
            // 
            panelLeft.AutoSize = true;
            panelLeft.AutoSizeMode = AutoSizeMode.GrowAndShrink;
            panelLeft.BackColor = Color.FromArgb(28, 104, 140);
            panelLeft.Controls.Add(linkServer);
            panelLeft.Controls.Add(labelVersion);
            panelLeft.Controls.Add(linkLabelSendEmail);
            panelLeft.Controls.Add(linkLabel);
            panelLeft.Controls.Add(labelSmartOffice);
            panelLeft.Controls.Add(labelInSystem);
            panelLeft.Controls.Add(labelWelcome);
            panelLeft.Controls.Add(pictureBox_Logo);
            panelLeft.Dock = DockStyle.Fill;
            panelLeft.Location = new System.Drawing.Point(0, 0);
            panelLeft.Margin = new Padding(0);
            panelLeft.MaximumSize = new System.Drawing.Size(225, 431);
            panelLeft.MinimumSize = new System.Drawing.Size(225, 431);
            panelLeft.Name = "panelLeft";
            panelLeft.Size = new System.Drawing.Size(225, 431);
            panelLeft.TabIndex = 1;
            // 
            // linkServer
            // 
            linkServer.Font = new Font("Microsoft Sans Serif", 7.8F, FontStyle.Regular, GraphicsUnit.Point, 204);
            linkServer.LinkColor = Color.White;
            linkServer.Location = new System.Drawing.Point(0, 0);
            linkServer.Margin = new Padding(2, 0, 2, 0);
            linkServer.Name = "linkServer";
            linkServer.Size = new System.Drawing.Size(225, 19);
            linkServer.TabIndex = 5;
            linkServer.TabStop = true;
            linkServer.Text = "Help";
            linkServer.TextAlign = ContentAlignment.MiddleCenter;
            linkServer.LinkClicked += LinkServer_LinkClicked;
            // 
            // labelVersion
            // 
            labelVersion.Font = new Font("Microsoft Sans Serif", 8.25F, FontStyle.Regular, GraphicsUnit.Point, 204);
            labelVersion.ForeColor = Color.White;
            labelVersion.Location = new System.Drawing.Point(0, 401);
            labelVersion.Margin = new Padding(2, 0, 2, 0);
            labelVersion.Name = "labelVersion";
            labelVersion.Size = new System.Drawing.Size(225, 19);
            labelVersion.TabIndex = 4;
            labelVersion.TextAlign = ContentAlignment.MiddleCenter;
            // 
            // labelSmartOffice
            // 
            labelSmartOffice.Font = new Font("Microsoft Sans Serif", 13.8F, FontStyle.Regular, GraphicsUnit.Point, 204);
            labelSmartOffice.ForeColor = Color.White;
            labelSmartOffice.Location = new System.Drawing.Point(1, 213);
            labelSmartOffice.Margin = new Padding(2, 0, 2, 0);
            labelSmartOffice.Name = "labelSmartOffice";
            labelSmartOffice.Size = new System.Drawing.Size(220, 26);
            labelSmartOffice.TabIndex = 1;
            labelSmartOffice.Text = "Smart Office";
            labelSmartOffice.TextAlign = ContentAlignment.MiddleCenter;
            // 
            // labelInSystem
            // 
            labelInSystem.Font = new Font("Microsoft Sans Serif", 13.8F, FontStyle.Regular, GraphicsUnit.Point, 204);
            labelInSystem.ForeColor = Color.White;
            labelInSystem.Location = new System.Drawing.Point(1, 187);
            labelInSystem.Margin = new Padding(2, 0, 2, 0);
            labelInSystem.Name = "labelInSystem";
            labelInSystem.Size = new System.Drawing.Size(220, 26);
            labelInSystem.TabIndex = 1;
            labelInSystem.Text = "в систему";
            labelInSystem.TextAlign = ContentAlignment.MiddleCenter;
            // 
            // labelWelcome
            // 
            labelWelcome.Font = new Font("Microsoft Sans Serif", 13.8F, FontStyle.Regular, GraphicsUnit.Point, 204);
            labelWelcome.ForeColor = Color.White;
            labelWelcome.Location = new System.Drawing.Point(1, 161);
            labelWelcome.Margin = new Padding(2, 0, 2, 0);
            labelWelcome.Name = "labelWelcome";
            labelWelcome.Size = new System.Drawing.Size(219, 26);
            labelWelcome.TabIndex = 1;
            labelWelcome.Text = "Добро пожаловать";
            labelWelcome.TextAlign = ContentAlignment.MiddleCenter;
            // 
            // pictureBox_Logo
            // 
            pictureBox_Logo.Image = Properties.Resources.logo_selrerex_white;
            pictureBox_Logo.Location = new System.Drawing.Point(38, 53);
            pictureBox_Logo.Margin = new Padding(2, 2, 2, 2);
            pictureBox_Logo.Name = "pictureBox_Logo";
            pictureBox_Logo.Size = new System.Drawing.Size(150, 65);
            pictureBox_Logo.SizeMode = PictureBoxSizeMode.StretchImage;
            pictureBox_Logo.TabIndex = 0;
            pictureBox_Logo.TabStop = false;
            // 
            // panelRigthLogin
            // 
            panelRigthLogin.AutoSize = true;
            panelRigthLogin.AutoSizeMode = AutoSizeMode.GrowAndShrink;
            panelRigthLogin.BackColor = Color.White;
            panelRigthLogin.Controls.Add(textBoxDomainOrUrlServer);
            panelRigthLogin.Controls.Add(textBoxOtp);
            panelRigthLogin.Controls.Add(buttonSendOtpCode);
            panelRigthLogin.Controls.Add(buttonResendOtpCode);
            panelRigthLogin.Controls.Add(buttonLogin);
            panelRigthLogin.Controls.Add(comboBoxEmailName);
            panelRigthLogin.Controls.Add(linkLabelBack);
            panelRigthLogin.Controls.Add(panelServiceSelector);
            panelRigthLogin.Controls.Add(comboBoxServerLicense);
            panelRigthLogin.Controls.Add(labelCheckIn);
            panelRigthLogin.Controls.Add(labelChooseEmailOrEnterOtpCodeHint);
            panelRigthLogin.Controls.Add(pictureBoxGif);
            panelRigthLogin.Controls.Add(labelChooseDomainName);
            panelRigthLogin.Dock = DockStyle.Fill;
            panelRigthLogin.Location = new System.Drawing.Point(225, 0);
            panelRigthLogin.Margin = new Padding(0);
            panelRigthLogin.MaximumSize = new System.Drawing.Size(450, 431);
            panelRigthLogin.MinimumSize = new System.Drawing.Size(450, 431);
            panelRigthLogin.Name = "panelRigthLogin";
            panelRigthLogin.Size = new System.Drawing.Size(450, 431);
            panelRigthLogin.TabIndex = 2;
            // 
            // textBoxOtp
            // 
            textBoxOtp.BorderStyle = BorderStyle.None;
            textBoxOtp.Font = new Font("Microsoft Sans Serif", 20.25F, FontStyle.Regular, GraphicsUnit.Point, 204);
            textBoxOtp.ForeColor = Color.FromArgb(28, 104, 140);
            textBoxOtp.Location = new System.Drawing.Point(80, 149);
            textBoxOtp.Margin = new Padding(0);
            textBoxOtp.Mask = "# # # #";
            textBoxOtp.Name = "textBoxOtp";
            textBoxOtp.Size = new System.Drawing.Size(294, 31);
            textBoxOtp.TabIndex = 9;
            textBoxOtp.TextAlign = HorizontalAlignment.Center;
            textBoxOtp.TextMaskFormat = MaskFormat.ExcludePromptAndLiterals;
            textBoxOtp.UseSystemPasswordChar = true;
            textBoxOtp.Visible = false;
            textBoxOtp.Click += textBoxOtp_Click;
            textBoxOtp.Enter += textBoxOtp_Enter;
            // 
            // buttonSendOtpCode
            // 
            buttonSendOtpCode.BackColor = Color.FromArgb(28, 104, 140);
            buttonSendOtpCode.FlatStyle = FlatStyle.Popup;
            buttonSendOtpCode.Font = new Font("Microsoft Sans Serif", 9.75F, FontStyle.Regular, GraphicsUnit.Point, 204);
            buttonSendOtpCode.ForeColor = Color.White;
            buttonSendOtpCode.Location = new System.Drawing.Point(103, 207);
            buttonSendOtpCode.Margin = new Padding(2, 2, 2, 2);
            buttonSendOtpCode.Name = "buttonSendOtpCode";
            buttonSendOtpCode.Size = new System.Drawing.Size(244, 26);
            buttonSendOtpCode.TabIndex = 7;
            buttonSendOtpCode.Text = "Ввод OTP";
            buttonSendOtpCode.UseVisualStyleBackColor = false;
            buttonSendOtpCode.Visible = false;
            buttonSendOtpCode.Click += ButtonSendOtpCode_Click;
            // 
            // buttonResendOtpCode
            // 
            buttonResendOtpCode.BackColor = Color.FromArgb(131, 131, 131);
            buttonResendOtpCode.FlatStyle = FlatStyle.Popup;
            buttonResendOtpCode.Font = new Font("Microsoft Sans Serif", 9.75F, FontStyle.Regular, GraphicsUnit.Point, 204);
            buttonResendOtpCode.ForeColor = Color.White;
            buttonResendOtpCode.Location = new System.Drawing.Point(103, 259);
            buttonResendOtpCode.Margin = new Padding(2, 2, 2, 2);
            buttonResendOtpCode.Name = "buttonResendOtpCode";
            buttonResendOtpCode.Size = new System.Drawing.Size(244, 26);
            buttonResendOtpCode.TabIndex = 10;
            buttonResendOtpCode.Tag = "0";
            buttonResendOtpCode.Text = "Ввод OTP";
            buttonResendOtpCode.UseVisualStyleBackColor = false;
            buttonResendOtpCode.Visible = false;
            buttonResendOtpCode.EnabledChanged += ButtonResendOtpCode_EnabledChanged;
            buttonResendOtpCode.Click += ButtonResendOtpCode_Click;
            buttonResendOtpCode.Paint += ButtonResendOtpCode_Paint;
            // 
            // buttonLogin
            // 
            buttonLogin.BackColor = Color.FromArgb(28, 104, 140);
            buttonLogin.FlatStyle = FlatStyle.Popup;
            buttonLogin.Font = new Font("Microsoft Sans Serif", 9.75F, FontStyle.Regular, GraphicsUnit.Point, 204);
            buttonLogin.ForeColor = Color.White;
            buttonLogin.Location = new System.Drawing.Point(103, 298);
            buttonLogin.Margin = new Padding(2, 2, 2, 2);
            buttonLogin.Name = "buttonLogin";
            buttonLogin.Size = new System.Drawing.Size(244, 26);
            buttonLogin.TabIndex = 3;
            buttonLogin.Text = "Регистрация";
            buttonLogin.UseVisualStyleBackColor = false;
            buttonLogin.Click += ButtonLogin_Click;
            buttonLogin.MouseHover += ButtonLogin_MouseHover;
            // 
            // linkLabelBack
            // 
            linkLabelBack.Font = new Font("Microsoft Sans Serif", 9.75F, FontStyle.Regular, GraphicsUnit.Point, 204);
            linkLabelBack.LinkColor = Color.Blue;
            linkLabelBack.Location = new System.Drawing.Point(103, 311);
            linkLabelBack.Margin = new Padding(2, 0, 2, 0);
            linkLabelBack.Name = "linkLabelBack";
            linkLabelBack.Size = new System.Drawing.Size(244, 26);
            linkLabelBack.TabIndex = 11;
            linkLabelBack.TabStop = true;
            linkLabelBack.Text = "Help";
            linkLabelBack.TextAlign = ContentAlignment.MiddleCenter;
            linkLabelBack.Visible = false;
            linkLabelBack.LinkClicked += LinkLabelBack_LinkClicked;
            // 
            // panelServiceSelector
            // 
            panelServiceSelector.BackColor = Color.White;
            panelServiceSelector.Controls.Add(comboBoxServiceSelector);
            panelServiceSelector.Location = new System.Drawing.Point(102, 9);
            panelServiceSelector.Margin = new Padding(0);
            panelServiceSelector.Name = "panelServiceSelector";
            panelServiceSelector.Size = new System.Drawing.Size(334, 37);
            panelServiceSelector.TabIndex = 2;
            panelServiceSelector.Visible = false;
            // 
            // comboBoxServerLicense
            // 
            comboBoxServerLicense.DropDownStyle = ComboBoxStyle.DropDownList;
            comboBoxServerLicense.Font = new Font("Century Gothic", 8.25F, FontStyle.Regular, GraphicsUnit.Point, 204);
            comboBoxServerLicense.ForeColor = Color.FromArgb(28, 104, 140);
            comboBoxServerLicense.FormattingEnabled = true;
            comboBoxServerLicense.Items.AddRange(new object[] { "https://license.vendor.example/rest/instances/", "https://testlicense.vendor.example/rest/instances/" });
            comboBoxServerLicense.Location = new System.Drawing.Point(101, 53);
            comboBoxServerLicense.Margin = new Padding(2, 2, 2, 2);
            comboBoxServerLicense.Name = "comboBoxServerLicense";
            comboBoxServerLicense.Size = new System.Drawing.Size(335, 24);
            comboBoxServerLicense.TabIndex = 3;
            comboBoxServerLicense.Visible = false;
            comboBoxServerLicense.SelectedIndexChanged += ComboBoxServerLicense_SelectedIndexChanged;
            // 
            // labelCheckIn
            // 
            labelCheckIn.BackColor = Color.Transparent;
            labelCheckIn.Font = new Font("Microsoft Sans Serif", 15.75F, FontStyle.Regular, GraphicsUnit.Point, 204);
            labelCheckIn.ForeColor = Color.FromArgb(28, 104, 140);
            labelCheckIn.Location = new System.Drawing.Point(2, 90);
            labelCheckIn.Margin = new Padding(2, 0, 2, 0);
            labelCheckIn.Name = "labelCheckIn";
            labelCheckIn.Size = new System.Drawing.Size(446, 26);
            labelCheckIn.TabIndex = 1;
            labelCheckIn.Text = "Пройти регистрацию в системе";
            labelCheckIn.TextAlign = ContentAlignment.MiddleCenter;
            // 
            // labelChooseEmailOrEnterOtpCodeHint
            // 
            labelChooseEmailOrEnterOtpCodeHint.Font = new Font("Microsoft Sans Serif", 8.25F, FontStyle.Regular, GraphicsUnit.Point, 204);
            labelChooseEmailOrEnterOtpCodeHint.ForeColor = Color.FromArgb(131, 131, 131);
            labelChooseEmailOrEnterOtpCodeHint.Location = new System.Drawing.Point(103, 213);
            labelChooseEmailOrEnterOtpCodeHint.Margin = new Padding(2, 0, 2, 0);
            labelChooseEmailOrEnterOtpCodeHint.Name = "labelChooseEmailOrEnterOtpCodeHint";
            labelChooseEmailOrEnterOtpCodeHint.Size = new System.Drawing.Size(244, 16);
            labelChooseEmailOrEnterOtpCodeHint.TabIndex = 12;
            labelChooseEmailOrEnterOtpCodeHint.Text = "Пройти регистрацию в системе";
            labelChooseEmailOrEnterOtpCodeHint.TextAlign = ContentAlignment.MiddleLeft;
            // 
            // pictureBoxGif
            // 
            pictureBoxGif.Enabled = false;
            pictureBoxGif.Image = Properties.Resources.Stopwatch;
            pictureBoxGif.Location = new System.Drawing.Point(182, 339);
            pictureBoxGif.Margin = new Padding(2, 2, 2, 2);
            pictureBoxGif.Name = "pictureBoxGif";
            pictureBoxGif.Size = new System.Drawing.Size(86, 86);
            pictureBoxGif.SizeMode = PictureBoxSizeMode.CenterImage;
            pictureBoxGif.TabIndex = 5;
            pictureBoxGif.TabStop = false;
            pictureBoxGif.Visible = false;
            // 
            // labelChooseDomainName
            // 
            labelChooseDomainName.Font = new Font("Microsoft Sans Serif", 8.25F, FontStyle.Regular, GraphicsUnit.Point, 204);
            labelChooseDomainName.ForeColor = Color.FromArgb(131, 131, 131);
            labelChooseDomainName.Location = new System.Drawing.Point(103, 146);
            labelChooseDomainName.Margin = new Padding(2, 0, 2, 0);
            labelChooseDomainName.Name = "labelChooseDomainName";
            labelChooseDomainName.Size = new System.Drawing.Size(244, 14);
            labelChooseDomainName.TabIndex = 14;
            labelChooseDomainName.Text = "Пройти регистрацию в системе";
            labelChooseDomainName.TextAlign = ContentAlignment.MiddleLeft;
            // 
            // timerOtpCodeLife
            // 
            timerOtpCodeLife.Interval = 1000;
            timerOtpCodeLife.Tick += TimerOtpCodeLife_Tick;
            // 
            // FormLogin
            // 
            AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            AutoScaleMode = AutoScaleMode.Font;
            AutoSize = true;
            this.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            ClientSize = new System.Drawing.Size(903, 431);
            Controls.Add(flowLayoutPanel);
            Margin = new Padding(2, 2, 2, 2);
            MaximizeBox = false;
            MinimizeBox = false;
            Name = "FormLogin";
            ShowIcon = false;
            ShowInTaskbar = false;
            StartPosition = FormStartPosition.CenterScreen;
            FormClosing += FormLogin_FormClosing;
            Load += FormLogin_Load;
            Paint += FormLogin_Paint;
            flowLayoutPanel.ResumeLayout(false);
            flowLayoutPanel.PerformLayout();
            panelLeft.ResumeLayout(false);
            ((ISupportInitialize)pictureBox_Logo).EndInit();
            panelRigthLogin.ResumeLayout(false);
            panelRigthLogin.PerformLayout();
            panelServiceSelector.ResumeLayout(false);
            ((ISupportInitialize)pictureBoxGif).EndInit();
            ResumeLayout(false);
            PerformLayout();
        }

        private LinkLabel linkLabel;

        public ToolTip toolTip;

        private FlowLayoutPanel flowLayoutPanel;

        private Panel panelLeft;

        private LinkLabel linkLabelSendEmail;

        private Label labelSmartOffice;

        private Label labelInSystem;

        private Label labelWelcome;

        private PictureBox pictureBox_Logo;

        private Panel panelRigthLogin;

        private Button buttonLogin;

        private ComboBox comboBoxEmailName;

        private TextBox textBoxDomainOrUrlServer;

        private Panel panelServiceSelector;

        private ComboBox comboBoxServiceSelector;

        private Label labelCheckIn;

        private ComboBox comboBoxServerLicense;

        private PictureBox pictureBoxGif;

        private Label labelVersion;

        private Button buttonSendOtpCode;

        private MaskedTextBox textBoxOtp;

        private Button buttonResendOtpCode;

        private LinkLabel linkLabelBack;

        private Label labelChooseEmailOrEnterOtpCodeHint;

        /// <summary>
        /// The timer ticks every 1000 ms, and each tick takes one second off the OTP countdown.
        /// </summary>
        private Timer timerOtpCodeLife;

        private Label labelChooseDomainName;

        private LinkLabel linkServer;
        #endregion
    }
}
