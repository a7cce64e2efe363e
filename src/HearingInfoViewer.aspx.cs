using System;
using System.Web.UI;
using Welririx.Core;
using Welririx.UI.Web;
using Welririx.UI.Web.Controls;

namespace Welririx.CDR.Planning
{
	/// <summary>
	/// Host page for the hearing viewer. The applet opens it, shows or hides its tabs by the user's
	/// rights and fills each tab through its rule.
	/// </summary>
	public class HearingInfoViewer : InfoViewerPage
	{
		protected Welririx.UI.Web.Controls.NavigationBar nbHearing;
		protected Welririx.UI.Web.Controls.Button btPrevious;
		protected Welririx.UI.Web.Controls.Button btNext;
		protected Welririx.UI.Web.Controls.Button btnSOP;
		protected Welririx.UI.Web.Controls.Button btReports;
		protected Welririx.UI.Web.Controls.TabPane tpHearingInfo;
		protected Welririx.UI.Web.Controls.TabPage tabPage1;
		protected Welririx.UI.Web.Controls.TabPage tabPage2;
		protected Welririx.UI.Web.Controls.TabPage tabPage3;
		protected Welririx.UI.Web.Controls.TabPage tabPage4;
		protected Welririx.UI.Web.Controls.TabPage tabPage5;
		protected Welririx.UI.Web.Controls.TabPage tpgHearingDetailsPage;
		protected Welririx.UI.Web.Controls.TabPage tpgApplDetailsPage;
		protected Welririx.UI.Web.Controls.TabPage tabPageHidden;

		#region Web Form Designer generated code
		override protected void OnInit(EventArgs e)
		{
			//
			// CODEGEN: This call is required by the ASP.NET Web Form Designer.
			//
			InitializeComponent();
			base.OnInit(e);
		}

		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.Load += new System.EventHandler(this.Page_Load);
		}
		#endregion

		/// <summary>
		/// Left empty on purpose: the applet fills the page through its rules.
		/// </summary>
		private void Page_Load(object sender, EventArgs e)
		{
		}
	}
}
