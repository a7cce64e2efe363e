/*
 * A modal popup that lists the application groups of one product family and lets the user pick
 * one. InitView saves the family's enum name in state and opens the window. InitialLoad reads that
 * name back, queries the key and name of each group whose ProductFamily equals it, sorted by name,
 * and fills the grid. OnSelect closes the view with the whole grid state, or shows a message while
 * nothing is selected. OnCancel closes it with false, and CleanUpStateSettings clears the saved
 * family.
 */
using System;
using Welririx.Core;
using Welririx.Core.Data;
using Welririx.Core.Data.Paging;
using Welririx.UI.Web;
using Welririx.UI.Web.Controls;

namespace Welririx.CDR
{
	/// <summary>
	/// Popup listing the application groups of a product family. The pick is handed back as the grid's
	/// state, whose columns bind ApplicationGroup.ApplicationGroupKey and ApplicationGroupName.
	/// </summary>
	public class ApplicationGroupPopupApplet : Welririx.UI.Web.ChildVisualApplet
	{
		#region CONST
		private const string m_GROUP_GRID_ID = "gdApplicationGroup";
		private const string m_STATE_FAMILY = "ProductFamily";
		private const string m_Moniker_Planning = "CDR.Planning";
		#endregion

		#region OVERRIDE MEMBER FUNCTIONS
		protected override string PageUrl { get { return PagePath + "/ApplicationGroupPopup.aspx"; } }

		protected override void CleanUpStateSettings()
		{
			base.CleanUpStateSettings();
			ClearStateValue(m_STATE_FAMILY);
		}

		protected override Result InitialLoad()
		{
			Result result = base.InitialLoad();
			if (result.IsSuccess)
			{
				SqlBuilder oSqlBuilder = new SqlBuilder(CurrentUser.GetProvider());
				oSqlBuilder.InitializeQuery();
				DBOperativeCollection oWhere = new DBOperativeCollection();
				// The family is compared as its enum name, for example "Planning", because
				// InitView stores family.ToString().
				oWhere.Add(new IDOperativeByCommonID(m_Moniker_Planning, "ApplicationGroup.ProductFamily", ComparisonOperator.EqualsTo, GetStateValue(m_STATE_FAMILY)));
				oSqlBuilder.SetAllWhereOperatives(oWhere);
				oSqlBuilder.AddSelectColumn(m_Moniker_Planning, "ApplicationGroup.ApplicationGroupKey");
				oSqlBuilder.AddSelectColumn(m_Moniker_Planning, "ApplicationGroup.ApplicationGroupName");
				oSqlBuilder.AddOrderBy(m_Moniker_Planning, "ApplicationGroup.ApplicationGroupName");
				DataSetPager oPager;
				result = oSqlBuilder.ExecuteSql(out oPager);
				Grid grd = (Grid)FindControl(m_GROUP_GRID_ID);
				// The grid is filled only when the query succeeded and the grid exists; without
				// the grid the query's result is returned unchanged.
				if (result.IsSuccess && grd != null)
				{
					result = grd.AddData(oPager.Tables[0]);
				}
			}
			return result;
		}
		#endregion

		#region PUBLIC FUNCTIONS
		/// <summary>
		/// bSingleSelect: one group is picked, the only way this popup is used.
		/// </summary>
		public Result InitView(bool bSingleSelect, CDRProductFamily family)
		{
			// The family is saved before the window opens, since InitialLoad takes it from state
			// and not from a parameter.
			SaveStateValue(m_STATE_FAMILY, family.ToString());
			return OpenModalWindow(PageUrl, 500, 396, "Application Groups");
		}
		#endregion

		#region USER FUNCTIONS
		public Result OnSelect()
		{
			GridState gs = GetControlValue(m_GROUP_GRID_ID) as GridState;
			// A missing grid state and an empty selection are treated alike: a message is shown
			// and the popup stays open.
			if (gs == null || gs.SelectedRows.Count == 0)
			{
				return OpenMessageBox("Select a row from the grid.");
			}
			return CloseModalView(gs);
		}

		public Result OnCancel()
		{
			return CloseModalView(false);
		}
		#endregion
	}
}
