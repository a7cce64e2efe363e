/*
 * Exercises the hearing viewer reached by zooming a hearing in the lookup. It covers stepping
 * through the lookup's rows; editing and saving results, attendees, logs, hearing details and
 * application details; and how access rights hide tabs or refuse edits. View runs the lookup and
 * zooms one key, so the viewer opens above the lookup window. Several tests save a result and then
 * read PlanningApplication to see whether the application's status has moved on. The rights tests
 * call Grant before View and then expect specific refusal messages when a hidden or read-only box
 * is typed into or a disabled button is pressed.
 */
using System;
using System.Collections.Generic;
using Welririx.UI.Web;
using Welririx.UI.Web.Controls;
using Xunit;

namespace Welririx.Tests
{
	/// <summary>The hearing viewer (HearingInfoViewerApplet) and its tabs.</summary>
	public class HearingInfoViewerTests : HostTest
	{
		private static void View(string key)
		{
			Lookup();
			WebHost.Zoom("gdHearingList", key);
		}

		private static long Count(string sql) { return Convert.ToInt64(Scalar(sql)); }

		/// <summary>
		/// Reads Visible on the top window's page; tab pages hidden for lack of rights report
		/// false.
		/// </summary>
		private static bool Shown(string id) { return WebHost.Find(WebHost.Top.Page, id).Visible; }

		/// <summary>
		/// The lookup order is 2, 3, 4, and next from hearing 3 moves to hearing 4, whose type
		/// enables btnSOP. Of the three previous presses from 4, the first two reach 3 and then 2,
		/// and the third hits the first row and raises the first-record message. Two next presses
		/// then return to hearing 4.
		/// </summary>
		[Fact]
		public void WalksTheLookupAndSavesAResultThatMovesTheApplicationOn()
		{
			View("3");
			Assert.Equal("Harbour council", Field("ebName"));
			Assert.True(((Button)WebHost.Find(WebHost.Top.Page, "btnSOP")).Disabled);
			WebHost.Press("btNext");
			Assert.Equal("Second subdivision", Field("ebName"));
			Assert.False(((Button)WebHost.Find(WebHost.Top.Page, "btnSOP")).Disabled);
			WebHost.Press("btPrevious");
			WebHost.Press("btPrevious");
			WebHost.Press("btPrevious");
			Assert.Equal("Message: First Record\nNo Previous Record For The Lookup", Messages);
			WebHost.Press("btNext");
			WebHost.Press("btNext");
			Assert.Equal("Second subdivision", Field("ebName"));

			// Saving a result with start and complete times stores APPR on hearing 4 and moves
			// application 3 to HEARD. Once saved, the viewer is no longer in edit mode, so the
			// result box on the previous hearing refuses typing.
			WebHost.Press("btEdit");
			WebHost.ShowTab("tabPage2");
			WebHost.Type("ebStartOn", "2026-12-15 16:00");
			WebHost.Type("ebCompleteOn", "2026-12-15 17:00");
			WebHost.Type("ebResult", "APPR");
			WebHost.Press("btSave");
			Assert.Equal("APPR", Scalar("SELECT HearingResult FROM PlanHearing WHERE PlanHearingKey = 4"));
			Assert.Equal("HEARD", Scalar("SELECT PlanApplicationStatus FROM PlanningApplication WHERE PlanningApplicationKey = 3"));
			WebHost.Press("btPrevious");
			WebHost.Type("ebResult", "DENY");
			Assert.Equal("Message: ebResult cannot be edited.", Messages);
		}

		/// <summary>
		/// XX is not a result code for hearing 4's type, so validation flags the box, whose key
		/// carries the tab page prefix. With a valid code, a complete time before the start time
		/// gives a message instead, and the stored result stays null.
		/// </summary>
		[Fact]
		public void ResultCodeTheTypeRejectsAndCompleteDateBeforeStartSaveNothing()
		{
			View("4");
			WebHost.Press("btEdit");
			WebHost.ShowTab("tabPage2");
			WebHost.Type("ebResult", "XX");
			WebHost.Press("btSave");
			Assert.Equal("Invalid Hearing Result", WebHost.Top.Validation["tabPage2_ebResult"]);

			WebHost.Type("ebResult", "APPR");
			WebHost.Type("ebStartOn", "2026-12-15 16:00");
			WebHost.Type("ebCompleteOn", "2026-12-15 15:00");
			WebHost.Press("btSave");
			Assert.Equal("Message: The complete date cannot be before the start date.", Messages);
			Assert.Equal(DBNull.Value, Scalar("SELECT HearingResult FROM PlanHearing WHERE PlanHearingKey = 4"));
		}

