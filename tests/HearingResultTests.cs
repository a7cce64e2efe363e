/*
 * Drives the hearing results applet: searching with criteria, recording one hearing's result
 * through a dialog with a result code popup, deleting, and picking a group or hearing type from
 * popups. Results opens the applet, types each criteria pair in order and searches. Record then
 * selects one hearing and opens the record dialog with a code typed in. Tests read PlanHearing and
 * PlanningApplication to check what was stored and whether the application's status moved to
 * HEARD.
 */
using System;
using System.Collections.Generic;
using Welririx.UI.Web;
using Xunit;

namespace Welririx.Tests
{
	/// <summary>Hearing results (HearingResultApplet), recording one hearing's result and the popups.</summary>
	public class HearingResultTests : HostTest
	{
		/// <summary>
		/// criteria holds id and value pairs; with an odd count, criteria[i + 1] throws
		/// IndexOutOfRangeException on the last id.
		/// </summary>
		private static void Results(params string[] criteria)
		{
			WebHost.OpenApplet("Welririx.CDR.Planning.HearingResultApplet");
			for (int i = 0; i < criteria.Length; i += 2) WebHost.Type(criteria[i], criteria[i + 1]);
			WebHost.Press("btnSearch");
		}

		/// <summary>
		/// Leaves the dialog open and unsaved so the test can open the code popup or press button1
		/// itself.
		/// </summary>
		private static void Record(string hearingKey, string code)
		{
			Results();
			WebHost.Select("gdHearingList", hearingKey);
			WebHost.Press("mcmdRecordResult");
			WebHost.Type("ebResult", code);
		}

		[Fact]
		public void RecordedResultIsStoredAndTheApplicationMovesOn()
		{
			// The recorder box defaults to Planner, and the popup filters codes by the typed A,
			// listing only APPR. After button1 the dialog closes, the grid's third row shows APPR
			// and application 3 moves to HEARD.
			Record("4", "A");
			Assert.Equal("Planner", Field("ebRecordBy"));
			WebHost.Popup("ebResult");
			Assert.Equal(new List<string> { "APPR" }, Keys("gdFilterCode"));
			WebHost.Select("gdFilterCode", "APPR");
			WebHost.Press("btnSelect");
			Assert.Equal("APPR", Field("ebResult"));
			WebHost.Press("button1");

			Assert.Single(WebHost.Windows);
			Assert.Equal("APPR", Grid("gdHearingList").Rows[2].Cells[5].Value);
			Assert.Equal("APPR", Scalar("SELECT HearingResult FROM PlanHearing WHERE PlanHearingKey = 4"));
			Assert.Equal("HEARD", Scalar("SELECT PlanApplicationStatus FROM PlanningApplication WHERE PlanningApplicationKey = 3"));
		}

		[Fact]
		public void RecordingAgainLeavesTheStatusWhereTheFirstSavePutIt()
		{
			Record("5", "APPR");
			WebHost.Press("button1");
			Assert.Equal("HEARD", Scalar("SELECT PlanApplicationStatus FROM PlanningApplication WHERE PlanningApplicationKey = 4"));
		}

		/// <summary>
		/// Hearing 3 on application 2 still has no result, so recording DENY on hearing 2 leaves
		/// the application's status at NEW.
		/// </summary>
		[Fact]
		public void ApplicationWithAHearingStillOpenKeepsItsStatus()
		{
			Record("2", "DENY");
			WebHost.Press("button1");
			Assert.Equal("DENY", Scalar("SELECT HearingResult FROM PlanHearing WHERE PlanHearingKey = 2"));
			Assert.Equal("NEW", Scalar("SELECT PlanApplicationStatus FROM PlanningApplication WHERE PlanningApplicationKey = 2"));
		}

		[Fact]
		public void CodeTheTypeDoesNotAcceptSavesNothing()
		{
			Record("3", "DEFR");
			WebHost.Press("button1");
			Assert.Equal("Invalid Hearing Result", WebHost.Top.Validation["ebResult"]);
			Assert.Equal(DBNull.Value, Scalar("SELECT HearingResult FROM PlanHearing WHERE PlanHearingKey = 3"));
		}

		/// <summary>
		/// No selection and a two-row selection each give their own message, and neither opens the
		/// dialog.
		/// </summary>
		[Fact]
		public void RecordNeedsExactlyOneRow()
		{
			Results();
			WebHost.Press("mcmdRecordResult");
			Assert.Equal("Message: Select a row from the grid.", Messages);
			WebHost.Select("gdHearingList", "2", "3");
			WebHost.Press("mcmdRecordResult");
			Assert.Equal("Message: Select only one row from the grid.", Messages);
			Assert.Single(WebHost.Windows);
		}

		/// <summary>
		/// Picking group 3 writes its name, Old Town, and the search finds only hearing 5. Adding
		/// cbNoResult excludes it, since hearing 5 already has a result.
		/// </summary>
		[Fact]
		public void PickedGroupAndNoResultNarrowTheSearch()
		{
			Results();
			WebHost.Popup("ebGroupName");
			WebHost.Select("gdApplicationGroup", "3");
			WebHost.Press("btnSelect");
			Assert.Equal("Old Town", Field("ebGroupName"));
			WebHost.Press("btnSearch");
			Assert.Equal(new List<string> { "5" }, Keys("gdHearingList"));
			WebHost.Type("cbNoResult", "true");
			WebHost.Press("btnSearch");
			Assert.Empty(Keys("gdHearingList"));
		}

		[Fact]
		public void DeleteAfterConfirmation()
		{
			Results();
			WebHost.Select("gdHearingList", "5");
			WebHost.Press("mcmdDelete");
			WebHost.Press("btnOK");
			Assert.Equal(new List<string> { "2", "3", "4", "6" }, Keys("gdHearingList"));
			Assert.Equal(0L, Convert.ToInt64(Scalar("SELECT COUNT(*) FROM PlanHearingLog WHERE PlanHearing = 5")));
		}

		/// <summary>
		/// Unlike the lookup's popup, picking type 3 here writes its key into the box, and the
		/// search then returns hearing 3.
		/// </summary>
		[Fact]
		public void PickedHearingTypeSearchesByItsKey()
		{
			Results();
			WebHost.Popup("ebHearingType");
			WebHost.Select("gdSearch", "3");
			WebHost.Press("btnSelect");
			Assert.Equal("3", Field("ebHearingType"));
			WebHost.Press("btnSearch");
			Assert.Equal(new List<string> { "3" }, Keys("gdHearingList"));
		}
	}
}
