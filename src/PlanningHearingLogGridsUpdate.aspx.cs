/*
 * Declares the controls of a hearing log update page as protected fields, which ASP.NET binds to
 * the matching controls in the page markup; the page adds no behavior of its own, since its load
 * handler is empty.
 */
using System;
using System.Web;
using System.Web.SessionState;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using Welririx.Core;
using Welririx.UI.Web.Controls;

namespace Welririx.CDR.Planning
{
	public class PlanningHearingLogGridUpdate : Welririx.UI.Web.Controls.Page
	{
		protected System.Web.UI.HtmlControls.HtmlForm Form1;
		protected Welririx.UI.Web.Controls.EditBox ebLogType;
		protected Welririx.UI.Web.Controls.EditBox ebLogFromDate;
		protected Welririx.UI.Web.Controls.EditBox ebStartedBy;
		protected Welririx.UI.Web.Controls.NavigationBar NavigationBar1;
		protected Welririx.UI.Web.Controls.GroupBox GroupBox1;
		protected Welririx.UI.Web.Controls.HTMLComments HTMLComments1;

		protected void Page_Load(object sender, EventArgs e)
		{
		}
	}
}