		/// <summary>
		/// Typing a result makes the complete date required, and filling in the complete date
		/// leaves Required false again.
		/// </summary>
		[Fact]
		public void ResultTextAndCompleteDateRequireEachOther()
		{
			View("4");
			WebHost.Press("btEdit");
			WebHost.ShowTab("tabPage2");
			WebHost.Type("ebResult", "APPR");
			Assert.True(((EditBox)WebHost.Find(WebHost.Top.Page, "ebCompleteOn")).Required);
			WebHost.Type("ebCompleteOn", "2026-12-15 17:00");
			Assert.False(((EditBox)WebHost.Find(WebHost.Top.Page, "ebCompleteOn")).Required);
		}

		/// <summary>
		/// Hearing 2 starts with one log row, so the grid grows to two. btnSaveLog alone stores the
		/// new Call entry, without a separate save of the hearing.
		/// </summary>
		[Fact]
		public void LogEntryAddedInTheViewerIsStoredAndShown()
		{
			View("2");
			WebHost.ShowTab("tabPage4");
			WebHost.RowAdd("gdLog");
			WebHost.Type("ebLogType", "Call");
			WebHost.Type("ebLogFromDate", "2026-12-14 10:00");
			WebHost.Press("btnSaveLog");
			Assert.Equal(2, Grid("gdLog").Rows.Count);
			Assert.Equal(1L, Count("SELECT COUNT(*) FROM PlanHearingLog WHERE PlanHearing = 2 AND LogType = 'Call'"));
		}

		/// <summary>
		/// The added row's key is generated, so it is read from the grid's second row before its
		/// name cell is edited. After btSave, Clerk and the new Bob are the hearing's only
		/// attendees.
		/// </summary>
		[Fact]
		public void AttendeesAreEditedInTheirGridAndSavedWithTheHearing()
		{
			View("2");
			WebHost.Press("btEdit");
			WebHost.ShowTab("tabPage3");
			WebHost.RowDelete("gdAttendee", "3");
			WebHost.RowAdd("gdAttendee");
			string added = Keys("gdAttendee")[1];
			WebHost.EditCell("gdAttendee", added, "gcAttendeeName", "Bob");
			WebHost.Press("btSave");
			Assert.Equal("Clerk,Bob", Scalar("SELECT GROUP_CONCAT(Name) FROM PlanHearingAttendee WHERE PlanHearing = 2"));
		}

		/// <summary>
		/// Hearing 2 already has a detail of type 2, so picking type 2 again adds nothing. Picking
		/// type 4 adds detail 3, and only one row of that type is stored.
		/// </summary>
		[Fact]
		public void DetailOfATypeTheHearingHasIsNotAddedAgain()
		{
			View("2");
			WebHost.ShowTab("tpgHearingDetailsPage");
			WebHost.RowAdd("gridHearingDetails");
			WebHost.Select("HearingDetailTypeGrid", "2");
			WebHost.Press("NavBarSelectButton");
			Assert.Equal(1L, Count("SELECT COUNT(*) FROM HearingDetail WHERE PlanHearing = 2"));
			WebHost.RowAdd("gridHearingDetails");
			WebHost.Select("HearingDetailTypeGrid", "4");
			WebHost.Press("NavBarSelectButton");
			Assert.Equal(new List<string> { "2", "3" }, Keys("gridHearingDetails"));
			Assert.Equal(1L, Count("SELECT COUNT(*) FROM HearingDetail WHERE PlanHearing = 2 AND HearingDetailType = 4"));
		}

		/// <summary>
		/// The application detail popup lists type 3 before type 2, and each pick adds one grid
		/// row. btnApplicationViewer then opens the viewer of the hearing's application, which
		/// shows its application number.
		/// </summary>
		[Fact]
		public void ApplicationDetailIsAddedOnceAndTheApplicationViewerOpens()
		{
			View("2");
			WebHost.ShowTab("tpgApplDetailsPage");
			WebHost.RowAdd("gridApplicationDetails");
			Assert.Equal(new List<string> { "3", "2" }, Keys("ApplicationDetailTypeGrid"));
			WebHost.Select("ApplicationDetailTypeGrid", "2");
			WebHost.Press("NavBarSelectButton");
			Assert.Equal(new List<string> { "2" }, Keys("gridApplicationDetails"));
			WebHost.RowAdd("gridApplicationDetails");
			WebHost.Select("ApplicationDetailTypeGrid", "3");
			WebHost.Press("NavBarSelectButton");
			Assert.Equal(new List<string> { "2", "3" }, Keys("gridApplicationDetails"));

			WebHost.Press("btnApplicationViewer");
			Assert.Equal("SUB-2026-001", Field("ebApplicationNumber"));
		}

