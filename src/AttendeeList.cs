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
	/// <summary>
	/// Code-behind for the attendee list page; the grid, key column and navigation bar are wired by
	/// the page markup, and this class adds no loading logic of its own.
	/// </summary>
	public class AttendeeList : Welririx.UI.Web.Controls.Page
	{
		protected Welririx.UI.Web.Controls.Grid gdAttendeeList;
		protected Welririx.UI.Web.Controls.GridColumn gcKey;
		protected Welririx.UI.Web.Controls.NavigationBar NavigationBar1;






		private void Page_Load(object sender, System.EventArgs e)
		{

		}

		protected override void OnInit(EventArgs e)
		{
			//
			// CODEGEN: This call is required by the ASP.NET Web Form Designer.
			//
			InitializeComponent();
			// InitializeComponent runs before base.OnInit so the Load handler is attached before
			// the page lifecycle continues.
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
	}
}
