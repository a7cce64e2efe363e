/*
 * Code-behind for the search layout that HearingResultApplet.InitView loads as PagePath +
 * "/HearingListforResults.ascx". ASP.NET binds each protected field to the markup control with the
 * same ID. The applet finds gdHearingList, cbNoResult and the ebHearingType, ebApplicationType and
 * ebResult boxes through their decorated control names.
 */
using System;
using Welririx.Core;

namespace Welririx.CDR.Planning
{
    public partial  class HearingListforResults : System.Web.UI.UserControl
    {
        protected Welririx.UI.Web.Controls.SearchGridLayout SearchGridLayout1;
        /// <summary>
        /// HearingResultApplet locates this grid by the suffix "gdHearingList". It reads its
        /// selected rows for deletion and for recording results.
        /// </summary>
        protected Welririx.UI.Web.Controls.Grid gdHearingList;
        protected Welririx.UI.Web.Controls.EditBox ebScheduleOn;
        protected Welririx.UI.Web.Controls.EditBox ebDocketNum;
        protected Welririx.UI.Web.Controls.EditBox ebHearingKey;
        protected Welririx.UI.Web.Controls.EditBox ebHearingType;
        protected Welririx.UI.Web.Controls.GridColumn gridColumn1;
        protected Welririx.UI.Web.Controls.Button button1;
        protected Welririx.UI.Web.Controls.GroupBox GroupBox1;
        protected Welririx.UI.Web.Controls.EditBox ebApplicationType;
        protected Welririx.UI.Web.Controls.EditBox ebApplicationNum;
        protected Welririx.UI.Web.Controls.EditBox ebResult;
        protected Welririx.UI.Web.Controls.CheckBox cbNoResult;
        protected Welririx.UI.Web.Controls.EditBox ebName;
        protected Welririx.UI.Web.Controls.EditBox ebLocation;
        protected Welririx.UI.Web.Controls.EditBox ebGroupName;
        protected Welririx.UI.Web.Controls.NavigationBar NavigationBar1;

		private void Page_Load(object sender, System.EventArgs e)
		{
		}

		protected override void OnInit(System.EventArgs e)
		{
			// InitializeComponent runs during Init, so Page_Load is attached before the Load event
			// is raised. Page_Load itself does nothing.
			InitializeComponent();
			base.OnInit(e);
		}

		private void InitializeComponent()
		{
			this.Load += new System.EventHandler(Page_Load);
		}
	}
}
