/*
 * Checks that the lookup asks for a row when an action is pressed with none selected, that the
 * application type text matches through the type's name, and that cbNoResult keeps only hearings
 * without a result.
 */
using System.Collections.Generic;
using Welririx.UI.Web;
using Xunit;

namespace Welririx.Tests
{
	public class HearingLookupTests : HostTest
	{
		[Fact]
		public void ActionWithNoRowSelectedAsksForARow()
		{
			Lookup();
			WebHost.Press("mcmdDelete");
			Assert.Equal("Message: Select a row from the grid.", Messages);
			Assert.Single(WebHost.Windows);
		}

		[Fact]
		public void SearchByApplicationTypeNameReachesOverTwoReferences()
		{
			Lookup("ebApplicationType", "Rez");
			Assert.Equal(new List<string> { "5", "6" }, Keys("gdHearingList"));
		}

		[Fact]
		public void NoResultKeepsTheHearingsWithoutOne()
		{
			Lookup("ebLocation", "Library", "cbNoResult", "true");
			Assert.Equal(new List<string> { "6" }, Keys("gdHearingList"));
		}
	}
}
