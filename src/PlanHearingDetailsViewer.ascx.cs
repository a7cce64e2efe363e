using System;
using System.ComponentModel;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using Welririx.UI.Web.Controls;

namespace Welririx.CDR.Planning
{
	/// <summary>
	///	A control for a simple page 
	/// </summary>
	public class PlanHearingDetailsViewer : System.Web.UI.UserControl
	{
		/// <summary>
		/// Controls of the review and hearing details grids that the markup declares. The
		/// code-behind only wires the designer's empty load handler.
		/// </summary>
		protected Welririx.UI.Web.Controls.GridColumn gcKey;
		protected Welririx.UI.Web.Controls.Grid gridReviewDetails;
		protected Welririx.UI.Web.Controls.Grid gridHearingDetails;
		protected Welririx.UI.Web.Controls.GridColumn gridColumn1;

		private void Page_Load(object sender, System.EventArgs e)
		{
		}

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
		///		Required method for Designer support - do not modify
		///		the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{    
			this.Load += new System.EventHandler(this.Page_Load);
		}
		#endregion
	}
}
