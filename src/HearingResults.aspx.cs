/*
 * Code-behind for the modal page that HearingRecordingApplet opens at PagePath +
 * "/HearingResults.aspx". ASP.NET binds each protected field to the markup control with the same
 * ID. The applet reads ebResult when it validates or looks up a result code, and the gdLog grid
 * matches the applet's log grid ID.
 */
using System;
using Welririx.Core;
using Welririx.Core.Data;
using Welririx.Core.Business;
using Welririx.CDR;

namespace Welririx.CDR.Planning
{
	public partial  class HearingResults : Welririx.UI.Web.Controls.Page
    {
        protected Welririx.UI.Web.Controls.EditBox ebDocketNumber;
        protected Welririx.UI.Web.Controls.EditBox ebHearingType;
        protected Welririx.UI.Web.Controls.EditBox ebPlanningNumber;
        protected Welririx.UI.Web.Controls.EditBox ebStartOn;
        protected Welririx.UI.Web.Controls.EditBox ebCompleteOn;
        protected Welririx.UI.Web.Controls.EditBox ebRecordBy;
        protected Welririx.UI.Web.Controls.AttachmentsCtl AttachmentsCtl1;
        /// <summary>
        /// Grid whose ID matches the "gdLog" constant in HearingRecordingApplet, which registers
        /// the hearing's logs in its CompList.
        /// </summary>
        protected Welririx.UI.Web.Controls.Grid gdLog;
        protected Welririx.UI.Web.Controls.EditBox ebResultNotes;
        protected Welririx.UI.Web.Controls.EditBox ebResult;
        protected Welririx.UI.Web.Controls.Button button1;
        protected Welririx.UI.Web.Controls.Button button2;
        protected Welririx.UI.Web.Controls.Button button3;
        protected Welririx.UI.Web.Controls.GroupBox GroupBox1;
        protected Welririx.UI.Web.Controls.NavigationBar NavigationBar1;

		private void Page_Load(object sender, System.EventArgs e)
		{
		}

		protected override void OnInit(System.EventArgs e)
		{
			// Page_Load is attached during Init, before Load fires. The handler itself is empty.
			InitializeComponent();
			base.OnInit(e);
		}

		private void InitializeComponent()
		{
			this.Load += new System.EventHandler(Page_Load);
		}
	}
}
