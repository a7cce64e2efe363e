/*
 * Runs a hearing search page where action handlers work on the rows selected in the hearing grid.
 * Each handler first runs a per-hearing access check through CheckAccessControlForSpecificAction.
 * It then either lists the hearing keys the user may not act on, or opens a modal popup or child
 * applet. Popup save handlers gather their edit boxes and pass an action name and values to
 * CloseModalView. UpdateHearing and DeleteHearings apply the change to the selected rows or to the
 * key list saved in applet state, then rerun the search. The "ToBeDeletedList" state value and the
 * popup-source session entry carry data between steps, and CleanUpStateSettings removes both.
 */
using System;
using System.Collections;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using Welririx.Core;
using Welririx.Core.Business;
using Welririx.Core.Data;
using Welririx.UI.Web.Controls;
using Welririx.UI.Web.Events;
using Welririx.Search;
using Welririx.CDR.Planning;

namespace Welririx.CDR.Planning
{
	public class HearingLookupApplet : Welririx.Search.SearchApplet
	{
		/// <summary>
		/// Only a suffix of the grid's control key; GetControlName finds the full key in
		/// ControlValues that ends with it.
		/// </summary>
		const string m_HEARING_GRID_ID = "gdHearingList";
		/// <summary>
		/// Moniker passed to NewComponent to create the IPlanHearing component used for access
		/// checks, updates and deletes.
		/// </summary>
		const string m_Moniker_Hearing = "Welririx.CDR.Planning.PlanHearing";
		/// <summary>
		/// Moniker passed to NewComponent to create the IPlanHearingType component that
		/// OnHearingTypeChange loads by key.
		/// </summary>
		const string m_Moniker_HearingType = "Welririx.CDR.Planning.PlanHearingType";

		#region Properties
		/// <summary>
		/// Session key for the control that opened the hearing-type popup; prefixing InstanceId
		/// gives each applet instance its own key.
		/// </summary>
		protected string SessionPopupSource
		{
			get
			{
				return this.VContext.InstanceId + "_SOURCE";
			}
		}

		#endregion //Properties

		#region Protected Methods
		/// <summary>
		/// After the base cleanup, drops the pending delete list and any popup-source entry left in
		/// session by a popup that never called back.
		/// </summary>
		protected override void CleanUpStateSettings()
		{
			base.CleanUpStateSettings();
			this.ClearStateValue("ToBeDeletedList");
			if (VContext.Session[this.SessionPopupSource] != null)
			{
				VContext.Session.Remove(this.SessionPopupSource);
			}
		}
		#endregion //Protected Methods

		#region Public Methods
		//InitView() - Visual Applet Only
		public override Result InitView()
		{
			return InitView(false, PagePath + "/HearingLookup.ascx");
		}

		/// <summary>
		/// Marks the applet clean only when the base load succeeded; a failed load leaves IsClean
		/// as it was.
		/// </summary>
		protected override Result InitialLoad()
		{
			Result oResult = base.InitialLoad();
			if (oResult.IsSuccess) this.IsClean = true;
			return oResult;
		}

		/// <summary>
		/// Opens the schedule date/time popup only when at least one row is selected and every
		/// selected hearing passes the "ChangeSchedule" access check; otherwise it shows a message
		/// and leaves the popup closed.
		/// </summary>
		public Result OpenScheduleDateTimeWindow()
		{
			Result oResult = Result.Success;

			string sControlName = this.GetControlName(m_HEARING_GRID_ID);
			GridState gs = this.GetControlValue(sControlName) as GridState;

			// The message box result is not assigned, so an empty selection returns Success.
			if (gs == null || gs.SelectedRows == null || gs.SelectedRows.Count == 0)
			{
				this.OpenMessageBox("Select a row from the grid.");
			}
			else
			{
				ArrayList invalidKeys = new ArrayList();
				oResult = this.CheckAccessControlForSpecificAction("ChangeSchedule", ref invalidKeys);
				if (oResult.IsSuccess)
				{
					if (invalidKeys.Count > 0)
					{
						string invalidKey = "";
						// Joins the denied keys with ", "; for keys 12 and 15 the loop builds "12,
						// 15, ".
						for (int i = 0; i < invalidKeys.Count; i++)
						{
							invalidKey += invalidKeys[i].ToString() + ", ";
						}
						// Trims the trailing ", " so 12 and 15 read "12, 15"; invalidKeys is
						// non-empty here, so the string has at least two characters.
						invalidKey = invalidKey.Substring(0, invalidKey.Length - 2);
						oResult += this.OpenMessageBox("Insufficient access to update schedule for hearing(s) '" + invalidKey + "'. Deselect these hearings.");
					}
					else
					{
						oResult = this.OpenModalWindow(this.PagePath + "/ScheduleDateTimePopup.aspx", 350, 320, "Schedule Date and Time");
					}
				}
			}

			return oResult;
		}

