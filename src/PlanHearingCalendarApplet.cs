using System;
using Welririx.Core;
using Welririx.Core.Business;
using Welririx.Core.Data;
using Welririx.UI.Web;
using Welririx.UI.Web.Controls;
using Welririx.UI.Web.Events;


using Welririx.Core.Calendar;



namespace Welririx.CDR.Planning
{
	/// <summary>
	/// This applet will be a Contained Applet in something always,
	/// hence the ContainedVisualApplet base rather than the VisualApplet
	/// base.
	/// </summary>
	public class PlanHearingCalendarApplet : ContainedVisualApplet, ICalendarPopulator
	{	
		//--------------------------------------------------------------------------

		#region Init
			
		/// <summary>
		/// Constructor
		/// </summary>
		public PlanHearingCalendarApplet()
		{
			
		}
		
		/// <summary>
		/// Loads the data in the applet.
		/// </summary>
		/// <returns>A Result, describing the outcome of this operation.</returns>
		public override Result InitView()
		{
			Result retVal = Result.Success;

			return retVal;
		}
 
		/// <summary>
		/// Populates a list with summary calendar events.
		/// </summary>
		/// <returns>A Result, describing the outcome of this operation.</returns>
		public Result GetSummaryCalendarItems (ISummaryCalendarItemCollection oItems, string[] oEmployeeIds, bool showCompleted, bool showUnassigned)
		{
			Result retVal = Result.Success;
			string loadStr = "PlanHearingMonthDisplay";

			//Only do this when Unassigned is clicked.
			if (showUnassigned)
			{
				//Get a list of hearings scheduled in this range
				IPlanHearingCollection phearingList = (IPlanHearingCollection)NewComponent("Welririx.CDR.Planning.PlanHearingCollection");
				phearingList.Clear();

				//Add the filter
				DBOperativeCollection parms = new DBOperativeCollection();
				// The range is widened to whole days: begin at midnight and end at 23:59:59, so
				// hearings at any time on the boundary days are included.
				parms.Add(new IDOperativeByCommonID("CDR.Planning", "PlanHearing.ScheduleDateTime", ComparisonOperator.GreaterThanOrEqual, new DateTime(oItems.BeginRange.Year, oItems.BeginRange.Month, oItems.BeginRange.Day, 0, 0, 0)));
				parms.Add(new IDOperativeByCommonID("CDR.Planning", "PlanHearing.ScheduleDateTime", ComparisonOperator.LessThanOrEqual, new DateTime(oItems.EndRange.Year, oItems.EndRange.Month, oItems.EndRange.Day, 23, 59, 59)));

				// When completed hearings are hidden, a filter on the hearing result code is
				// added; otherwise every hearing in the range is loaded.
				if (showCompleted == false)
				{
					//Filter out the completed items: keep the hearings without a result.
					parms.Add(new IDOperativeByCommonID("CDR.Planning", "PlanHearing.HearingResult.Code", ComparisonOperator.IsNull, " "));
				}

				//Load result
				retVal = phearingList.Load(parms);

				// A failed load returns its Result unchanged and adds no items.
				if (retVal.IsSuccess && phearingList.Count > 0)
				{
					//Creates an item for each date.
					for (DateTime x = oItems.BeginRange; x <= oItems.EndRange; x = x.AddDays(1))
					{
						//because there can be more than one entry per date, add it.
						int count = 0;
						// Each day rescans the whole loaded list, so the cost is days times
						// hearings; this gives one summary entry per day with its count.
						foreach(IPlanHearing item in phearingList)
						{
							if (item.ScheduleDateTime.Date == x.Date)
							{
								count++;
							}
						}

						// Days with no hearings get no summary item at all, not a zero count.
						if (count > 0)
						{
							// The key is reset each day because LoadLocalString replaces it with
							// the formatted text through ref.
							loadStr = "PlanHearingMonthDisplay";
							// Failures from loading localized text are accumulated into the
							// result, not returned early.
							retVal += base.LoadLocalString(ref loadStr, loadStr, count.ToString());
							oItems.Add(new SummaryCalendarItem(x, loadStr));							
						}
					}
				}
			}

			return retVal;
		}
 
