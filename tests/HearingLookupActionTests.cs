/*
 * Tests the hearing lookup's actions on selected rows: reschedule, change location, record
 * results, delete, add attendee and remove attendees. It also tests the hearing type popup in its
 * different opening modes. Each action follows the same path: select rows in gdHearingList, press
 * the menu command, fill in the dialog and press its save or OK button, then check the tables and
 * the grid. A second class passes a limited rights file to the HostTest constructor, so its delete
 * is refused for hearings the user may not delete.
 */
using System;
using System.Collections.Generic;
using Welririx.UI.Web;
using Xunit;

namespace Welririx.Tests
{
	/// <summary>The hearing lookup's actions on selected rows, its attendees and the hearing type popup.</summary>
	public class HearingLookupActionTests : HostTest
	{
		private static long Count(string sql) { return Convert.ToInt64(Scalar(sql)); }

		/// <summary>
		/// Both selected hearings get the same schedule, stored with seconds. The selection is then
		/// cleared, and the first row's fifth cell shows the new time as a DateTime.
		/// </summary>
		[Fact]
		public void RescheduleMovesEverySelectedHearingAndClearsTheSelection()
		{
			Lookup();
			WebHost.Select("gdHearingList", "2", "3");
			WebHost.Press("mcmdSchedule");
			WebHost.Type("ebScheduleDateTime", "2026-12-20 10:00");
			WebHost.Press("btnSave");
			Assert.Equal(2L, Count("SELECT COUNT(*) FROM PlanHearing WHERE ScheduleDateTime = '2026-12-20 10:00:00'"));
			Assert.Empty(Grid("gdHearingList").SelectedRows);
			Assert.Equal(new DateTime(2026, 12, 20, 10, 0, 0), Grid("gdHearingList").Rows[0].Cells[4].Value);
		}

		[Fact]
		public void ChangeLocationSetsEverySelectedHearing()
		{
			Lookup();
			WebHost.Select("gdHearingList", "3", "6");
			WebHost.Press("mcmdLocation");
			WebHost.Type("ebHearingLocation", "Annex");
			WebHost.Press("btnSave");
			Assert.Equal(2L, Count("SELECT COUNT(*) FROM PlanHearing WHERE Location = 'Annex' AND PlanHearingKey IN (3, 6)"));
		}

		/// <summary>
		/// DEFR is accepted by hearing 2's type but not by hearing 6's. Hearing 2 is updated along
		/// with the recorder's name, while 6 keeps a null result and is listed after a blank line
		/// in the message.
		/// </summary>
		[Fact]
		public void RecordResultsLeavesTheHearingsWhoseTypeRejectsTheCode()
		{
			Lookup();
			WebHost.Select("gdHearingList", "2", "6");
			WebHost.Press("mcmdRecordResults");
			WebHost.Type("ebResult", "DEFR");
			WebHost.Type("ebResultDate", "2026-12-20");
			WebHost.Type("ebRecordBy", "Ann");
			WebHost.Press("btnSave");
			Assert.Equal("DEFR", Scalar("SELECT HearingResult FROM PlanHearing WHERE PlanHearingKey = 2 AND RecordedByName = 'Ann'"));
			Assert.Equal(DBNull.Value, Scalar("SELECT HearingResult FROM PlanHearing WHERE PlanHearingKey = 6"));
			Assert.Equal("Message: The following hearing(s) cannot be updated due to invalid result code\n\n6", Messages);
		}

		/// <summary>
		/// Cancel leaves all five hearings. OK deletes hearing 2 together with its attendee, log
		/// and detail rows and removes it from the grid.
		/// </summary>
		[Fact]
		public void DeleteAsksFirstThenDeletesTheHearingsWithTheirRows()
		{
			Lookup();
			WebHost.Select("gdHearingList", "2");
			WebHost.Press("mcmdDelete");
			WebHost.Press("btnCancel");
			Assert.Equal(5L, Count("SELECT COUNT(*) FROM PlanHearing"));
			WebHost.Press("mcmdDelete");
			WebHost.Press("btnOK");
			Assert.Equal(0L, Count("SELECT COUNT(*) FROM PlanHearing WHERE PlanHearingKey = 2"));
			Assert.Equal(0L, Count("SELECT (SELECT COUNT(*) FROM PlanHearingAttendee WHERE PlanHearing = 2) + (SELECT COUNT(*) FROM PlanHearingLog WHERE PlanHearing = 2) + (SELECT COUNT(*) FROM HearingDetail WHERE PlanHearing = 2)"));
			Assert.DoesNotContain("2", Keys("gdHearingList"));
		}

		/// <summary>
		/// One action adds Bob to both hearings 3 and 6. The remove dialog for hearings 2 and 3
		/// lists their attendees as keys 2, 3 and 5, and removing 3 and 5 leaves one attendee
		/// across the two hearings.
		/// </summary>
		[Fact]
		public void AddedAttendeeGoesToEverySelectedHearingAndRemovedOnesAreDeleted()
		{
			Lookup();
			WebHost.Select("gdHearingList", "3", "6");
			WebHost.Press("mcmdAddAttendee");
			WebHost.Type("ebAttendeeName", "Bob");
			WebHost.Press("button1");
			Assert.Equal(2L, Count("SELECT COUNT(*) FROM PlanHearingAttendee WHERE Name = 'Bob' AND PlanHearing IN (3, 6)"));

			WebHost.Select("gdHearingList", "2", "3");
			WebHost.Press("mcmdRemoveAttendees");
			Assert.Equal(new List<string> { "2", "3", "5" }, Keys("gdAttendeeList"));
			WebHost.Select("gdAttendeeList", "3", "5");
			WebHost.Press("btnRemove");
			Assert.Equal(1L, Count("SELECT COUNT(*) FROM PlanHearingAttendee WHERE PlanHearing IN (2, 3)"));
		}