		/// <summary>
		/// Opened from application 3's viewer, the hearing grid refuses row deletes. Saving hearing
		/// 4 with DENY and a complete time and then closing the hearing viewer refreshes the status
		/// box from Received to Heard, and the grid's eighth cell shows DENY.
		/// </summary>
		[Fact]
		public void SavingFromTheApplicationsGridRefreshesItsStatus()
		{
			WebHost.OpenApplet("Welririx.CDR.Planning.PlanApplicationViewerApplet", 3);
			Assert.Equal("Received", Field("ebStatus"));
			WebHost.RowDelete("gdPlanHearing", "4");
			Assert.Equal("Message: Not allowed.", Messages);
			WebHost.Zoom("gdPlanHearing", "4");
			WebHost.Press("btEdit");
			WebHost.ShowTab("tabPage2");
			WebHost.Type("ebResult", "DENY");
			WebHost.Type("ebCompleteOn", "2026-12-15 17:00");
			WebHost.Press("btSave");
			WebHost.Press("btClose");
			Assert.Equal("Heard", Field("ebStatus"));
			Assert.Equal("DENY", Grid("gdPlanHearing").Rows[0].Cells[7].Value);
		}

		/// <summary>
		/// Granting only the status codes path leaves no tab rights. Every tab except tabPageHidden
		/// is hidden, that tab is the one selected, reports are disabled, and typing into a hidden
		/// box is refused.
		/// </summary>
		[Fact]
		public void WithoutTabRightsOnlyTheFallbackTabShows()
		{
			Grant("CDR/Planning/Status Codes");
			View("2");
			Assert.False(Shown("tabPage1") || Shown("tabPage2") || Shown("tabPage4") || Shown("tpgHearingDetailsPage"));
			Assert.True(Shown("tabPageHidden"));
			Assert.Equal("tabPageHidden", ((TabPane)WebHost.Find(WebHost.Top.Page, "tpHearingInfo")).CurrentTab);
			Assert.True(((Button)WebHost.Find(WebHost.Top.Page, "btReports")).Disabled);
			WebHost.Type("ebLocation", "Hacked hall");
			Assert.Equal("Message: ebLocation is not shown.", Messages);
		}

		/// <summary>
		/// With view rights and no update right, btEdit is refused, boxes refuse typing and btSave
		/// is disabled. Pressing btnSaveInformation leaves the seeded City Hall location unchanged.
		/// </summary>
		[Fact]
		public void EditWithoutUpdateRightsIsRefusedAndNothingIsStored()
		{
			Grant("CDR/Planning/Application Types", "CDR/Planning/Status Codes/Hearing/View Hearing/View");
			View("2");
			WebHost.Press("btEdit");
			Assert.Equal("Message: You do not have access to edit this hearing.", Messages);
			WebHost.Type("ebLocation", "Hacked hall");
			Assert.Equal("Message: ebLocation cannot be edited.", Messages);
			WebHost.Press("btSave");
			Assert.Equal("Message: btSave is disabled.", Messages);
			WebHost.Press("btnSaveInformation");
			Assert.Equal("City Hall", Scalar("SELECT Location FROM PlanHearing WHERE PlanHearingKey = 2"));
		}

		/// <summary>
		/// The update right on PUBLIC hearings comes with a view-only results right. tabPage1 is
		/// hidden, so tabPage2 opens first; btEdit gives no message, yet the result box still
		/// refuses typing.
		/// </summary>
		[Fact]
		public void ResultsWithoutTheirUpdateRightOpenFirstAndRefuseTypingInEditMode()
		{
			Grant("CDR/Planning/Status Codes", "CDR/Planning/Application Types/Subdivision/Hearing/PUBLIC/View Hearing/Update",
				"CDR/Planning/Application Types/Subdivision/Hearing/PUBLIC/View Hearing/View Record Results/View Record Results");
			View("2");
			Assert.False(Shown("tabPage1"));
			Assert.Equal("tabPage2", ((TabPane)WebHost.Find(WebHost.Top.Page, "tpHearingInfo")).CurrentTab);
			WebHost.Press("btEdit");
			Assert.Empty(WebHost.Messages);
			WebHost.Type("ebResult", "APPR");
			Assert.Equal("Message: ebResult cannot be edited.", Messages);
		}

		/// <summary>
		/// View-only rights on the log and detail grids make row add and row change answer Not
		/// allowed. No popup opens, so only the lookup and viewer windows remain, and the log count
		/// stays at one.
		/// </summary>
		[Fact]
		public void RowActionsThatTheGridsRightsDenyAreRefused()
		{
			string type = "CDR/Planning/Application Types/Subdivision/Hearing/PUBLIC/View Hearing/";
			Grant("CDR/Planning/Status Codes", type + "View Log/View Log/View Log", type + "View Hearing Details/View Hearing Details");
			View("2");
			WebHost.RowAdd("gdLog");
			Assert.Equal("Message: Not allowed.", Messages);
			WebHost.RowChange("gdLog", "2");
			Assert.Equal("Message: Not allowed.", Messages);
			WebHost.ShowTab("tpgHearingDetailsPage");
			WebHost.RowAdd("gridHearingDetails");
			Assert.Equal("Message: Not allowed.", Messages);
			Assert.Equal(2, WebHost.Windows.Count);
			Assert.Equal(1L, Count("SELECT COUNT(*) FROM PlanHearingLog WHERE PlanHearing = 2"));
		}
	}
}