		/// <summary>
		/// Same selection and "ChangeSchedule" access gate as OpenScheduleDateTimeWindow, but opens
		/// the location popup.
		/// </summary>
		public Result OpenScheduleLocationWindow()
		{
			Result oResult = Result.Success;

			string sControlName = this.GetControlName(m_HEARING_GRID_ID);
			GridState gs = this.GetControlValue(sControlName) as GridState;

			if (gs == null || gs.SelectedRows == null || gs.SelectedRows.Count == 0)
			{
				this.OpenMessageBox("Select a row from the grid.");
			}
			else
			{
				ArrayList invalidKeys = new ArrayList();
				oResult = this.CheckAccessControlForSpecificAction("ChangeSchedule", ref invalidKeys);
				if (oResult.IsSuccess)
				{
					if (invalidKeys.Count > 0)
					{
						string invalidKey = "";
						for (int i = 0; i < invalidKeys.Count; i++)
						{
							invalidKey += invalidKeys[i].ToString() + ", ";
						}
						invalidKey = invalidKey.Substring(0, invalidKey.Length - 2);
						oResult += this.OpenMessageBox("Insufficient access to update schedule for hearing(s) '" + invalidKey + "'. Deselect these hearings.");
					}
					else
					{
						oResult = this.OpenModalWindow(this.PagePath + "/ScheduleLocationPopup.aspx", 550, 236, "Schedule Location");
					}
				}
			}
			return oResult;
		}

		/// <summary>
		/// Record-results gate; an empty selection returns early, and the access result is merged
		/// into oResult with += rather than replacing it.
		/// </summary>
		public Result OnRecordResults()
		{
			Result oResult = Result.Success;

			string sControlName = this.GetControlName(m_HEARING_GRID_ID);
			GridState gs = this.GetControlValue(sControlName) as GridState;

			if (gs == null || gs.SelectedRows == null || gs.SelectedRows.Count == 0)
			{
				this.OpenMessageBox("Select a row from the grid.");
				return Result.Success;
			}

			ArrayList invalidKeys = new ArrayList();
			oResult += this.CheckAccessControlForSpecificAction("RecordResults", ref invalidKeys);
			if (oResult.IsSuccess)
			{
				if (invalidKeys.Count > 0)
				{
					string invalidKey = "";
					for (int i = 0; i < invalidKeys.Count; i++)
					{
						invalidKey += invalidKeys[i].ToString() + ", ";
					}
					invalidKey = invalidKey.Substring(0, invalidKey.Length - 2);
					oResult += this.OpenMessageBox("Insufficient access to record results for hearing(s) '" + invalidKey + "'. Deselect these hearings.");
				}
				else
				{
					oResult = this.OpenModalWindow(this.PagePath + "/RecordResultsPopup.aspx", 500, 286, "Record Results");
				}
			}
			return oResult;
		}

		/// <summary>
		/// Save handler of the date/time popup; when validation fails nothing is closed and Success
		/// is returned, so the popup stays open.
		/// </summary>
		public Result OnScheduleDateTimeSave()
		{
			Result oResult = Result.Success;

			try
			{
				if (this.ValidatePageControls())
				{
					object oDateTime = this.GetControlValue("ebScheduleDateTime");
					// The first element "DateTime" tags the kind of update; the array becomes
					// UpdateHearing's params and is passed to the hearing component unchanged.
					oResult = this.CloseModalView("UpdateHearing", new object[]{"DateTime", oDateTime});
				}
			}
			catch (Exception ex)
			{
				// Exceptions are shown in an error box and oResult keeps its last value, so
				// callers see Success if the failure came before CloseModalView returned.
				this.OpenErrorBox(ex);
			}
			return oResult;
		}

