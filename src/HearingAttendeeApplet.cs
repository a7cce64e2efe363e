/*
 * Manages the attendees of the hearings picked in a lookup through two modal pages. InitView turns
 * each selected row into its PlanHearingKey, keeps that list in state and branches on the mode. In
 * Add mode a blank attendee is registered under m_ATTENDEE for the form to fill, and
 * OnSaveAttendee copies its name, title and comments into one new attendee for each stored key.
 * Otherwise the attendees of any stored hearing are loaded into a collection under
 * m_ATTENDEE_LIST, and OnRemoveAttendees deletes those picked in the grid. Each handler closes its
 * page only when every step succeeded.
 */
using System;
using System.Collections;
using Welririx.Core;
using Welririx.Core.Business;
using Welririx.Core.Data;
using Welririx.UI.Web;
using Welririx.UI.Web.Controls;

namespace Welririx.CDR.Planning
{
	/// <summary>
	/// Child applet of the hearing lookup for the attendees of the selected hearings: in "Add" mode it
	/// adds one attendee to every selected hearing (HearingAttendee.aspx), in "Remove" mode it lists
	/// their attendees and deletes the chosen ones (AttendeeList.aspx).
	/// </summary>
	public class HearingAttendeeApplet : Welririx.UI.Web.ChildVisualApplet
	{
		#region CONST
		const string m_ATTENDEE = "PlanHearingAttendee";
		const string m_ATTENDEE_LIST = "PlanHearingAttendeeCollection";
		const string m_ATTENDEE_LIST_GRID_ID = "gdAttendeeList";
		const string m_STATE_HEARINGKEYS = "HearingKeys";

		const string m_Moniker_HearingAttendee = "Welririx.CDR.Planning.PlanHearingAttendee";
		const string m_Moniker_HearingAttendeeCollection = "Welririx.CDR.Planning.PlanHearingAttendeeCollection";
		#endregion

		#region OVERRIDE MEMBER FUNCTIONS
		protected override void CleanUpStateSettings()
		{
			base.CleanUpStateSettings();
			ClearStateValue(m_STATE_HEARINGKEYS);
		}
		#endregion

		#region PUBLIC FUNCTIONS
		/// <summary>
		/// sMode is "Add" or "Remove"; rows are the hearing rows selected in the lookup.
		/// </summary>
		public Result InitView(string sMode, GridState.GridRowCollection rows)
		{
			Result result = Result.Success;
			try
			{
				ArrayList hearingKeys = new ArrayList();
				foreach (GridState.GridRow row in rows)
				{
					// The key is read from the cell with the internal column ID PlanHearingKey, so
					// every row passed in needs that column.
					hearingKeys.Add(Converter.CastToInt(row.Cells.GetByInternalColumnID("PlanHearingKey").Value));
				}
				SaveStateValue(m_STATE_HEARINGKEYS, hearingKeys);

				// Any mode other than exactly "Add" takes the remove path.
				if (sMode == "Add")
				{
					result = CompList.Add(m_Moniker_HearingAttendee, m_ATTENDEE);
					if (result.IsSuccess)
					{
						result = OpenModalWindow(PagePath + "/HearingAttendee.aspx", 500, 336, "Add Attendee");
					}
				}
				else
				{
					IPlanHearingAttendeeCollection eAttendees = (IPlanHearingAttendeeCollection)NewComponent(m_Moniker_HearingAttendeeCollection, CurrentUser);
					if (eAttendees != null)
					{
						// The attendees of any of the selected hearings.
						DBOperativeCollection oHearings = new DBOperativeCollection();
						// There is one equality per key, nested and joined by Or; keys 4 and 9
						// give PlanHearing = 4 Or PlanHearing = 9.
						foreach (int nKey in hearingKeys)
						{
							oHearings.Add(new IDOperativeByCommonID("CDR.Planning", "PlanHearingAttendee.PlanHearing", ComparisonOperator.EqualsTo, nKey));
						}
						DBOperativeCollection oWhere = new DBOperativeCollection();
						oWhere.Add(new IDOpNestCollection(oHearings, Concatinator.Or, Concatinator.And));
						result = eAttendees.Load(oWhere);
						if (result.IsSuccess)
						{
							CompList.Add(eAttendees, m_ATTENDEE_LIST);
							result = OpenModalWindow(PagePath + "/AttendeeList.aspx", 600, 436, "Remove Attendees");
						}
					}
				}
			}
			catch (Exception ex)
			{
				// After an exception the error box is shown and the result is returned as it
				// stood, which can still be Success.
				OpenErrorBox(ex);
			}
			return result;
		}
		#endregion

		#region USER FUNCTIONS
		/// <summary>
		/// Adds the attendee typed in to every selected hearing.
		/// </summary>
		public Result OnSaveAttendee()
		{
			Result result = Result.Success;
			// When validation fails, nothing is saved, the page stays open and Success is
			// returned.
			if (!ValidatePageControls())
			{
				return result;
			}
			IPlanHearingAttendee eAttendee = (IPlanHearingAttendee)CompList.GetByID(m_ATTENDEE);
			ArrayList hearingKeys = (ArrayList)GetStateValue(m_STATE_HEARINGKEYS);
			if (eAttendee != null && hearingKeys != null)
			{
				// Results are summed with +=, so one failed save makes the total fail and the page
				// stays open; saves already done are not undone here.
				foreach (int nKey in hearingKeys)
				{
					IPlanHearingAttendee eNew = (IPlanHearingAttendee)NewComponent(m_Moniker_HearingAttendee, CurrentUser);
					eNew.Name = eAttendee.Name;
					eNew.Title = eAttendee.Title;
					eNew.Comments = eAttendee.Comments;
					// Each copy is tied to exactly one hearing, so n selected hearings give n
					// attendee records.
					eNew.PlanHearing.PlanHearingKey = nKey;
					result += eNew.Update();
				}
				if (result.IsSuccess)
				{
					result = CloseModalView();
				}
			}
			return result;
		}

		/// <summary>
		/// Deletes the attendees chosen in the list.
		/// </summary>
		public Result OnRemoveAttendees()
		{
			Result result = Result.Success;
			GridState gs = GetControlValue(m_ATTENDEE_LIST_GRID_ID) as GridState;
			IPlanHearingAttendeeCollection eAttendees = (IPlanHearingAttendeeCollection)CompList.GetByID(m_ATTENDEE_LIST);
			if (gs == null || gs.SelectedRows.Count == 0)
			{
				return OpenMessageBox("Select a row from the grid.");
			}
			if (eAttendees != null)
			{
				foreach (GridState.GridRow row in gs.SelectedRows)
				{
					IComponent comp = null;
					// The first cell of the row is taken as the key to find the attendee in the
					// collection loaded by InitView.
					result += eAttendees.FindByKey(row.Cells[0].Value, ref comp);
					if (comp != null)
					{
						// The attendee is deleted from the store and then dropped from the
						// collection, so that a later lookup does not find it.
						result += ((BusinessObject)comp).Delete();
						result += eAttendees.Remove(comp);
					}
				}
				if (result.IsSuccess)
				{
					result = CloseModalView();
				}
			}
			return result;
		}

		public Result OnCloseAttendee()
		{
			// False tells the caller that nothing was saved or removed.
			return CloseModalView(false);
		}
		#endregion
	}
}
