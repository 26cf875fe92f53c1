/*
 * Reacts to a changed calendar entry whose Start or End no longer matches the reservation times
 * stored as JSON in BillingInformation. Only entries whose stored subject equals
 * CONST_STRING_SMART_OFFICE, whose id is not "-5000" and whose booking type is known are handled.
 * A move the server caused, marked in _apptIdChangedByServer, is accepted without a prompt. Any
 * other move asks the user, sends Workplace and ParkingLot changes to the server, and restores the
 * old times on refusal or failure.
 */
using Microsoft.Office.Core;
using Microsoft.Office.Interop.Outlook;
using System;
using System.Web.Script.Serialization;
using System.Windows.Forms;

namespace OutlookAddIn2
{
	public partial class ThisAddIn
	{
		private void monitor_AppointmentModified(object sender,
			EventArgs<Microsoft.Office.Interop.Outlook.AppointmentItem> e)
		{
			if (!LogIn.Value) return;
			if (e.Value.BillingInformation == null) return;
			var serializer = new JavaScriptSerializer();
			var appointment = serializer.Deserialize<AppointmentInfo>(
				e.Value.BillingInformation);
			if (appointment != null
				 && appointment.id != null
				 && appointment.subject != null
				 && appointment.subject.Equals(LocalizationTools.CONST_STRING_SMART_OFFICE)
				 && !appointment.id.Equals("-5000"))
			{
				// JavaScriptSerializer returns DateTime values in UTC, so the stored dates are
				// converted to local time before they are compared with Start and End. When both
				// match, the edit did not touch the times and nothing happens.
				if (!appointment.dateFrom.ToLocalTime().Equals(e.Value.Start)
					 || !appointment.dateTo.ToLocalTime().Equals(e.Value.End))
				{
					var objectType = appointment.typeBookingObject;
					if (objectType == TypeBookingObject.Unknown)
						return;

					// The id is removed here, so each mark covers one event only. List.Remove
					// drops a single occurrence, so an id added twice lets two server moves
					// through.
					if (_apptIdChangedByServer.Contains(appointment.id))
					{
						_apptIdChangedByServer.Remove(appointment.id);
						var appointmentInfo = new AppointmentInfo()
						{
							subject = LocalizationTools.CONST_STRING_SMART_OFFICE,
							id = appointment.id,
							dateFrom = e.Value.Start,
							dateTo = e.Value.End,
							typeBookingObject = objectType
						};
						// Writing the new times into the stored JSON makes them match Start and
						// End. If Save raises this event again, the handler stops at the time
						// comparison.
						var billingInfoJson = serializer.Serialize(appointmentInfo);
						e.Value.BillingInformation = billingInfoJson;
						e.Value.Save();
					}
					else
					{
						var questionChange = MessageBox.Show(
							LocalizationTools.MESSAGE_BOX_BODY_TEXT_QUESTION_CHANGE_RESERVATION_TIME,
							LocalizationTools.MESSAGE_BOX_SUBJECT_NOTIFICATION,
							System.Windows.Forms.MessageBoxButtons.YesNo,
							System.Windows.Forms.MessageBoxIcon.Question);

						if (questionChange == DialogResult.Yes)
						{
							var successResponse = new PostGetSuccessResponse();
							var failResponse = new PostFAILURERoot();
							switch (objectType)
							{
								case TypeBookingObject.Workplace:
									{
										ChangeWorkplaceReservationsDateTime(
											appointment.id,
											-5000,
											e.Value.Start,
											e.Value.End,
											ref successResponse,
											ref failResponse);
										break;
									}

								case TypeBookingObject.ParkingLot:
									{
										ChangeParkingLotReservationsDateTime(
											appointment.id,
											-5000,
											e.Value.Start,
											e.Value.End,
											ref successResponse,
											ref failResponse);
										break;
									}

								case TypeBookingObject.Room:
									{
										// Room changes are not sent to the server. Nulling both
										// responses means the branch below always restores the old
										// times and skips the error box.
										successResponse = null;
										failResponse = null;
										break;
									}

								default:
									// Unknown
									break;
							}

							if (successResponse?.RESULT_SUCCESS == null)
							{
								// Restoring the stored times makes them equal the stored dates
								// again, so a further event from this Save ends early.
								e.Value.Start = appointment.dateFrom.ToLocalTime();
								e.Value.End = appointment.dateTo.ToLocalTime();
								e.Value.Save();

								if (failResponse != null)
									DetailedMessageBox.ShowMessage(
										failResponse.RESULT_FAILURE,
										LocalizationTools.MESSAGE_BOX_SUBJECT_ERROR,
										LocalizationTools.THIS_ADD_IN_MONITOR_APPOINTMENT_MODIFIED,
										failResponse.ERROR_CODE,
										"");
							}
							else
							{
								var appointmentInfo = new AppointmentInfo()
								{
									subject = LocalizationTools.CONST_STRING_SMART_OFFICE,
									id = appointment.id,
									dateFrom = e.Value.Start,
									dateTo = e.Value.End,
									typeBookingObject = objectType
								};
								var billingInfoJson = serializer.Serialize(appointmentInfo);
								e.Value.BillingInformation = billingInfoJson;
								e.Value.Save();

								MessageBox.Show(successResponse.RESULT_SUCCESS,
									LocalizationTools.MESSAGE_BOX_SUBJECT_NOTIFICATION);
							}
						}
						else
						{
							// Answering No restores the stored times without any server call.
							e.Value.Start = appointment.dateFrom.ToLocalTime();
							e.Value.End = appointment.dateTo.ToLocalTime();
							e.Value.Save();
						}
					}
				}
			}
		}
	}
}