		public Result OnScheduleLocationSave()
		{
			Result oResult = Result.Success;

			try
			{
				if (this.ValidatePageControls())
				{
					object oLocation = this.GetControlValue("ebHearingLocation");
					// "Location" tags the update, followed by the single location value.
					oResult = this.CloseModalView("UpdateHearing", new object[]{"Location", oLocation});
				}
			}
			catch (Exception ex)
			{
				this.OpenErrorBox(ex);
			}
			return oResult;
		}

		public Result OnRecordResultsSave()
		{
			Result oResult = Result.Success;

			try
			{
				if (this.ValidatePageControls())
				{
				    object oResultCode = this.GetControlValue("ebResult");
				    object oResultDate = this.GetControlValue("ebResultDate");
					object oRecordBy = this.GetControlValue("ebRecordBy");
					object oResultNotes = this.GetControlValue("ebResultNotes");

					// "Result" tag followed by four values in a fixed order: result code, result
					// date, recorded by, notes.
					oResult = this.CloseModalView("UpdateHearing", new object[]{"Result", oResultCode, oResultDate, oRecordBy, oResultNotes});
				}
			}
			catch (Exception ex)
			{
				this.OpenErrorBox(ex);
			}
			return oResult;
		}

		/// <summary>
		/// Applies a popup's values to every selected hearing at once. It collects the
		/// PlanHearingKey cell of each selected row and passes the list by ref with the tagged
		/// params. It then reports any keys the component leaves in the list. On success it reruns
		/// the search and clears the grid selection.
		/// </summary>
		public Result UpdateHearing(params object[] oParams)
		{
			Result oResult = Result.Success;
			try
			{
				string sControlName = this.GetControlName(m_HEARING_GRID_ID);
				GridState gs = this.GetControlValue(sControlName) as GridState;
				// No selection returns Success without touching any hearing.
				if (gs == null || gs.SelectedRows == null || gs.SelectedRows.Count == 0) return oResult;

				//retrieve the hearing key from the selected row
				IPlanHearing oHearing = (IPlanHearing)this.NewComponent(m_Moniker_Hearing, this.CurrentUser);
				if (oHearing != null)
				{
					ArrayList arraySelectedHearings = new ArrayList();
					foreach (GridState.GridRow grdRow in gs.SelectedRows)
					{
						object oHearingKey = grdRow.Cells.GetByInternalColumnID("PlanHearingKey").Value;
						arraySelectedHearings.Add(oHearingKey);
					}

					// The component edits the list in place: on return it holds only the keys it
					// did not update, so an empty list means every hearing was updated.
					oResult = oHearing.UpdateMutlipleHearingsWithDetails(ref arraySelectedHearings, oParams);
					if (arraySelectedHearings.Count > 0)
					{
						string sMessage = "The following hearing(s) cannot be updated due to invalid result code\n";
						IPlanHearing oHearingErroneous = (IPlanHearing)this.NewComponent(m_Moniker_Hearing, this.CurrentUser.UserInfo);
						if (oHearingErroneous != null)
						{
							foreach (object oHearingKey in arraySelectedHearings)
							{
								// The unboxing cast requires int keys; any other type throws
								// InvalidCastException, which the catch block shows in an error
								// box.
								oHearingErroneous.PlanHearingKey = (int)oHearingKey;
								oResult += oHearingErroneous.LoadByKey();
								// Each failed key adds a new line, so keys 7 and 9 give the
								// header, a blank line, then "7" and "9" on separate lines.
								sMessage += "\n" + oHearingErroneous.PlanHearingKey;
							}
						}

						oResult += this.OpenMessageBox(sMessage);
					}

					// Any failed load or message box merged above makes this false and skips the
					// refresh.
					if (oResult.IsSuccess)
					{
						oResult = this.PerformSearch();
						if (oResult.IsSuccess)
						{
							// Clears the selection after the refresh so the next action does not
							// act on rows from the previous result.
							GridState oHearingGrid = (GridState)this.GetControlValContaining(m_HEARING_GRID_ID);
							if (oHearingGrid != null)
								oResult = oHearingGrid.ClearSelections();
						}
					}
				}
			}
			catch (Exception ex)
			{
				this.OpenErrorBox(ex);
			}
			return oResult;
		}

