/*
 * Gathers the helpers that the calendar handlers use to reach the booking server, along with the
 * login, token-quality and localization settings. Each server helper creates a fresh RestPost and
 * passes the caller's success and failure objects by ref, so the caller reads the outcome from
 * them. Workplace and parking lot ids are parsed to int first, while room ids are sent as strings.
 * BeforeItemMove turns deleting a booked entry into a confirmed server cancellation, and it
 * cancels the move when the server does not confirm.
 */
using System;
using System.Collections.Generic;
using System.Web.Script.Serialization;

namespace OutlookAddIn2
{
	public partial class ThisAddIn
	{
		/// <summary>
		/// Holds ids whose next time change came from the server. The modify handler removes an id
		/// when it uses it. The list is static, so every instance shares it.
		/// </summary>
		private static List<string> _apptIdChangedByServer = new List<string>();

		public static void AddIdToApptIdChangedByServer(string id)
		{
			_apptIdChangedByServer.Add(id);
		}

		/// <summary>
		/// VSTO calls this override to get the ribbon object, and a new RibbonContextMenu is
		/// returned on each call.
		/// </summary>
		protected override Microsoft.Office.Core.IRibbonExtensibility CreateRibbonExtensibilityObject()
		{
			return new RibbonContextMenu();
		}

		//Проверим можно ли использовать Hard Code данные
		private static bool IsChkLoginByDefaultTokenInfo()
		{
			// Token login is allowed only when a stored token longer than five characters exists,
			// token login is switched on and the quality is above zero. A quality of 0 blocks
			// login even with a valid token.
			return
				 Properties.Settings.Default.defaultTokenUUID != null
				 && Properties.Settings.Default.defaultTokenUUID.Length > 5
				 && Properties.Settings.Default.isLoginByDefaultTokenUUID
				 && Properties.Settings.Default.defaultTokenUUIDQuality > 0;
		}


		public static void SetQuality(int quality)
		{
			// The delta is added and capped at 35, with no lower bound. From 33, adding 5 gives
			// 35. From 2, adding -3 gives -1, which logs the user out, turns token login off and
			// saves. Only that drop below 1 saves settings here.
			Properties.Settings.Default.defaultTokenUUIDQuality += quality;
			if (Properties.Settings.Default.defaultTokenUUIDQuality > 35)
				Properties.Settings.Default.defaultTokenUUIDQuality = 35;

			if (Properties.Settings.Default.defaultTokenUUIDQuality < 1)
			{
				LogIn.Value = false;
				Properties.Settings.Default.isLoginByDefaultTokenUUID = false;
				Properties.Settings.Default.Save();
				System.Windows.Forms.MessageBox.Show(LocalizationTools.MESSAGE_QUALITY_ZERO);
			}
		}

		public bool DeleteWorkplaceReservation(
			string workplaceReservationId,
			ref PostGetSuccessResponse successResponse,
			ref PostFAILURERoot failResponse)
		{
			// A non-numeric id is replaced by -5000 before the call. The result is true only when
			// the server filled RESULT_SUCCESS.
			int workplaceReservationIntId = -5000;
			if (Int32.TryParse(workplaceReservationId, out var intId))
			{
				workplaceReservationIntId = intId;
			}

			var response = string.Empty;
			var restPost = new RestPost();
			restPost.CancelWorkplaceReservation(
				ref successResponse,
				ref failResponse,
				ref response,
				ref workplaceReservationIntId);
			return successResponse?.RESULT_SUCCESS != null;
		}

		public bool DeleteParkingLotReservation(
			string parkingLotReservationId,
			ref PostGetSuccessResponse successResponse,
			ref PostFAILURERoot failResponse)
		{
			// Uses the same parse-or-(-5000) rule and the same success test as the workplace
			// deletion.
			int parkingLotReservationIntId = -5000;
			if (Int32.TryParse(parkingLotReservationId, out var intId))
			{
				parkingLotReservationIntId = intId;
			}

			var response = string.Empty;
			var restPost = new RestPost();
			restPost.CancelParkingLotReservation(
				ref successResponse,
				ref failResponse,
				ref response,
				ref parkingLotReservationIntId);

			return successResponse?.RESULT_SUCCESS != null;
		}

		public bool DeleteRoomReservation(string id,
			ref PostGetSuccessResponse successResponse,
			ref PostFAILURERoot failResponse)
		{
			string response = string.Empty;
			RestPost restPost = new RestPost();
			// The room id goes to the server as the given string, without being parsed.
			restPost.DeleteAppointmentV2(
				ref successResponse,
				ref failResponse,
				ref response,
				ref id);

			return successResponse?.RESULT_SUCCESS != null;
		}