		/// <summary>
		/// Ticking cbNoResult empties the result box, and btnClearResult empties a typed code the
		/// same way.
		/// </summary>
		[Fact]
		public void NoResultAndClearEmptyTheResultBox()
		{
			Lookup("ebResult", "APPR");
			WebHost.Type("cbNoResult", "true");
			Assert.Equal("", Field("ebResult"));
			WebHost.Type("ebResult", "APPR");
			WebHost.Press("btnClearResult");
			Assert.Equal("", Field("ebResult"));
		}

		/// <summary>
		/// Criteria typed in the lookup carry into the popup, which matches text anywhere in the
		/// name. UBL with Rez finds type 4, and UBL with Sub finds type 2. After Clear empties the
		/// hearing type box, the search lists 2 and 3. Selecting 2 writes its name PUBLIC, not its
		/// key, back to the lookup.
		/// </summary>
		[Fact]
		public void HearingTypePopupFiltersByContainedTextAndWritesThePickedName()
		{
			Lookup("ebHearingType", "UBL", "ebApplicationType", "Rez");
			WebHost.Popup("ebHearingType");
			Assert.Equal(new List<string> { "4" }, Keys("gdSearch"));
			WebHost.Type("ebHearingType", "UBL");
			WebHost.Type("ebApplicationType", "Sub");
			WebHost.Press("btnSearch");
			Assert.Equal(new List<string> { "2" }, Keys("gdSearch"));
			WebHost.Press("btnClear");
			Assert.Equal("", Field("ebHearingType"));
			WebHost.Press("btnSearch");
			Assert.Equal(new List<string> { "2", "3" }, Keys("gdSearch"));
			WebHost.Select("gdSearch", "2");
			WebHost.Press("btnSelect");
			Assert.Equal("PUBLIC", Field("ebHearingType"));
		}

		/// <summary>
		/// With empty text and key the popup lists only types 2 to 4. Unticking ckEffectiveOnly
		/// adds types 5 and 6.
		/// </summary>
		[Fact]
		public void HearingTypePopupShowsTypesOutOfEffectOnlyWhenUnticked()
		{
			WebHost.OpenApplet("Welririx.CDR.Planning.PlanningHearingTypePopupApplet", "", "");
			Assert.Equal(new List<string> { "2", "3", "4" }, Keys("gdSearch"));
			WebHost.Type("ckEffectiveOnly", "false");
			WebHost.Press("btnSearch");
			Assert.Equal(new List<string> { "2", "3", "4", "5", "6" }, Keys("gdSearch"));
		}

		/// <summary>
		/// Given only application type key 2, the popup lists hearing types 2 and 3 once each.
		/// Selecting one closes it, and it was the only window.
		/// </summary>
		[Fact]
		public void HearingTypePopupLiteListsAnApplicationTypesTypesWithoutRepeats()
		{
			WebHost.OpenApplet("Welririx.CDR.Planning.PlanningHearingTypePopupApplet", 2);
			Assert.Equal(new List<string> { "2", "3" }, Keys("gdSearch"));
			WebHost.Select("gdSearch", "3");
			WebHost.Press("btnSelect");
			Assert.Empty(WebHost.Windows);
		}

		/// <summary>
		/// An extra PUBLIC type row is inserted first. Opened with text P and key 3, the popup
		/// presets P in the box and returns type 4 alone.
		/// </summary>
		[Fact]
		public void HearingTypePopupWithTextAndKeyPresetsTheTypedTextAndMatchesTheWholeKey()
		{
			Scalar("INSERT INTO PlanHearingType VALUES (7, 'PUBLIC', 'Public hearing', NULL, '2020-01-01 00:00:00', NULL, 2, NULL, 30)");
			WebHost.OpenApplet("Welririx.CDR.Planning.PlanningHearingTypePopupApplet", "P", 3);
			Assert.Equal("P", Field("ebHearingType"));
			Assert.Equal(new List<string> { "4" }, Keys("gdSearch"));
		}

		/// <summary>
		/// Passing null as the hearing type with the flag true raises no message and still lists
		/// application type 2's hearing types.
		/// </summary>
		[Fact]
		public void HearingTypePopupLiteWithoutAHearingTypeListsTheApplicationTypesTypes()
		{
			WebHost.OpenApplet("Welririx.CDR.Planning.PlanningHearingTypePopupApplet", 2, null, true);
			Assert.Equal("", Messages);
			Assert.Equal(new List<string> { "2", "3" }, Keys("gdSearch"));
		}
	}

	/// <summary>
	/// Runs with the rights-limited.txt rights file, under which hearings 5 and 6 may not be
	/// deleted. A delete that selects them is refused with both keys named, and no confirmation
	/// window opens.
	/// </summary>
	public class HearingLookupAccessTests : HostTest
	{
		public HearingLookupAccessTests() : base("rights-limited.txt") { }

		[Fact]
		public void DeniedHearingsAreNamedAndNothingIsDone()
		{
			Lookup();
			WebHost.Select("gdHearingList", "2", "5", "6");
			WebHost.Press("mcmdDelete");
			Assert.Equal("Message: Insufficient access to delete hearing(s) '5, 6'. Deselect these hearings.", Messages);
			Assert.Single(WebHost.Windows);
		}
	}
}