		public Result ClosePopupNoAction()
		{
			return this.CloseModalView(false);
		}

		/// <summary>
		/// Opens the hearing-type picker as a child applet with OnHearingTypeChange as its
		/// callback. The current hearing-type and application-type values are passed as arguments.
		/// ToString throws if either control value is null, and the catch shows that in an error
		/// box.
		/// </summary>
		public Result OnHearingTypePopup()
		{
			Result oResult = Result.Success;
			try
			{
				string sHearingTypeEditBox = this.GetControlValueContaining("ebHearingType").ToString();
				string sApplicationType = this.GetControlValueContaining("ebApplicationType").ToString();

				// Records which control raised the popup; OnHearingTypeChange reads this value
				// back as the name of the control to fill.
				this.VContext.Session[this.SessionPopupSource] = this.VContext.SourceID;

				return this.CallChildApplet(
					"Welririx.CDR.Planning.PlanningHearingTypePopupApplet",
					new EventDelegate(OnHearingTypeChange),
					new object[] { sHearingTypeEditBox, sApplicationType });
			}
			catch (Exception ex)
			{
				this.OpenErrorBox(ex);
			}
			return oResult;
		}

		/// <summary>
		/// Callback from the hearing-type picker. It accepts only a GridState as first argument and
		/// loads the hearing type by the grid's SelectedKey. It writes that type's HearingType text
		/// into the control recorded in session. If no row is found, the control is left unchanged.
		/// </summary>
		public Result OnHearingTypeChange(params object[] keys)
		{
			Result oResult = Result.Success;

			try
			{
				if ((keys != null) && (keys.Length > 0) && (keys[0] is GridState))
				{
					string sSelectedHearingType = (string)this.VContext.Session[this.SessionPopupSource];
					// The session entry is removed as soon as it is read, whether or not the load
					// below succeeds.
					this.VContext.Session.Remove(this.SessionPopupSource);

					GridState selectedHearingValue = keys[0] as GridState;
					if (selectedHearingValue != null)
					{
						IPlanHearingType oPlanHearingType = (IPlanHearingType)this.NewComponent(m_Moniker_HearingType, this.CurrentUser);
						if (oPlanHearingType != null)
						{
							oPlanHearingType.HearingTypeKey = Converter.CastToInt(selectedHearingValue.SelectedKey);
							oResult = oPlanHearingType.LoadByKey();
							if (oResult.IsSuccess && !oResult.IsNoDataFound)
							{
							    oResult = this.SetControlValue(sSelectedHearingType, oPlanHearingType.HearingType);
							}
						}
					}
				}
			}
			catch(Exception ex)
			{
				this.OpenErrorBox(ex);
			}
			return oResult;
		}
		#endregion //Public Methods

		#region Attendee Methods

		/// <summary>
		/// Gate for adding attendees; on success the child applet receives "Add" and the live
		/// SelectedRows collection, with no callback.
		/// </summary>
		public Result OnAddNewAttendee()
		{
			Result oResult = Result.Success;

			string sControlName = this.GetControlName(m_HEARING_GRID_ID);
			GridState gs = this.GetControlValue(sControlName) as GridState;

			if (gs == null || gs.SelectedRows == null || gs.SelectedRows.Count == 0)
			{
				this.OpenMessageBox("Select a row from the grid.");
			}
			else
			{
				ArrayList invalidKeys = new ArrayList();
				oResult = this.CheckAccessControlForSpecificAction("AddAttendee", ref invalidKeys);
				if (oResult.IsSuccess)
				{
					if (invalidKeys.Count > 0)
					{
						string invalidKey = "";
						for (int i = 0; i < invalidKeys.Count; i++)
						{
							invalidKey += invalidKeys[i].ToString() + ", ";
						}
						invalidKey = invalidKey.Substring(0, invalidKey.Length - 2);
						oResult += this.OpenMessageBox("Insufficient access to add attendees for hearing(s) '" + invalidKey + "'. Deselect these hearings.");
					}
					else
					{
						oResult = this.CallChildApplet("Welririx.CDR.Planning.HearingAttendeeApplet", null, new object[]{"Add", gs.SelectedRows});
					}
				}
			}
			return oResult;
		}