		private void BeforeItemMove(object item, Microsoft.Office.Interop.Outlook.MAPIFolder moveToFolder, ref bool cancel)
		{
			// Handles only moves into Deleted Items or moves with a null target folder. Any other
			// move returns before the entry is read or released.
			if (moveToFolder != null && _deletedItemsFolder.EntryID != moveToFolder.EntryID)
				return;

			var appointment = item as Microsoft.Office.Interop.Outlook.AppointmentItem;
			if (appointment != null && appointment.BillingInformation != null && LogIn.Value)
			{
				var serializer = new JavaScriptSerializer();
				AppointmentInfo appointmentInfo;
				TypeBookingObject appointmentType;
				try
				{
					// Invalid JSON, or JSON that yields null, is caught and treated as Unknown.
					// The move then proceeds with no prompt and no server call.
					appointmentInfo = serializer.Deserialize<AppointmentInfo>(appointment.BillingInformation);
					appointmentType = appointmentInfo.typeBookingObject;
				}
				catch
				{
					appointmentInfo = null;
					appointmentType = TypeBookingObject.Unknown;
				}

				// An entry whose subject carries the delete mark is moved without asking the user
				// or calling the server.
				if (appointment.Subject == LocalizationTools.CONST_SUBJECT_MARK_TO_DELETE)
				{
					cancel = false;
				}
				else
				{
					if (appointmentInfo != null
						 && appointmentInfo.id != null
						 && appointmentInfo.id.Length > 0
						 && !appointmentInfo.id.Equals("-5000")
						 && appointmentType != TypeBookingObject.Unknown)
					{
						var questionDelete = System.Windows.Forms.MessageBox.Show(
							LocalizationTools.MESSAGE_BOX_BODY_TEXT_QUESTION_REMOVE_RESERVATION,
							LocalizationTools.MESSAGE_BOX_SUBJECT_CONFIRM,
							System.Windows.Forms.MessageBoxButtons.YesNo,
							System.Windows.Forms.MessageBoxIcon.Question);

						// No keeps the entry in the calendar. Yes sends the cancellation that
						// matches the stored booking type, and on success the server's message is
						// shown.
						if (questionDelete == System.Windows.Forms.DialogResult.No)
							cancel = true;

						if (questionDelete == System.Windows.Forms.DialogResult.Yes)
						{
							var successResponse = new PostGetSuccessResponse();
							var failResponse = new PostFAILURERoot();
							switch (appointmentType)
							{
								case TypeBookingObject.Workplace:
									{

										if (DeleteWorkplaceReservation(
											appointmentInfo.id,
											ref successResponse,
											ref failResponse))
										{
											System.Windows.Forms.MessageBox.Show(
													successResponse.RESULT_SUCCESS,
													LocalizationTools.MESSAGE_BOX_SUBJECT_NOTIFICATION);
										}

										break;
									}

								case TypeBookingObject.ParkingLot:
									{

										if (DeleteParkingLotReservation(
											appointmentInfo.id,
											ref successResponse,
											ref failResponse))
										{
											System.Windows.Forms.MessageBox.Show(
													successResponse.RESULT_SUCCESS,
													LocalizationTools.MESSAGE_BOX_SUBJECT_NOTIFICATION);
										}

										break;
									}

								case TypeBookingObject.Room:
									{

										if (DeleteRoomReservation(appointmentInfo.id,
											ref successResponse,
											ref failResponse))
										{
											System.Windows.Forms.MessageBox.Show(
													successResponse.RESULT_SUCCESS,
													LocalizationTools.MESSAGE_BOX_SUBJECT_NOTIFICATION);
										}

										break;
									}
							}

							// After Yes the move goes ahead only when the server cancelled the
							// reservation; otherwise the entry stays and the failure is shown.
							cancel = successResponse?.RESULT_SUCCESS == null;
							if (cancel)
								DetailedMessageBox.ShowMessage(
									failResponse.RESULT_FAILURE,
									LocalizationTools.MESSAGE_BOX_SUBJECT_ERROR,
									LocalizationTools.THIS_ADD_IN_BEFORE_ITEM_MOVE,
									failResponse.ERROR_CODE,
									"");
						}
					}
				}
			}

			// The COM reference is released on every path that passed the folder check, whether or
			// not the entry was handled.
			if (appointment != null)
				System.Runtime.InteropServices.Marshal.ReleaseComObject(appointment);
		}

