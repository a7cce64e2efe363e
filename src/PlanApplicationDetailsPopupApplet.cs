using System;
using Welririx.Core;
using Welririx.Core.Data;
using Welririx.Core.Data.Paging;
using Welririx.UI.Web;
using Welririx.UI.Web.Controls;

namespace Welririx.CDR.Planning
{
	/// <summary>
	/// Popup listing the application detail types of an application type. The pick is handed back
	/// as namespace, class name and key, as PlanHearingDetailsPopupApplet does.
	/// </summary>
	public class PlanApplicationDetailsPopupApplet : Welririx.UI.Web.ChildVisualApplet
	{
		private const string ApplicationDetailTypeGridID = "ApplicationDetailTypeGrid";
		private const string NavigationBarID = "PageNavBar";
		private const string NavigationBarSelectButtonID = "NavBarSelectButton";
		private const string m_Moniker_Planning = "CDR.Planning";
		private const string m_STATE_APPLICATIONTYPEKEY = "ApplicationTypeKey";
		private const string POPUPTITLE = "Application Detail Types";

		protected override string PageUrl
		{
			get
			{
				return this.PagePath + "/PlanApplicationDetailsPopup.aspx";
			}
		}

		protected override void CleanUpStateSettings()
		{
			base.CleanUpStateSettings();
			ClearStateValue(m_STATE_APPLICATIONTYPEKEY);
		}

		/// <summary>
		/// Opens the popup for the application detail types of the application type with this key.
		/// </summary>
		public override Result InitView(object key)
		{
			SaveStateValue(m_STATE_APPLICATIONTYPEKEY, Converter.CastToInt(key));
			return OpenModalWindow(PageUrl, 625, 296, POPUPTITLE);
		}

		/// <summary>
		/// Fills the grid; the select button stays disabled until a row is picked.
		/// </summary>
		protected override Result InitialLoad()
		{
			Result result = base.InitialLoad();
			SqlBuilder oSqlBuilder = new SqlBuilder(CurrentUser.GetProvider());
			oSqlBuilder.InitializeQuery();
			DBOperativeCollection oWcColl = new DBOperativeCollection();
			oWcColl.Add(new IDOperativeByCommonID(m_Moniker_Planning, "ApplicationDetailType.ApplicationType",
				ComparisonOperator.EqualsTo, GetStateValue(m_STATE_APPLICATIONTYPEKEY)));
			oSqlBuilder.SetAllWhereOperatives(oWcColl);
			oSqlBuilder.AddSelectColumn(m_Moniker_Planning, "ApplicationDetailType.ApplicationDetailTypeKey");
			oSqlBuilder.AddSelectColumn(m_Moniker_Planning, "ApplicationDetailType.Description");
			oSqlBuilder.AddSelectColumn(m_Moniker_Planning, "ApplicationDetailType.ClassName");
			oSqlBuilder.AddOrderBy(m_Moniker_Planning, "ApplicationDetailType.Description");
			DataSetPager oPager;
			result += oSqlBuilder.ExecuteSql(out oPager);
			Grid grd = (Grid)this.FindControl(ApplicationDetailTypeGridID);
			if (grd != null)
			{
				result += grd.AddData(oPager.Tables[0]);
			}
			result += Page.AddCommand(new CmdSetInternalButtonDisabled(NavigationBarID, NavigationBarSelectButtonID, true));
			return result;
		}

		public Result OnRowSelected()
		{
			return Page.AddCommand(new CmdSetInternalButtonDisabled(NavigationBarID, NavigationBarSelectButtonID, false));
		}

		/// <summary>
		/// Hands back namespace, class name and key of the picked type ("", "", 1 with no pick).
		/// </summary>
		public Result OnGridSelected()
		{
			object[] aoParams = new object[] { "", "", 1 };
			GridState oState = (GridState)GetControlValue(ApplicationDetailTypeGridID);
			if (oState.SelectedRows.Count > 0)
			{
				string sClassName = Converter.CastToString(oState.SelectedRows[0].Cells["ApplicationDetailType.ClassName"].Value);
				if (sClassName.Length > 0)
				{
					aoParams[0] = sClassName.Substring(0, sClassName.LastIndexOf("."));
					aoParams[1] = sClassName.Substring(sClassName.LastIndexOf(".") + 1);
				}
				aoParams[2] = oState.SelectedKey;
			}
			return CloseModalView(aoParams);
		}

		public Result OnCancel()
		{
			return CloseModalView(false);
		}
	}
}
