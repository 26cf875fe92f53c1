/*
 * Runs the add-in's two timer jobs. OnActionTimer takes a pending action from
 * ActionsWithAppointments, opens the matching entry for Show, and clears the action whatever
 * happens. OnTimedEvent fetches all workplace, parking lot and room reservations from the server
 * off the calling thread, and replaces null lists with empty ones. It then creates a calendar
 * entry, with an address fetched from the server, for each reservation not yet in the calendar.
 * Finally it has OutlookAppointmentDaemon check existing entries against the same list.
 * GetEmailsFromOutlook collects SMTP addresses for the profile's accounts.
 */
using Microsoft.Office.Core;
using Microsoft.Office.Interop.Outlook;
using Microsoft.Office.Tools.Outlook;
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using System.Web.Script.Serialization;
using System.Windows.Forms;
using Outlook = Microsoft.Office.Interop.Outlook;

namespace OutlookAddIn2
{
	public partial class ThisAddIn
	{
		/// <summary>
		/// Keeps timer ticks from overlapping a running sync. OnTimedEvent sets it to Working
		/// before its first await and back to Free on every exit, once the entries are created.
		/// </summary>
		private static ComponentWorkStatusType _timerSynchronize = ComponentWorkStatusType.Free;

		/// <summary>
		/// Does nothing until the user is logged in and an action is pending. None and Delete have
		/// no handling and only clear the action. StopAction runs after the switch and again in the
		/// catch, so a failing Show is dropped rather than retried on the next one-second tick.
		/// </summary>
		private static void OnActionTimer(Object source, System.Timers.ElapsedEventArgs e)
		{
			if (!LogIn.Value) return;
			var actionsWithAppointments = new ActionsWithAppointments();
			if (!actionsWithAppointments.GetActionStatus()) return;
			try
			{
				switch (actionsWithAppointments.GetActionType())
				{
					case AppointmentActionType.Show:
						var outlookAppointmentDaemon = new OutlookAppointmentDaemon();
						outlookAppointmentDaemon.ShowAppointmentById(
							actionsWithAppointments.GetWorkplaceReservationId(),
							actionsWithAppointments.GetWorkplaceReservationDateFrom(),
							actionsWithAppointments.GetWorkplaceReservationDateTo());
						break;

					case AppointmentActionType.None:

						break;
					case AppointmentActionType.Delete:

						break;
				}

				actionsWithAppointments.StopAction();
			}
			catch
			{
				actionsWithAppointments.StopAction();
			}
		}
		/// <summary>
		/// Runs on each 30-second tick. A tick before login, or one that arrives while a sync is
		/// Working, returns at once. The flag is set before the first await, so a tick that lands
		/// during the server call sees Working.
		/// </summary>
		private static async void OnTimedEvent(Object source, System.Timers.ElapsedEventArgs e)
		{
			if (!LogIn.Value) return;

			if (_timerSynchronize == ComponentWorkStatusType.Working) return;
			_timerSynchronize = ComponentWorkStatusType.Working;
			var foundObjectsReservations = new ObjectsReservationRoot();
			var response = string.Empty;
			var restPost = new RestPost();
			var successResponse = new PostGetSuccessResponse();
			var failResponse = new PostFAILURERoot();
			var errorInRest = false;
			// The lambda captures these locals, so whatever GetObjectsReservations writes through
			// its ref parameters is visible here once the await resumes.
			await Task.Run(
				() => restPost.GetObjectsReservations(
					 ref successResponse,
					 ref failResponse,
					 ref response,
					 ref foundObjectsReservations, ref errorInRest));

			// A failed fetch frees the flag and skips both creation and validation, so calendar
			// entries stay as they are until a later tick.
			if (errorInRest)
			{
				_timerSynchronize = ComponentWorkStatusType.Free;
				return;
			}

			// From here on all three lists are non-null, so the Count checks below cannot throw on
			// a missing list.
			foundObjectsReservations = CheckObjectsReservationsForNull(foundObjectsReservations);
			try
			{
				// Each type's entries are created before the next step, so the validity check and
				// the reset to Free come after them.
				if (foundObjectsReservations.workplacesReservations.Count > 0)
					await CheckObjectsReservationAndCreateIfNotFoundInCalendar(
						 foundObjectsReservations,
						 TypeBookingObject.Workplace);

				if (foundObjectsReservations.parkingLotsReservations.Count > 0)
					await CheckObjectsReservationAndCreateIfNotFoundInCalendar(
						 foundObjectsReservations,
						 TypeBookingObject.ParkingLot);

				if (foundObjectsReservations.roomsReservations.Count > 0)
					await CheckObjectsReservationAndCreateIfNotFoundInCalendar(
						 foundObjectsReservations,
						 TypeBookingObject.Room);

				var outlookAppointmentDaemon = new OutlookAppointmentDaemon();
				// Validation runs only after all creation has finished, so entries made in this
				// pass already exist. An exception during creation skips validation for this tick.
				outlookAppointmentDaemon.CheckAppointmentsForValidObjectsReservations(
					 foundObjectsReservations);
			}
			catch
			{
				_timerSynchronize = ComponentWorkStatusType.Free;
			}
			_timerSynchronize = ComponentWorkStatusType.Free;
		}
		/// <summary>
		/// Handles one reservation type per call. A reservation already in the calendar with the
		/// same id and times is skipped. Otherwise its address is fetched, and the entry is created
		/// only when the fetch raised no REST error and RESULT_SUCCESS equals CONST_STRING_OK. Any
		/// exception, such as an unparsable date, ends the loop for that type. The remaining
		/// reservations are tried again on the next sync because they are still missing from the
		/// calendar.
		/// </summary>
		private static async Task CheckObjectsReservationAndCreateIfNotFoundInCalendar(
			 ObjectsReservationRoot objectsReservationRoot,
			 TypeBookingObject typeBookingObject)
		{
			var app = new OutlookAppointmentDaemon();

			switch (typeBookingObject)
			{
				case TypeBookingObject.Workplace:
					{
						try
						{
							// A single address object serves every reservation of this type and is
							// handed to each lookup by ref.
							var foundWorkplaceAddress = new FoundAdressWorkplacesReservationRoot();
							foreach (var workplaceReservation in objectsReservationRoot.workplacesReservations)
							{
								if (app.IsAppointmentFoundedById(
									 workplaceReservation.id.ToString(),
									 workplaceReservation.dateTimeFrom,
									 workplaceReservation.dateTimeTo,
									 typeBookingObject))
									continue;

								var response = string.Empty;
								var restPost = new RestPost();
								var successResponse = new PostGetSuccessResponse();
								var failResponse = new PostFAILURERoot();
								var errorInRest = false;
								// The lookup runs on the thread pool. Its ref results reach the
								// captured locals, which are read after the await.
								await Task.Run(
									() => restPost.GetOutlookPluginAddressByWorkplaceReservationId(
										 ref successResponse,
										 ref failResponse,
										 ref response,
										 ref foundWorkplaceAddress,
										 workplaceReservation.id, ref errorInRest));
								if (errorInRest) continue;
								// A null RESULT_SUCCESS, or any value other than CONST_STRING_OK,
								// skips this reservation without creating an entry.
								if (successResponse?.RESULT_SUCCESS == null || !successResponse.RESULT_SUCCESS.Equals(LocalizationTools.CONST_STRING_OK))
									continue;

								var appointmentSubject = LocalizationTools.APPOINTMENT_SUBJECT_WORKPLACE_RESERVATION;
								// The location is the building label followed by building,
								// address, floor and workplace, each pair joined by
								// CommaSeparator. With building B, address A, floor 3 and
								// workplace 12, it reads the label, then B, A, 3 and 12 with the
								// separator between each. The body reuses the same text after its
								// prefix.
								var appointmentLocation = LocalizationTools.APPOINTMENT_BODY_TEXT_BUILDING +
									foundWorkplaceAddress.addressReservationWorkplaces.building + LocalizationTools.CommaSeparator +
									foundWorkplaceAddress.addressReservationWorkplaces.address + LocalizationTools.CommaSeparator +
									foundWorkplaceAddress.addressReservationWorkplaces.floor + LocalizationTools.CommaSeparator +
									foundWorkplaceAddress.addressReservationWorkplaces.workplace;

								var appointmentBody = LocalizationTools.APPOINTMENT_BODY_TEXT_INFORMS_YOU_HAVE_RESERVATION + appointmentLocation;
								// The stored dates are parsed with DateTime.Parse under the
								// current culture, and the reservation id is stored as a string.
								app.AddAppointmentToOutlook(
									appointmentSubject,
									appointmentBody,
									false,
									appointmentLocation,
									DateTime.Parse(workplaceReservation.dateTimeFrom),
									DateTime.Parse(workplaceReservation.dateTimeTo),
									workplaceReservation.id.ToString(),
									null,
									TypeBookingObject.Workplace,
									foundWorkplaceAddress.addressReservationWorkplaces.workplace);
							}
						}
						catch (System.Exception)
						{
							// ignored
						}

						break;
					}

				case TypeBookingObject.ParkingLot:
					{
						try
						{
							var foundParkingLotAddress = new FoundAdressParkingLotReservationRoot();
							foreach (var parkingLotReservation in objectsReservationRoot.parkingLotsReservations)
							{
								if (app.IsAppointmentFoundedById(
									 parkingLotReservation.id.ToString(),
									 parkingLotReservation.dateTimeFrom,
									 parkingLotReservation.dateTimeTo,
									 TypeBookingObject.ParkingLot))
									continue;

								var response = string.Empty;
								var restPost = new RestPost();
								var successResponse = new PostGetSuccessResponse();
								var failResponse = new PostFAILURERoot();
								var errorInRest = false;
								await Task.Run(
									() => restPost.GetOutlookPluginAddressByParkingLotReservationId(
										ref successResponse,
										ref failResponse,
										ref response,
										ref foundParkingLotAddress,
										parkingLotReservation.id, ref errorInRest));

								if (errorInRest) continue;
								if (successResponse?.RESULT_SUCCESS == null || !successResponse.RESULT_SUCCESS.Equals(LocalizationTools.CONST_STRING_OK))
									continue;

								var appointmentSubject = LocalizationTools.APPOINTMENT_SUBJECT_PARKING_LOT_RESERVATION;
								var appointmentLocation = LocalizationTools.APPOINTMENT_BODY_TEXT_BUILDING +
									foundParkingLotAddress.addressReservationParkingLot.building + LocalizationTools.CommaSeparator +
									foundParkingLotAddress.addressReservationParkingLot.address + LocalizationTools.CommaSeparator +
									foundParkingLotAddress.addressReservationParkingLot.floor + LocalizationTools.CommaSeparator +
									foundParkingLotAddress.addressReservationParkingLot.parkingLot;

								var appointmentBody = LocalizationTools.APPOINTMENT_BODY_TEXT_INFORMS_YOU_HAVE_RESERVATION + appointmentLocation;

								app.AddAppointmentToOutlook(
									appointmentSubject,
									appointmentBody,
									false,
									appointmentLocation,
									DateTime.Parse(parkingLotReservation.dateTimeFrom),
									DateTime.Parse(parkingLotReservation.dateTimeTo),
									parkingLotReservation.id.ToString(),
									null,
									TypeBookingObject.ParkingLot,
									foundParkingLotAddress.addressReservationParkingLot.parkingLot);
							}
						}
						catch (System.Exception)
						{
							// ignored
						}
				break;
					}

				case TypeBookingObject.Room:
					{
						try
						{
							var foundRoomAddress = new FoundAdressRoomReservationRoot();
							foreach (var appointmentV2 in objectsReservationRoot.roomsReservations)
							{
								// Rooms use IsRoomAppointmentFoundedById and pass the id
								// unchanged, while workplaces and parking lots convert theirs with
								// ToString.
								if (app.IsRoomAppointmentFoundedById(
									 appointmentV2.id,
									 appointmentV2.dateTimeFrom,
									 appointmentV2.dateTimeTo,
									 TypeBookingObject.Room))
									continue;

								var response = string.Empty;
								var restPost = new RestPost();
								var successResponse = new PostGetSuccessResponse();
								var failResponse = new PostFAILURERoot();
								var errorInRest = false;
								await Task.Run(
									() => restPost.GetOutlookPluginAddressByAppointmentV2Id(
										ref successResponse,
										ref failResponse,
										ref response,
										ref foundRoomAddress,
										appointmentV2.id, ref errorInRest));
								
								if (errorInRest) continue;
								if (successResponse?.RESULT_SUCCESS == null || !successResponse.RESULT_SUCCESS.Equals(LocalizationTools.CONST_STRING_OK))
									continue;

								var appointmentSubject = LocalizationTools.APPOINTMENT_SUBJECT_ROOM_RESERVATION;
								var appointmentLocation = LocalizationTools.APPOINTMENT_BODY_TEXT_BUILDING +
									foundRoomAddress.addressReservationRoom.building + LocalizationTools.CommaSeparator +
									foundRoomAddress.addressReservationRoom.address + LocalizationTools.CommaSeparator +
									foundRoomAddress.addressReservationRoom.floor + LocalizationTools.CommaSeparator +
									foundRoomAddress.addressReservationRoom.room;

								var appointmentBody = LocalizationTools.APPOINTMENT_BODY_TEXT_INFORMS_YOU_HAVE_RESERVATION + appointmentLocation;
								app.AddAppointmentToOutlook(
									appointmentSubject,
									appointmentBody,
									false,
									appointmentLocation,
									DateTime.Parse(appointmentV2.dateTimeFrom),
									DateTime.Parse(appointmentV2.dateTimeTo),
									appointmentV2.id.ToString(),
									null,
									TypeBookingObject.Room,
									foundRoomAddress.addressReservationRoom.room);
							}
						}
						catch (System.Exception)
						{
							// ignored
						}

						break;
					}
			}
		}
		/// <summary>
		/// Replaces a null root, or any null list, with an empty one. The given object is returned
		/// when there is one, so a null root can only be repaired through the return value.
		/// </summary>
		private static ObjectsReservationRoot CheckObjectsReservationsForNull(ObjectsReservationRoot foundObjectsReservations)
		{
			if (foundObjectsReservations == null)
				foundObjectsReservations = new ObjectsReservationRoot();
			if (foundObjectsReservations.workplacesReservations == null)
				foundObjectsReservations.workplacesReservations = new List<WorkplacesReservationData>();
			if (foundObjectsReservations.parkingLotsReservations == null)
				foundObjectsReservations.parkingLotsReservations = new List<ParkingLotsReservationData>();
			if (foundObjectsReservations.roomsReservations == null)
				foundObjectsReservations.roomsReservations = new List<RoomReservationData>();
			return foundObjectsReservations;
		}
		private void GetEmailsFromOutlook(ICollection<string> listAccountSmtp)
		{
			// The list is cleared before the null check, so a missing account collection leaves it
			// empty. Duplicate addresses are not removed.
			var accounts = Application.Session.Accounts;
			listAccountSmtp.Clear();
			if (accounts == null)
				return;
			foreach (Outlook.Account account in accounts)
			{
				// Exceptions are swallowed per account, so a failing account only drops its own
				// address.
				try
				{
					// An account with both SmtpAddress and UserName set contributes SmtpAddress.
					// Otherwise the current user's address entry is used: its Exchange primary
					// SMTP address when its type equals CONST_STRING_OAE_TYPE_EX, and its plain
					// Address for any other type.
					if (string.IsNullOrEmpty(account.SmtpAddress) || string.IsNullOrEmpty(account.UserName))
					{
						var outAddressEntry = account.CurrentUser.AddressEntry;
						if (outAddressEntry.Type.Equals(LocalizationTools.CONST_STRING_OAE_TYPE_EX))
						{
							var exchUser = outAddressEntry.GetExchangeUser();
							// An Exchange user without a primary SMTP address adds nothing to the
							// list.
							if (exchUser?.PrimarySmtpAddress != null)
								listAccountSmtp.Add(exchUser.PrimarySmtpAddress);
						}
						else
						{
							listAccountSmtp.Add(outAddressEntry.Address);
						}
					}
					else
					{
						listAccountSmtp.Add(account.SmtpAddress);
					}
				}
				catch (System.Exception)
				{
					// ignored
				}
			}
		}
	}
}
