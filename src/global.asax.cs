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
