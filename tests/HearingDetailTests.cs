/*
 * Covers hearing details: choosing a detail type in a popup to add a detail to a hearing, editing
 * that detail in the detail viewer, and the change log applet that shows saved descriptions.
 * DetailsTab runs the lookup, zooms into hearing 2 and shows its details tab, so most tests start
 * from the hearing viewer stacked above the lookup. Rights are narrowed with Grant before
 * navigating, and results are checked both on screen and in the HearingDetail, PlanHearing and
 * PlanHearingLog tables.
 */
using System;
using System.Collections.Generic;
using Welririx.UI.Web;
using Welririx.UI.Web.Controls;
using Xunit;

namespace Welririx.Tests
{
	/// <summary>Hearing details: the detail type popup, the detail viewer and its change log.</summary>
	public class HearingDetailTests : HostTest
	{
		/// <summary>
		/// Zooming opens the viewer as a second window on top of the lookup, which is why tests
		/// later assert two windows.
		/// </summary>
		private static void DetailsTab()
		{
			Lookup();
			WebHost.Zoom("gdHearingList", "2");
			WebHost.ShowTab("tpgHearingDetailsPage");
		}

		/// <summary>
		/// Casts to Button, so passing the id of another kind of control throws
		/// InvalidCastException.
		/// </summary>
		private static bool Disabled(string id) { return ((Button)WebHost.Find(WebHost.Top.Page, id)).Disabled; }

		/// <summary>
		/// The popup offers types 2 and 4 and keeps its select button disabled until a row is
		/// picked. Picking 4 adds detail 3, whose description starts as the type's name, Traffic
		/// review. After Save and Close the comment appears in the grid's second row, and the log
		/// applet shows the saved description in its first row.
		/// </summary>
		[Fact]
		public void PickedTypeBecomesADetailWhoseSavedChangeIsLogged()
		{
			DetailsTab();
			WebHost.RowAdd("gridHearingDetails");
			Assert.True(Disabled("NavBarSelectButton"));
			Assert.Equal(new List<string> { "2", "4" }, Keys("HearingDetailTypeGrid"));
			WebHost.Select("HearingDetailTypeGrid", "4");
			Assert.False(Disabled("NavBarSelectButton"));
			WebHost.Press("NavBarSelectButton");

			WebHost.Zoom("gridHearingDetails", "3");
			Assert.Equal("Traffic review", Field("ebDescription"));
			WebHost.Type("ebDescription", "Count the cars");
			WebHost.ShowTab("tbComment");
			WebHost.Type("hcComments", "At rush hour");
			WebHost.Press("btnSaveClose");
			Assert.Equal(2, WebHost.Windows.Count);
			Assert.Equal("At rush hour", Grid("gridHearingDetails").Rows[1].Cells[2].Value);
			Assert.Equal("Count the cars", Scalar("SELECT Description FROM HearingDetail WHERE HearingDetailKey = 3"));

			WebHost.OpenApplet("Welririx.CDR.Planning.PlanHearingDetailLogApplet", 3);
			Assert.Equal("Count the cars", Field("ebDescription"));
			Assert.Equal("Count the cars", Grid("gDetailsLog").Rows[0].Cells[2].Value);
		}

		/// <summary>
		/// The changed log comment is stored only after btnSaveLog and then button1. The detail
		/// viewer is opened for detail 2 and saves a description; after that the hearing itself is
		/// edited and saved. The asserts check that the hearing's later save kept the detail's
		/// description.
		/// </summary>
		[Fact]
		public void ChangedLogIsStoredAndADetailSavedElsewhereSurvivesTheHearingsSave()
		{
			WebHost.OpenApplet("Welririx.CDR.Planning.CreateHearingApplet", 2);
			WebHost.RowChange("gdLog", "2");
			WebHost.Type("HTMLComments1", "Notices mailed twice");
			WebHost.Press("btnSaveLog");
			WebHost.Press("button1");
			Assert.Equal("Notices mailed twice", Scalar("SELECT Comments FROM PlanHearingLog WHERE HearingLogKey = 2"));

			DetailsTab();
			WebHost.OpenApplet("Welririx.CDR.Planning.PlanHearingViewerDetailApplet", 2);
			WebHost.Type("ebDescription", "Night survey");
			WebHost.Press("btnSaveClose");
			WebHost.Press("btEdit");
			WebHost.Type("ebDocketNumber", "D-555");
			WebHost.Press("btSave");
			Assert.Equal("Night survey", Scalar("SELECT Description FROM HearingDetail WHERE HearingDetailKey = 2"));
			Assert.Equal("D-555", Scalar("SELECT DocketNumber FROM PlanHearing WHERE PlanHearingKey = 2"));
		}

		/// <summary>
		/// Adding type 4 gives the grid two rows for the viewer to step through; after previous and
		/// then next, the viewer must show Traffic review, the name of type 4.
		/// </summary>
		[Fact]
		public void ViewerWalksTheDetailsGrid()
		{
			DetailsTab();
			WebHost.RowAdd("gridHearingDetails");
			WebHost.Select("HearingDetailTypeGrid", "4");
			WebHost.Press("NavBarSelectButton");
			WebHost.Zoom("gridHearingDetails", "2");
			WebHost.Press("btPrevious");
			WebHost.Press("btNext");
			Assert.Equal("Traffic review", Field("ebDetailType"));
		}

		/// <summary>
		/// Only view rights are granted, with no right to update details or to view their comments.
		/// As a result both save buttons are disabled and the comment box is hidden on its tab.
		/// </summary>
		[Fact]
		public void WithoutUpdateAccessSavingIsDisabledAndWithoutViewTheCommentsHide()
		{
			Grant("CDR/Planning/Application Types", "CDR/Planning/Status Codes/Hearing/View Hearing",
				"CDR/Planning/Hearing Detail Types/Noise study/View");
			DetailsTab();
			WebHost.Zoom("gridHearingDetails", "2");
			Assert.True(Disabled("btnSave") && Disabled("btnSaveClose"));
			WebHost.ShowTab("tbComment");
			Assert.False(WebHost.Find(WebHost.Top.Page, "hcComments").Visible);
		}

		/// <summary>
		/// Opened with key 999, the popup lists types 3 and 4; pressing select without choosing a
		/// row closes it and leaves one window.
		/// </summary>
		[Fact]
		public void PopupForATypeWithoutANameListsTheTypesWithoutAClass()
		{
			WebHost.OpenApplet("Welririx.CDR.Planning.PlanHearingDetailsPopupApplet", 999);
			Assert.Equal(new List<string> { "3", "4" }, Keys("HearingDetailTypeGrid"));
			WebHost.Press("NavBarSelectButton");
			Assert.Single(WebHost.Windows);
		}

		/// <summary>
		/// With an empty key the log applet loads no rows and leaves the description box empty.
		/// </summary>
		[Fact]
		public void ChangeLogOpenedWithoutAKeyLoadsNothing()
		{
			WebHost.OpenApplet("Welririx.CDR.Planning.PlanHearingDetailLogApplet", "");
			Assert.Empty(Grid("gDetailsLog").Rows);
			Assert.Equal("", Field("ebDescription"));
		}
	}
}
