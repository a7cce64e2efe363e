/*
 * A user-control code-behind whose only member is an empty Load handler, adding nothing to
 * UserControl behaviour.
 */
using System;
using Welririx.UI.Web;
using System.Web;
using System.Web.UI;
using Welririx.UI.Web.Controls;
using Welririx.Core;
using Welririx.Core.Business;
using Welririx.Core.Data;
using Welririx.Search;

namespace Welririx.CDR.Planning 
{
	public class PlanHearingViewerDetailsTab : System.Web.UI.UserControl
	{
		protected void Page_Load(object sender, System.EventArgs e)
		{

		}


	}
}
