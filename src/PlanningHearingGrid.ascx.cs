using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using Welririx.Core;
using Welririx.UI.Web;
using Welririx.UI.Web.Controls;

namespace Welririx.CDR.Planning
{
	/// <summary>
	/// Code-behind for the hearings grid. PlanningHearingApplet fills it.
	/// </summary>
	public class PlanningHearingGrid : System.Web.UI.UserControl
	{
		protected Welririx.UI.Web.Controls.GridColumn COMPDTTM;
		protected Welririx.UI.Web.Controls.Grid gdPlanHearing;
		protected Welririx.UI.Web.Controls.GridColumn RESULTDESC;

		#region Web Form Designer generated code
		override protected void OnInit(EventArgs e)
		{
			//
			// CODEGEN: This call is required by the ASP.NET Web Form Designer.
			//
			InitializeComponent();
			// The Load handler is attached before base.OnInit runs.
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
		/// Left empty: the applet supplies the data.
		/// </summary>
		private void Page_Load(object sender, System.EventArgs e)
		{
		}
	}
}
