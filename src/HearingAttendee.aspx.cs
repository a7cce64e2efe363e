using System;
using Welririx.UI.Web.Controls;

namespace Welririx.CDR.Planning
{
	/// <summary>
	/// Page behind the hearing attendee edit form; it has no logic of its own beyond the standard
	/// designer wiring.
	/// </summary>
	public class HearingAttendee : Welririx.UI.Web.Controls.Page
	{
		protected Welririx.UI.Web.Controls.HTMLComments htmlAttndComments;
		protected Welririx.UI.Web.Controls.EditBox ebAttendeeTitle;
		protected Welririx.UI.Web.Controls.EditBox ebAttendeeName;
		protected Welririx.UI.Web.Controls.Button button1;
		protected Welririx.UI.Web.Controls.Button button2;
		protected Welririx.UI.Web.Controls.Button button3;
		protected Welririx.UI.Web.Controls.GroupBox GroupBox1;
		protected Welririx.UI.Web.Controls.NavigationBar NavigationBar1;

		private void Page_Load(object sender, System.EventArgs e)
		{
		}

		override protected void OnInit(EventArgs e)
		{
			//
			// CODEGEN: This call is required by the ASP.NET Web Form Designer.
			//
			InitializeComponent();
			// InitializeComponent must run before base.OnInit so that the Load handler is attached
			// before the page events fire.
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