		/// <summary>
		/// Same as OnAddNewAttendee but checks "RemoveAttendees" and passes "Remove" to the child
		/// applet.
		/// </summary>
		public Result OnRemoveAttendees()
		{
			Result oResult = Result.Success;

			string sControlName = this.GetControlName(m_HEARING_GRID_ID);
			GridState gs = this.GetControlValue(sControlName) as GridState;

			if (gs == null || gs.SelectedRows == null || gs.SelectedRows.Count == 0)
			{
				this.OpenMessageBox("Select a row from the grid.");
			}
			else
			{
				ArrayList invalidKeys = new ArrayList();
				oResult = this.CheckAccessControlForSpecificAction("RemoveAttendees", ref invalidKeys);
				if (oResult.IsSuccess)
				{
					if (invalidKeys.Count > 0)
					{
						string invalidKey = "";
						for (int i = 0; i < invalidKeys.Count; i++)
						{
							invalidKey += invalidKeys[i].ToString() + ", ";
						}
						invalidKey = invalidKey.Substring(0, invalidKey.Length - 2);
						oResult += this.OpenMessageBox("Insufficient access to remove attendees for hearing(s) '" + invalidKey + "'. Deselect these hearings.");
					}
					else
					{
						oResult = this.CallChildApplet("Welririx.CDR.Planning.HearingAttendeeApplet", null, new object[]{"Remove", gs.SelectedRows});
					}
				}
			}
			return oResult;
		}

		#endregion //Attendee Methods

		#region Delete Hearings Methods

		/// <summary>
		/// First half of deletion: checks "DeleteHearing" access, saves the selected keys in applet
		/// state, and opens the confirm popup. DeleteHearings later reads the saved list instead of
		/// the grid.
		/// </summary>
		public Result OnDeleteHearings()
		{
			Result oResult = Result.Success;
			string sControlName = this.GetControlName(m_HEARING_GRID_ID);
			GridState gs = this.GetControlValue(sControlName) as GridState;

			if (gs == null || gs.SelectedRows == null || gs.SelectedRows.Count == 0)
			{
				oResult = this.OpenMessageBox("Select a row from the grid.");
			}
			else
			{
				ArrayList arrayToBeDeleted = new ArrayList();
				ArrayList invalidKeys = new ArrayList();
				oResult = this.CheckAccessControlForSpecificAction("DeleteHearing", ref invalidKeys);
				if (oResult.IsSuccess)
				{
					if (invalidKeys.Count > 0)
					{
						string invalidKey = "";
						for (int i = 0; i < invalidKeys.Count; i++)
						{
							invalidKey += invalidKeys[i].ToString() + ", ";
						}
						invalidKey = invalidKey.Substring(0, invalidKey.Length - 2);
						oResult += this.OpenMessageBox("Insufficient access to delete hearing(s) '" + invalidKey + "'. Deselect these hearings.");
					}

					else
					{
						for (int i = 0; i < gs.SelectedRows.Count; i++)
						{
							// Cell 0 is taken as the hearing key, the same cell the access check
							// loads by; it is stored as a string.
							arrayToBeDeleted.Add(gs.SelectedRows[i].Cells[0].Value.ToString());
						}

						//save into session
						this.SaveStateValue("ToBeDeletedList", arrayToBeDeleted);

						oResult = this.OpenModalWindow(this.PagePath + "/HearingDeleteConfirm.aspx", 400, 236, "Hearing Delete Confirm");
					}
				}
			}

			return oResult;
		}

		/// <summary>
		/// Cancel closes the view without acting; the saved list stays in state until the next
		/// delete request overwrites it or cleanup removes it.
		/// </summary>
		public Result OnDeleteConfirmCancel()
		{
			return this.CloseView(false);
		}

		/// <summary>
		/// Passes "DeleteHearings" to CloseModalView, naming the method that performs the deletion.
		/// </summary>
		public Result OnDeleteConfirmOK()
		{
			return this.CloseModalView("DeleteHearings");
		}

