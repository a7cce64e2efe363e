using Welririx.UI.Web;
using System;
using System.Web;
using System.ComponentModel;
using System.Web.SessionState;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using Welririx.Core;
using Welririx.Core.Business;
using Welririx.Core.Data;
using Welririx.UI.Web.Controls;
using Welririx.UI.Web.Events;
using Welririx.Search;

namespace Welririx.CDR.Planning
{
	/// <summary>
	/// Abstract page for the hearing type lookup popup; the search and clear buttons have no
	/// handlers here, so their behavior comes from the markup or the base page.
	/// </summary>
	public abstract class PlanningHearingTypePopupWApplType : Welririx.UI.Web.Controls.Page
	{
		protected Welririx.UI.Web.Controls.EditBox ebHearingType;
		protected Welririx.UI.Web.Controls.CheckBox ckEffectiveOnly;
		protected Welririx.UI.Web.Controls.GridColumn gcDescription;
		protected Welririx.UI.Web.Controls.NavigationBar NavigationBar1;
		protected Welririx.UI.Web.Controls.Button btnSearch;
		protected Welririx.UI.Web.Controls.Button btnClear;
		protected Welririx.UI.Web.Controls.GridColumn gridColumn1;
		protected Welririx.UI.Web.Controls.Grid gdSearch;

		private void Page_Load(object sender, System.EventArgs e)
		{
				}

		protected override void OnInit(EventArgs e)
		{
			//
			// CODEGEN: This call is required by the ASP.NET Web Form Designer.
			//
			InitializeComponent();
			// Designer wiring runs before base initialization so Page_Load is attached in time.
			base.OnInit(e);
		}
		
		/// <summary>
		/// Requried method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{    
			this.Load += new System.EventHandler(Page_Load);
		}
	}
}