		/// <summary>
		/// Populates a list with detailed calendar events.
		/// </summary>
		/// <returns>A Result, describing the outcome of this operation.</returns>
		public Result GetDetailCalendarItems (IDetailCalendarItemCollection oItems, string[] oEmployeeIds, bool showCompleted, bool showUnassigned)
		{
			Result retVal = Result.Success;
			string loadStr = "PlanHearingDailyType";
			string loadStrDesc = "PlanHearingDailyDesc";

			//Only do this when Unassigned is checked.
			if (showUnassigned)
			{
				IPlanHearingCollection phearingList = (IPlanHearingCollection)NewComponent("Welririx.CDR.Planning.PlanHearingCollection");

				// A null component means nothing is loaded and the method returns Success.
				if (phearingList != null)
				{
					phearingList.Clear();

					//Add the filter
					DBOperativeCollection parms = new DBOperativeCollection();
					parms.Add(new IDOperativeByCommonID("CDR.Planning", "PlanHearing.ScheduleDateTime", ComparisonOperator.GreaterThanOrEqual, new DateTime(oItems.BeginRange.Year, oItems.BeginRange.Month, oItems.BeginRange.Day, 0, 0, 0)));
					parms.Add(new IDOperativeByCommonID("CDR.Planning", "PlanHearing.ScheduleDateTime", ComparisonOperator.LessThanOrEqual, new DateTime(oItems.EndRange.Year, oItems.EndRange.Month, oItems.EndRange.Day, 23, 59, 59)));

					if (showCompleted == false)
					{
						//Filter out the completed items: keep the hearings without a result.
						parms.Add(new IDOperativeByCommonID("CDR.Planning", "PlanHearing.HearingResult.Code", ComparisonOperator.IsNull, " "));
					}

					//Load result
					retVal = phearingList.Load(parms);

					if (retVal.IsSuccess && phearingList.Count > 0)
					{
						//Creates an item for each date.
						foreach(IPlanHearing item in phearingList)
						{
							// Both keys are reset per hearing because the ref calls overwrite them
							// with localized text from the previous pass.
							loadStr = "HearingDailyType";
							loadStrDesc = "HearingDailyDesc";

							//we will need to mess with loading string
							base.LoadLocalString(ref loadStr, loadStr);

							//load hearing type
							base.LoadLocalString(ref loadStrDesc, loadStrDesc, item.HearingType.HearingType);

							// The hearing key becomes the item key, which OnZoom and
							// OnRescheduleItem later parse back to an int; start and end are the
							// same instant.
							DetailCalendarItem detailItem = new DetailCalendarItem(item.PlanHearingKey.ToString(), item.ScheduleDateTime, item.ScheduleDateTime, loadStr, " ", loadStrDesc, item);
							oItems.Add( detailItem );
						}
						// Rescheduling is enabled only when at least one hearing was loaded, using
						// the last localized type text.
						oItems.SetCanReschedule (true, loadStr);

					}
				}
			}

			return retVal;
		}
			
		/// <summary>
		/// Opens plan hearing window if user double clicked.
		/// </summary>
		/// <returns>A Result, describing the outcome of this operation.</returns>
		public Result OnZoom(string sKey)
		{
			Result retVal = Result.Success;

			// The key is converted to an int for the viewer; when the viewer closes, ViewerClosed
			// asks the parent to refresh.
			retVal += CallChildApplet("Welririx.CDR.Planning.HearingInfoViewerApplet", new EventDelegate(ViewerClosed), Converter.CastToInt(sKey), true);

			return retVal;
		}

		public Result ViewerClosed( params object[] returnValues)
		{
			return CallParentDelegate("RefreshForChild");
		}
	
		public Result OnRescheduleItem(string key, string empid, DateTime startDate, IDetailCalendarItemCollection items)
		{
			Result retVal = Result.Success;

			IPlanHearing hearing = (IPlanHearing)NewComponent("Welririx.CDR.Planning.PlanHearing");
			// Int32.Parse throws on a key that is not numeric, so keys must come from items built
			// by this applet.
			hearing.PlanHearingKey = Int32.Parse(key);
			retVal = hearing.LoadByKey();
			if(retVal.IsSuccess)
			{
				// Any non-blank employee id rejects the move with an error, since hearings cannot
				// be assigned to employees; a blank id means the plain calendar.
				if(empid.Trim().Length > 0)
				{
					retVal = new Result(0, ResultSeverity.Error, "Planning Hearings cannot be assigned to employees.");
				}
				else
				{
					// The hearing moves to the new day and keeps its scheduled time of day.
					hearing.ScheduleDateTime = startDate.Date + hearing.ScheduleDateTime.TimeOfDay;
		
					retVal = hearing.Update();
					if(retVal.IsSuccess)
					{						
						string loadStr = "HearingDailyType";
						string loadStrDesc;

						loadStrDesc = "HearingDailyDesc";

						//we will need to mess with loading string
						base.LoadLocalString(ref loadStr, loadStr);

						//load hearing type
						base.LoadLocalString(ref loadStrDesc, loadStrDesc, hearing.HearingType.HearingType);

						// The updated hearing is added back to the calendar collection as a
						// reschedulable item so it shows on its new date.
						DetailCalendarItem detailItem = new DetailCalendarItem(hearing.PlanHearingKey.ToString(), hearing.ScheduleDateTime, hearing.ScheduleDateTime, loadStr, " ", loadStrDesc, hearing);
						detailItem.CanReschedule = true;
						items.Add( detailItem );
					}
				}
			}

			return retVal;
		}
		#endregion
	}
}
