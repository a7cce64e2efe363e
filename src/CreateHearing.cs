/*
 * A web form page that declares the controls of a hearing-entry screen (navigation bar, buttons,
 * edit boxes, a hearing-type drop-down, attachment, attendee and log grids) and runs no logic of
 * its own. Its only wiring is the Load subscription made in OnInit through InitializeComponent,
 * and the Load handler it attaches is empty.
 */
using System;
using System.Web;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using Welririx.UI.Web.Controls;
using Welririx.Core.Business;
using Welririx.Core;
using Welririx.UI.Web;

namespace Welririx.CDR.Planning
{
	public class CreateHearing : Welririx.UI.Web.Controls.Page
	{
		/// <summary>
		/// These protected fields are assigned by ASP.NET from markup controls with matching IDs;
		/// no code in this class reads or writes them.
		/// </summary>
		protected Welririx.UI.Web.Controls.NavigationBar NavigationBar1;
		protected Welririx.UI.Web.Controls.Button button1;
		protected Welririx.UI.Web.Controls.Button button2;
		protected Welririx.UI.Web.Controls.Grid gdAttendee;
		protected Welririx.UI.Web.Controls.EditBox ebLocation;
		protected Welririx.UI.Web.Controls.EditBox ebName;
		protected Welririx.UI.Web.Controls.EditBox ebScheduleOn;
		protected Welririx.UI.Web.Controls.EditBox ebDocketNumber;
		protected Welririx.UI.Web.Controls.AttachmentsCtl AttachmentsCtl1;
		protected Welririx.UI.Web.Controls.GridColumn gcLogKey;
		protected Welririx.UI.Web.Controls.GridColumn gcLogType;
		protected Welririx.UI.Web.Controls.GridColumn gcLogDate;
		protected Welririx.UI.Web.Controls.GridColumn gcLogBy;
		protected Welririx.UI.Web.Controls.GridColumn gcComments;
		protected Welririx.UI.Web.Controls.Grid gdLog;
		protected Welririx.UI.Web.Controls.EditBox ebHearingType;
		protected Welririx.UI.Web.Controls.Button btnSOP;
		protected Welririx.UI.Web.Controls.GridColumn gridColumn1;
		protected Welririx.UI.Web.Controls.GroupBox GroupBox2;
		protected Welririx.UI.Web.Controls.DropDownBox ddbHearingType;
		protected Welririx.UI.Web.Controls.EditBox ebAPNumber;
		protected Welririx.UI.Web.Controls.EditBox ebComments;
		protected Welririx.UI.Web.Controls.Button button3;

		private void Page_Load(object sender, System.EventArgs e)
		{
		}

		protected override void OnInit(EventArgs e)
		{
			//
			// CODEGEN: This call is required by the ASP.NET Web Form Designer.
			//
			InitializeComponent();
			// InitializeComponent runs first, so Page_Load is attached to Load before base
			// initialization and before the Load event is raised.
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
	}
}
