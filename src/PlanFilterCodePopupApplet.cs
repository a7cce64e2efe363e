/*
 * A modal popup for choosing a filter code of one group that belongs to one parent record.
 * InitView saves the group type's enum name, the parent key and the start text in state, then
 * opens the window. InitialLoad puts the start text into the ebCode box and loads the grid from
 * it, and OnSearch reloads the grid from whatever the box holds now. LoadCodes runs the query both
 * use. OnSelect closes with the grid state, or shows a message while nothing is picked, and
 * OnCancel closes with false.
 */
using System;
using Welririx.Core;
using Welririx.Core.Data;
using Welririx.Core.Data.Paging;
using Welririx.UI.Web;
using Welririx.UI.Web.Controls;

namespace Welririx.CDR.Planning
{
	/// <summary>
	/// Popup listing the filter codes of a group that are valid for a parent record (for hearing
	/// results: the codes of a hearing type), starting with the text typed. The pick is handed back as
	/// the grid's state, its key being the code.
	/// </summary>
	public class PlanFilterCodePopupApplet : Welririx.UI.Web.ChildVisualApplet
	{
		#region CONST
		private const string m_FILTERCODE_GRID_ID = "gdFilterCode";
		private const string m_STATE_GROUPTYPE = "GroupType";
		private const string m_STATE_PARENTKEY = "ParentKey";
		private const string m_STATE_CODE = "Code";
		private const string m_Moniker_CDR = "CDR";
		#endregion

		#region OVERRIDE MEMBER FUNCTIONS
		protected override string PageUrl { get { return PagePath + "/PlanFilterCodePopup.aspx"; } }

		protected override void CleanUpStateSettings()
		{
			base.CleanUpStateSettings();
			// All three values saved by InitView are cleared here.
			ClearStateValue(m_STATE_GROUPTYPE);
			ClearStateValue(m_STATE_PARENTKEY);
			ClearStateValue(m_STATE_CODE);
		}

		protected override Result InitialLoad()
		{
			Result result = base.InitialLoad();
			if (result.IsSuccess)
			{
				SetControlValue("ebCode", GetStateValue(m_STATE_CODE));
				result = LoadCodes(Converter.CastToString(GetStateValue(m_STATE_CODE)));
			}
			return result;
		}
		#endregion

		#region PUBLIC FUNCTIONS
		public Result InitView(CDRFilterCodeGroupType groupType, int nParentKey, string sCode)
		{
			SaveStateValue(m_STATE_GROUPTYPE, groupType.ToString());
			SaveStateValue(m_STATE_PARENTKEY, nParentKey);
			// A null start text is saved as "", so the later CastToString and Trim calls always
			// get text.
			SaveStateValue(m_STATE_CODE, sCode ?? "");
			return OpenModalWindow(PageUrl, 500, 396, "Codes");
		}
		#endregion

		#region USER FUNCTIONS
		public Result OnSearch()
		{
			return LoadCodes(Converter.CastToString(GetControlValue("ebCode")));
		}

		public Result OnSelect()
		{
			GridState gs = GetControlValue(m_FILTERCODE_GRID_ID) as GridState;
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

		#region PRIVATE FUNCTIONS
		private Result LoadCodes(string sCode)
		{
			SqlBuilder oSqlBuilder = new SqlBuilder(CurrentUser.GetProvider());
			oSqlBuilder.InitializeQuery();
			DBOperativeCollection oWhere = new DBOperativeCollection();
			oWhere.Add(new IDOperativeByCommonID(m_Moniker_CDR, "FilterCode.GroupType", ComparisonOperator.EqualsTo, GetStateValue(m_STATE_GROUPTYPE)));
			oWhere.Add(new IDOperativeByCommonID(m_Moniker_CDR, "FilterCode.ParentKey", ComparisonOperator.EqualsTo, GetStateValue(m_STATE_PARENTKEY)));
			// Blank or all-space text adds no code filter, so every code of the group and parent
			// is listed; "AB " filters for codes starting with "AB".
			if (sCode.Trim().Length > 0)
			{
				oWhere.Add(new IDOperativeByCommonID(m_Moniker_CDR, "FilterCode.Code", ComparisonOperator.Starts, sCode.Trim()));
			}
			oSqlBuilder.SetAllWhereOperatives(oWhere);
			oSqlBuilder.AddSelectColumn(m_Moniker_CDR, "FilterCode.Code");
			oSqlBuilder.AddSelectColumn(m_Moniker_CDR, "FilterCode.Description");
			// Only the code and the description are selected, ordered by code, so the code is the
			// grid's key.
			oSqlBuilder.AddOrderBy(m_Moniker_CDR, "FilterCode.Code");
			DataSetPager oPager;
			Result result = oSqlBuilder.ExecuteSql(out oPager);
			Grid grd = (Grid)FindControl(m_FILTERCODE_GRID_ID);
			// The grid is refilled only when the query succeeded and the grid exists.
			if (result.IsSuccess && grd != null)
			{
				result = grd.AddData(oPager.Tables[0]);
			}
			return result;
		}
		#endregion
	}
}
