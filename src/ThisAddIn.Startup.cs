using System;
using System.Linq;
using System.Windows.Forms;
using Microsoft.Office.Interop.Outlook;
using Microsoft.Office.Tools.Outlook;
using DataGridView = System.Windows.Forms.DataGridView;
using Outlook = Microsoft.Office.Interop.Outlook;
using System.Timers;

namespace OutlookAddIn2
{
	public partial class ThisAddIn
	{
		private Outlook.MAPIFolder _deletedItemsFolder;
		private Outlook.MAPIFolder _calendarFolder;
		private CalendarMonitor monitor;
		private System.Timers.Timer _synchronizeTimer;
		private System.Timers.Timer _actionTimer;

		private void ThisAddIn_Startup(object sender, System.EventArgs e)
		{
			Localization();
			SetAuthorizationByHardCode();
			DataEmail.Value = new System.Collections.Generic.List<string>();
			GetEmailsFromOutlook(DataEmail.Value);
			// Сохранённый токен с достаточной достоверностью сразу авторизует пользователя
			SetTestConnectionAndLoginFor(
				Properties.Settings.Default.defaultTokenUUID,
				Properties.Settings.Default.defaultUrlServer,
				IsChkLoginByDefaultTokenInfo());

			// Удаление записей календаря отменяет брони на сервере, изменение времени - переносит
			_deletedItemsFolder = Application.Session.GetDefaultFolder(Outlook.OlDefaultFolders.olFolderDeletedItems);
			_calendarFolder = Application.Session.GetDefaultFolder(Outlook.OlDefaultFolders.olFolderCalendar);
			((Outlook.MAPIFolderEvents_12_Event)_calendarFolder).BeforeItemMove +=
				new Outlook.MAPIFolderEvents_12_BeforeItemMoveEventHandler(BeforeItemMove);
			monitor = new CalendarMonitor(_calendarFolder);
			monitor.AppointmentModified += monitor_AppointmentModified;

			// Синхронизация с сервером каждые 30 секунд, отложенные действия - каждую секунду
			_synchronizeTimer = new System.Timers.Timer(30000);
			_synchronizeTimer.Elapsed += OnTimedEvent;
			_synchronizeTimer.Start();
			_actionTimer = new System.Timers.Timer(1000);
			_actionTimer.Elapsed += OnActionTimer;
			_actionTimer.Start();
		}

		private static void ThisAddIn_Shutdown(object sender, System.EventArgs e)
		{
			// Примечание. Outlook больше не создает это событие. Если требуется
			// код, чтобы закрыть надстройку, привяжите к событию Application.Quit.
		}

		//Процедура закрытия открывающегося окна входа в систему
		public static void CloseLoginForm()
		{
			// Only the first open FormLogin is closed; if none is open, nothing happens.
			Form formToClose =
				 System.Windows.Forms.Application.OpenForms
				 .Cast<Form>()
				 .FirstOrDefault(
						form => form is FormLogin);
			formToClose?.Close();
		}

		#region Код, автоматически созданный VSTO

		/// <summary>
		/// Требуемый метод для поддержки конструктора — не изменяйте 
		/// содержимое этого метода с помощью редактора кода.
		/// </summary>
		private void InternalStartup()
		{
			// Called from FinishInitialization just before OnStartup.
			this.Startup += new System.EventHandler(ThisAddIn_Startup);
			this.Shutdown += new System.EventHandler(ThisAddIn_Shutdown);
		}

		#endregion Код, автоматически созданный VSTO
	}
}
