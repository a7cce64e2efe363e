/*
 * Tests for the hearing calendar shown inside the calendar screen, run on the sample data with
 * today set to 2026-12-14. The month view lists one row per date, keyed by that date, with a
 * hearing count. The day view lists one row per hearing, keyed by its PlanHearingKey. The tests
 * check dragging, the completed and unassigned filters, deletion from another applet and the
 * viewer round-trip against both the grid and the PlanHearing table.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Welririx.UI.Web;
using Xunit;

namespace Welririx.Tests
{
	/// <summary>The hearing calendar (PlanHearingCalendarApplet) in the calendar screen.</summary>
	public class PlanHearingCalendarTests : HostTest
	{
		private static void Calendar()
		{
			WebHost.OpenApplet("Welririx.UI.Web.CalendarApplet", "Welririx.CDR.Planning.PlanHearingCalendarApplet");
		}

		private static List<string> Texts()
		{
			// Cell 3 is empty in month view, which is why the expected month strings end in a
			// space.
			return Grid("gdItems").Rows.Select(r => r.Key + " " + r.Cells[2].Value + " " + r.Cells[3].Value).ToList();
		}

		[Fact]
		public void MonthCountsEachDaysHearingsTheDayListsThemAndADragMovesOneKeepingItsTime()
		{
			Calendar();
			Assert.Equal(new List<string> { "2026-12-10 1 hearing(s) ", "2026-12-15 3 hearing(s) ", "2026-12-18 1 hearing(s) " }, Texts());
			// While the month view is shown, this drag only yields the "Not allowed." message.
			WebHost.Drag("3", "2026-12-17", "");
			Assert.Equal("Message: Not allowed.", Messages);
			// Zooming a date row switches the grid to that day's hearings.
			WebHost.Zoom("gdItems", "2026-12-15");
			Assert.Equal(new List<string> { "2 Hearing PUBLIC hearing", "3 Hearing COUNCIL hearing", "4 Hearing PUBLIC hearing" }, Texts());
			// Hearing 3 is at 14:00, and the later drag to the 31st must keep that time.
			Assert.Equal(new DateTime(2026, 12, 15, 14, 0, 0), Grid("gdItems").Rows[1].Cells[1].Value);

			// Dropping hearing 2 on its own day moves it to the end of the list.
			WebHost.Drag("2", "2026-12-15", "");
			Assert.Equal(new List<string> { "3 Hearing COUNCIL hearing", "4 Hearing PUBLIC hearing", "2 Hearing PUBLIC hearing" }, Texts());

			WebHost.Drag("3", "2026-12-31", "");
			Assert.Equal(new DateTime(2026, 12, 31, 14, 0, 0), Scalar("SELECT ScheduleDateTime FROM PlanHearing WHERE PlanHearingKey = 3"));
			Assert.Equal(new List<string> { "3 Hearing COUNCIL hearing" }, Texts());
			WebHost.Press("btnMonth");
			// Moving hearing 3 lowers the count for the 15th from 3 to 2 and adds a row for the
			// 31st.
			Assert.Equal(new List<string> { "2026-12-10 1 hearing(s) ", "2026-12-15 2 hearing(s) ", "2026-12-18 1 hearing(s) ", "2026-12-31 1 hearing(s) " }, Texts());
		}

		[Fact]
		public void CompletedHearingsShowOnlyWhenAskedAndNothingWithoutUnassigned()
		{
			Calendar();
			WebHost.Type("cbShowCompleted", "false");
			WebHost.Press("btnMonth");
			// Hiding completed hearings removes the row for the 10th.
			Assert.Equal(new List<string> { "2026-12-15 3 hearing(s) ", "2026-12-18 1 hearing(s) " }, Texts());
			WebHost.Type("cbShowUnassigned", "false");
			WebHost.Press("btnMonth");
			// Also hiding unassigned hearings empties the month, so every remaining sample hearing
			// counts as unassigned.
			Assert.Empty(Texts());
		}

		[Fact]
		public void DragOntoAnEmployeeIsRefused()
		{
			Calendar();
			WebHost.Type("ebDate", "2026-12-18");
			WebHost.Press("btnDay");
			// The third argument is the employee the hearing is dropped on, and the hearing stays
			// at 09:00 on the 18th.
			WebHost.Drag("6", "2026-12-19", "E7");
			Assert.Equal("Error: Planning Hearings cannot be assigned to employees.", Messages);
			Assert.Equal(new DateTime(2026, 12, 18, 9, 0, 0), Scalar("SELECT ScheduleDateTime FROM PlanHearing WHERE PlanHearingKey = 6"));
		}

		[Fact]
		public void DragOfAHearingDeletedMeanwhileFailsAndStoresNothing()
		{
			Calendar();
			WebHost.Type("ebDate", "2026-12-15");
			WebHost.Press("btnDay");
			// Hearing 4 is deleted through another applet while the calendar still lists it.
			WebHost.OpenApplet("Welririx.CDR.Planning.HearingResultApplet");
			WebHost.Press("btnSearch");
			WebHost.Select("gdHearingList", "4");
			WebHost.Press("mcmdDelete");
			WebHost.Press("btnOK");
			WebHost.Close();
			WebHost.Drag("4", "2026-12-17", "");
			Assert.Equal("Error: PlanHearing 4 no longer exists.", Messages);
			Assert.Equal(4L, Convert.ToInt64(Scalar("SELECT COUNT(*) FROM PlanHearing")));
		}

		[Fact]
		public void DoubleClickOpensTheViewerWhoseClosingRefreshesTheCalendar()
		{
			Calendar();
			WebHost.Type("ebDate", "2026-12-18");
			WebHost.Press("btnDay");
			WebHost.Zoom("gdItems", "6");
			Assert.Equal("Rezoning second", Field("ebName"));
			WebHost.Press("btEdit");
			WebHost.Type("ebScheduleOn", "2026-12-21 09:00");
			// The new date on the 21st leaves nothing on the 18th, so the empty grid after closing
			// shows that the calendar was refreshed.
			WebHost.Press("btnSaveInformation");
			WebHost.Close();
			Assert.Empty(Texts());
		}
	}
}