		private static void Localization()
		{
			// Only the exact culture name ru-RU selects Russian. Any other culture, including
			// other Russian cultures such as ru-BY, gets English.
			var current = System.Globalization.CultureInfo.CurrentCulture;
			if (current.ToString().Equals("ru-RU"))
			{
				Language.Ru = true;
				Language.Locale = "ru";
			}
			else
			{
				Language.Ru = false;
				Language.Locale = "en";
			}

			var localizationTools = new LocalizationTools();

			Language.LanguageDictionaryMain = localizationTools.MakeDictionary();
		}

		private static void SetAuthorizationByHardCode()
		{
			// Overwrites any saved authorization with the hard-coded value and saves it each time
			// this runs.
			Properties.Settings.Default.defaultAuthorization =
				 LocalizationTools.CONST_STRING_DEFAULT_AUTHORIZATION_HARD_CODE;
			Properties.Settings.Default.Save();
		}

		private static void SetTestConnectionAndLoginFor(
			string tokenUuid, string urlServer, bool isLoginByDefaultToken)
		{
			// Nothing is saved and the login state is unchanged unless isLoginByDefaultToken is true.
			if (isLoginByDefaultToken)
			{
				Properties.Settings.Default.defaultUrlServer = urlServer;
				Properties.Settings.Default.defaultTokenUUID = tokenUuid;
				Properties.Settings.Default.Save();
				LogIn.Value = true;
			}
		}

		private static void ChangeWorkplaceReservationsDateTime(
			 string workplaceReservationId,
			 int workplaceId,
			 DateTime dateTimePickerChangeFrom,
			 DateTime dateTimePickerChangeTo,
			 ref PostGetSuccessResponse successResponse,
			 ref PostFAILURERoot failResponse)
		{
			int workplaceReservationIntId = -5000;
			if (Int32.TryParse(workplaceReservationId, out var intId))
			{
				workplaceReservationIntId = intId;
			}

			// With the usual one-character separators the string is 30 characters long, and index
			// 27 is the colon of the zzz offset. Removing it turns +03:00 into +0300.
			string dateFrom = dateTimePickerChangeFrom.ToString("yyyy-MM-dd HH:mm:ss.fff zzz").Remove(27, 1);

			string dateTo = dateTimePickerChangeTo.ToString("yyyy-MM-dd HH:mm:ss.fff zzz").Remove(27, 1);

			var response = string.Empty;
			var restPost = new RestPost();
			restPost.ChangeWorkplaceReservation(
				 ref successResponse,
				 ref failResponse,
				 ref response,
				 ref workplaceReservationIntId,
				 ref workplaceId,
				 ref dateFrom,
				 ref dateTo);
		}

		private static void ChangeParkingLotReservationsDateTime(
		  string reservationId,
		  int parkingLotId,
		  DateTime dateTimePickerChangeFrom,
		  DateTime dateTimePickerChangeTo,
		  ref PostGetSuccessResponse successResponse,
		  ref PostFAILURERoot failResponse)
		{
			int parkingLotReservationIntId = -5000;
			if (Int32.TryParse(reservationId, out var intId))
			{
				parkingLotReservationIntId = intId;
			}

			// Uses the same offset trimming as the workplace change, so both endpoints receive
			// dates in one shape.
			string dateFrom = dateTimePickerChangeFrom.ToString("yyyy-MM-dd HH:mm:ss.fff zzz").Remove(27, 1);

			string dateTo = dateTimePickerChangeTo.ToString("yyyy-MM-dd HH:mm:ss.fff zzz").Remove(27, 1);

			var response = string.Empty;
			var restPost = new RestPost();
			restPost.ChangeParkingLotReservation(
				 ref successResponse,
				 ref failResponse,
				 ref response,
				 ref parkingLotReservationIntId,
				 ref parkingLotId,
				 ref dateFrom,
				 ref dateTo);
		}

		private static void ChangeRoomReservationsDateTime(
		  string reservationId,
		  DateTime dateTimePickerChangeFrom,
		  DateTime dateTimePickerChangeTo,
		  ref PostGetSuccessResponse successResponse,
		  ref PostFAILURERoot failResponse)
		{
			// Room dates get the same trimming, but the reservation id is passed on as a string
			// without parsing.
			string dateFrom = dateTimePickerChangeFrom.ToString("yyyy-MM-dd HH:mm:ss.fff zzz").Remove(27, 1);

			string dateTo = dateTimePickerChangeTo.ToString("yyyy-MM-dd HH:mm:ss.fff zzz").Remove(27, 1);

			var response = string.Empty;
			var restPost = new RestPost();
			restPost.ChangeAppointmentV2(
				 ref successResponse,
				 ref failResponse,
				 ref response,
				 ref reservationId,
				 ref dateFrom,
				 ref dateTo);
		}
	}
}