		/// <summary>
		/// Deletes every key saved by OnDeleteHearings, then reruns the search. If the hearing
		/// component cannot be created, oResult stays Success and the search still runs.
		/// </summary>
		public Result DeleteHearings()
		{
			Result oResult = Result.Success;
			try
			{
				ArrayList keyList = (System.Collections.ArrayList)this.GetStateValue("ToBeDeletedList");
				IPlanHearing oHearing = (IPlanHearing)this.NewComponent(m_Moniker_Hearing, this.CurrentUser);
				if (oHearing != null)
				{
					oResult = oHearing.DeleteMultipleHearings(keyList);
				}

				if (oResult.IsSuccess) oResult = this.PerformSearch();
			}
			catch (Exception ex)
			{
				this.OpenErrorBox(ex);
			}
			return oResult;
		}

		#endregion //Delete Hearings Methods

		#region Overrides
		/// <summary>
		/// When the grid is missing, returns Success without searching. When the "cbNoResult"
		/// checkbox is ticked, it adds a NullEqual condition on PlanHearing.HearingResult.Code
		/// through PerformSearchAddingWhereOps; otherwise it runs the base search.
		/// </summary>
		public override Result PerformSearch()
		{
			Result oResult = Result.Success;
			try
			{
				GridState oHearingGrid = (GridState)this.GetControlValueContaining(m_HEARING_GRID_ID);
				if(oHearingGrid == null) return oResult;

				object oHearingNoResult = this.GetControlValueContaining("cbNoResult");
				// The (bool) cast throws if the checkbox value is not a bool; the catch shows that
				// in an error box.
				if(oHearingNoResult != null && (bool)oHearingNoResult)
				{
					DBOperativeCollection oWhereOps = new DBOperativeCollection();
					oWhereOps.Add(new IDOperativeByCommonID("CDR.Planning", "PlanHearing.HearingResult.Code", ComparisonOperator.NullEqual, "null"));
					oResult = this.PerformSearchAddingWhereOps(oWhereOps);
				}
				else
				{
					oResult = base.PerformSearch();
				}
			}
			catch(Exception ex)
			{
				this.OpenErrorBox(ex);
			}
			return oResult;
		}

		/// <summary>
		/// Ticking the no-result checkbox empties the result edit box; unticking leaves it as it
		/// is.
		/// </summary>
		public Result OnResultChange()
		{
			Result oResult = Result.Success;
			object oHearingNoResult = this.GetControlValueContaining("cbNoResult");
			if (oHearingNoResult != null && (bool)oHearingNoResult)
			{
				this.SetControlValueContaining("ebResult", "");
			}
			return oResult;
		}
		/// <summary>
		/// Always empties the result edit box.
		/// </summary>
		public Result OnSelect()
		{
			this.SetControlValueContaining("ebResult", "");
			return Result.Success;
		}
		#endregion

		#region private methods
		/// <summary>
		/// Returns the first ControlValues key ending with sName, or "" if none does; for example
		/// "ctl1_gdHearingList" matches "gdHearingList". If several keys match, the first one the
		/// enumerator yields wins.
		/// </summary>
		private string GetControlName(string sName)
		{
			string sControlName = "";
			IDictionaryEnumerator idControlNames = this.VContext.ControlValues.GetEnumerator();
			if (idControlNames != null)
			{
				while (idControlNames.MoveNext())
				{
					if (idControlNames.Key.ToString().EndsWith(sName))
					{
						sControlName = idControlNames.Key.ToString();
						break;
					}
				}
			}

			return sControlName;
		}

