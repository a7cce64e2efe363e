/*
 * Drives the hearing creation and edit screens through WebHost and checks both what the screens
 * show and the rows written to PlanHearing, PlanHearingAttendee and PlanHearingLog. NewHearing
 * opens application 2's viewer, adds a hearing and fills its fields, but leaves the form unsaved
 * so each test can add more input before pressing button1. The assertions read the database
 * through Scalar and Count, so they rely on the seeded data. That data holds five hearings,
 * including hearing 2 of type 2 on application 2, which has one log row and two attendees.
 */
using System;
using System.Collections.Generic;
using Welririx.UI.Web;
using Xunit;

namespace Welririx.Tests
{
	/// <summary>An application's hearings, and creating or editing a hearing (CreateHearingApplet).</summary>
	public class CreateHearingTests : HostTest
	{
		/// <summary>
		/// Name and location are fixed, so only the type and the schedule string vary between
		/// tests.
		/// </summary>
		private static void NewHearing(string type, string scheduleOn)
		{
			WebHost.OpenApplet("Welririx.CDR.Planning.PlanApplicationViewerApplet", 2);
			WebHost.Press("btnAddHearing");
			WebHost.Type("ddbHearingType", type);
			WebHost.Type("ebName", "Annex hearing");
			WebHost.Type("ebLocation", "Town Hall");
			WebHost.Type("ebScheduleOn", scheduleOn);
		}

		/// <summary>
		/// Converts the scalar to long so it can be compared with long literals such as 5L,
		/// whatever integer type the query returns.
		/// </summary>
		private static long Count(string sql) { return Convert.ToInt64(Scalar(sql)); }

		[Fact]
		public void NewHearingIsSavedWithAttendeesAndLogAndShownInTheApplicationsGrid()
		{
			// Picking the COUNCIL type fills the attendee grid with Mayor before anything is
			// saved, and the SOP button stays disabled for this type.
			NewHearing("COUNCIL", "2026-12-16 11:00");
			Assert.Equal(new List<string> { "Mayor" }, Grid("gdAttendee").Rows.ConvertAll(r => (string)r.Cells[1].Value));
			Assert.True(((Welririx.UI.Web.Controls.Button)WebHost.Find(WebHost.Top.Page, "btnSOP")).Disabled);
			// The log entry is added while the hearing is still unsaved, and it must end up stored
			// against the new hearing's key once button1 saves.
			WebHost.RowAdd("gdLog");
			WebHost.Type("ebLogType", "Note");
			WebHost.Type("ebLogFromDate", "2026-12-14 09:00");
			WebHost.Press("btnSaveLog");
			WebHost.Press("button1");

			// Saving closes the create window and leaves only the application viewer, whose
			// hearing grid now lists the new key 7 after 2 and 3; COUNCIL is stored as HearingType
			// 3.
			Assert.Single(WebHost.Windows);
			Assert.Equal(new List<string> { "2", "3", "7" }, Keys("gdPlanHearing"));
			Assert.Equal("Annex hearing", Scalar("SELECT Name FROM PlanHearing WHERE PlanHearingKey = 7 AND Application = 2 AND HearingType = 3"));
			Assert.Equal("Mayor", Scalar("SELECT Name FROM PlanHearingAttendee WHERE PlanHearing = 7"));
			Assert.Equal("Note", Scalar("SELECT LogType FROM PlanHearingLog WHERE PlanHearing = 7"));
		}

		/// <summary>
		/// The seeded data puts two PUBLIC (type 2) hearings on 2026-12-15, which is that type's
		/// maximum, so saving a third raises a Yes/No question. Yes stores it and the count becomes
		/// 3; No stores nothing and the count stays 2.
		/// </summary>
		[Theory]
		[InlineData("Yes", 3L)]
		[InlineData("No", 2L)]
		public void AtTheTypesMaximumTheUserIsAsked(string answer, long hearingsThatDay)
		{
			NewHearing("PUBLIC", "2026-12-15 11:00");
			WebHost.Press("button1");
			Assert.Equal("Question: Hearing Maximum Load Exceeded for Date Selected. Continue? (Yes/No)", Messages);
			WebHost.Answer(answer);
			Assert.Equal(hearingsThatDay, Count("SELECT COUNT(*) FROM PlanHearing WHERE HearingType = 2 AND ScheduleDateTime LIKE '2026-12-15%'"));
		}

		/// <summary>
		/// After a new hearing has been saved over the maximum, hearing 2 is opened directly for
		/// editing and its save is answered Yes again. The location must change while HearingType
		/// stays 2.
		/// </summary>
		[Fact]
		public void ExistingHearingSavedOverTheMaximumKeepsItsType()
		{
			NewHearing("PUBLIC", "2026-12-15 11:00");
			WebHost.Press("button1");
			WebHost.Answer("Yes");
			WebHost.Close();
			WebHost.OpenApplet("Welririx.CDR.Planning.CreateHearingApplet", 2);
			WebHost.Type("ebLocation", "Annex");
			WebHost.Press("button1");
			WebHost.Answer("Yes");
			Assert.Equal("Annex", Scalar("SELECT Location FROM PlanHearing WHERE PlanHearingKey = 2 AND HearingType = 2"));
		}

		/// <summary>
		/// Clearing the name that NewHearing filled leaves a required field empty, so the message
		/// appears under ebName and the count stays at the seeded five.
		/// </summary>
		[Fact]
		public void RequiredFieldLeftEmptySavesNothing()
		{
			NewHearing("COUNCIL", "2026-12-16 11:00");
			WebHost.Type("ebName", "");
			WebHost.Press("button1");
			Assert.Equal("This field is required.", WebHost.Top.Validation["ebName"]);
			Assert.Equal(5L, Count("SELECT COUNT(*) FROM PlanHearing"));
		}

		/// <summary>
		/// Opened with key 2, the applet edits that hearing: its type shows as PUBLIC and PUBLIC's
		/// SOP text appears in a popup. Because the applet was opened directly, saving leaves no
		/// window, and the deleted log and attendee rows are gone from the tables.
		/// </summary>
		[Fact]
		public void ExistingHearingIsUpdatedAndItsDeletedRowsAreGone()
		{
			WebHost.OpenApplet("Welririx.CDR.Planning.CreateHearingApplet", 2);
			Assert.Equal("PUBLIC", Field("ebHearingType"));
			Assert.True(WebHost.Find(WebHost.Top.Page, "ebHearingType").Visible);
			WebHost.Press("btnSOP");
			Assert.Equal("Mail the notices; book the hall.", Field("htmlSOP"));
			WebHost.Press("btnCloseSOP");
			WebHost.RowDelete("gdLog", "2");
			WebHost.RowDelete("gdAttendee", "3");
			WebHost.Type("ebName", "Renamed");
			WebHost.Press("button1");

			Assert.Empty(WebHost.Windows);
			Assert.Equal(5L, Count("SELECT COUNT(*) FROM PlanHearing"));
			Assert.Equal("Renamed", Scalar("SELECT Name FROM PlanHearing WHERE PlanHearingKey = 2 AND HearingType = 2"));
			Assert.Equal(0L, Count("SELECT COUNT(*) FROM PlanHearingLog WHERE PlanHearing = 2"));
			Assert.Equal(1L, Count("SELECT COUNT(*) FROM PlanHearingAttendee WHERE PlanHearing = 2"));
		}
	}
}