		/// <summary>
		/// Loads each selected hearing by its cell 0 key and builds two access paths from its
		/// application type, hearing type and status. Any hearing for which
		/// CurrentUser.HaveAccRight returns false is added to invalidKeys. An empty action returns
		/// Success untouched. No selection, a missing component, or a hearing that fails to load
		/// adds error 4073003.
		/// </summary>
		private Result CheckAccessControlForSpecificAction(string CurrentAction, ref ArrayList invalidKeys)
		{
			Result oResult = Result.Success;
			if (CurrentAction != null && CurrentAction.Length > 0)
			{
				string sControlName = this.GetControlName(m_HEARING_GRID_ID);
				GridState gs = this.GetControlValue(sControlName) as GridState;

				IPlanHearing oHearing = (IPlanHearing)this.NewComponent(m_Moniker_Hearing);
				// A null list is replaced so callers can always read Count afterwards.
				if (invalidKeys == null) invalidKeys = new ArrayList();
				if (oHearing != null && invalidKeys != null)
				{
					if (gs != null && gs.SelectedRows.Count > 0)
					{
						GridState.GridRowCollection gridRows = gs.SelectedRows;
						string sHearingType = NullDefault.StringDefault;
						string sApplType = NullDefault.StringDefault;
						string sStatus = NullDefault.StringDefault;

						foreach (GridState.GridRow gridRow in gridRows)
						{
							// One component is reused for every row; only PlanHearingKey changes
							// before each LoadByKey.
							oHearing.PlanHearingKey = Converter.CastToInt(gridRow.Cells[0].Value);
							oResult = oHearing.LoadByKey();

							if (oResult.IsSuccess && !oResult.IsNoDataFound)
							{
								string sAccessAction = "";
								string sAccessStatusCode = "";
								sHearingType = oHearing.HearingType.HearingType;
								sApplType = oHearing.Application.ApplicationType.ApplicationType;
								sStatus = oHearing.Application.PlanApplicationStatus.Code; 

								// For an application type "A", hearing type "H" and status "S"
								// under "DeleteHearing", the paths end in ".../A/Hearing/H/View
								// Hearing/Delete" and ".../Delete/Status/S".
								switch(CurrentAction)
								{
									case "RecordResults":
										sAccessAction = "CDR/Planning/Application Types/" + sApplType + "/Hearing/" + sHearingType + "/View Hearing/View Record Results/Update";
										sAccessStatusCode = "CDR/Planning/Status Codes/Hearing/Lookup Hearings/Action Menu/Record Results/Status/" + oHearing.Application.PlanApplicationStatus.Code;
										break;

									case "AddAttendee":
										sAccessAction = "CDR/Planning/Application Types/" + sApplType + "/Hearing/" + sHearingType + "/View Hearing/View Attendees/Add";
										sAccessStatusCode = "CDR/Planning/Status Codes/Hearing/View Hearing/View Attendees/Add/Status/" + sStatus;
										break;

									case "DeleteHearing":
										sAccessAction = "CDR/Planning/Application Types/" + sApplType + "/Hearing/" + sHearingType + "/View Hearing/Delete";
										sAccessStatusCode = "CDR/Planning/Status Codes/Hearing/View Hearing/Delete/Status/" + sStatus;
										break;

									case "RemoveAttendees":
										sAccessAction = "CDR/Planning/Application Types/" + sApplType + "/Hearing/" + sHearingType + "/View Hearing/View Attendees/Delete";
										sAccessStatusCode = "CDR/Planning/Status Codes/Hearing/View Hearing/View Attendees/Delete/Status/" + sStatus;
										break;

									case "ChangeSchedule":
										sAccessAction = "CDR/Planning/Application Types/" + sApplType + "/Hearing/" + sHearingType + "/View Hearing/Update Schedule";
										sAccessStatusCode = "CDR/Planning/Status Codes/Hearing/View Hearing/Update Schedule/Status/" + sStatus;
										break;

									default:
										break;
								}

								if (!this.CurrentUser.HaveAccRight(sAccessAction, sAccessStatusCode))
								{
									invalidKeys.Add(oHearing.PlanHearingKey);
								}
							} 
							else
							{
								// Stops at the first hearing that fails to load, so invalidKeys
								// may hold only part of the result; every caller reads invalidKeys
								// only when oResult succeeds.
								oResult += new Result(4073003, ResultSeverity.Error, "Hearing Access Validation Failed");
								break;
							}
						}
					}
					else
					{
						oResult += new Result(4073003, ResultSeverity.Error, "Hearing Access Validation Failed");
					}
				}
				else
				{
					oResult += new Result(4073003, ResultSeverity.Error, "Hearing Access Validation Failed");
				}
			}
						
			return oResult;
		}

		private Result DisableSaveButton(Boolean Enable, String strNavigationBarID, String strSaveButtonID)
		{
			Result oResult = Result.Success;

			oResult += this.Page.AddCommand(new CmdSetInternalButtonDisabled(strNavigationBarID, strSaveButtonID, Enable));

			return oResult;
		}
		#endregion
	}
}
