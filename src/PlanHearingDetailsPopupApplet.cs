/*
 * Shows a modal popup that lists the hearing detail types for one hearing type and returns the
 * chosen row to the caller. SetDefaultValues registers a hearing detail type component under the
 * m_DETAIL id. InitView(key) points that component's hearing type at the key and loads it, and
 * InitialLoad then queries the matching detail types into the grid. The select button is disabled
 * after the load and enabled by OnRowSelected. OnGridSelected closes the popup with the selected
 * row's split class name and key.
 */
using System;
using System.ComponentModel;
using System.Web;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using Welririx.Core;
using Welririx.Core.Business;
using Welririx.Core.Data;
using Welririx.Core.Data.Paging;
using Welririx.UI.Web;
using Welririx.UI.Web.Controls;
using Welririx.UI.Web.Utility;
using Button = Welririx.UI.Web.Controls.Button;
using System.Data.Common;

namespace Welririx.CDR.Planning
{
	public class PlanHearingDetailsPopupApplet : Welririx.UI.Web.ChildVisualApplet
	{
		//GridID Constants
		private const string HearingDetailTypeGridID = "HearingDetailTypeGrid";

		//NavigationBar Constants
		private const string NavigationBarID = "PageNavBar";
		private const string NavigationBarSelectButtonID = "NavBarSelectButton";

		// Common ID used for the planning queries
		private const string m_Moniker_Planning = "CDR.Planning";

		protected override string PageUrl
		{
			get
			{
				return this.PagePath + "/PlanHearingDetailsPopup.aspx";
			}
		}

		protected override Welririx.Core.Result SetDefaultValues()
		{
			Welririx.Core.Result oResult = base.SetDefaultValues();

			if (oResult.IsSuccess)
			{
				// Registers the component built from the HearingDetailType moniker under the
				// m_DETAIL id, which InitView(key) and InitialLoad look up; it is added only when
				// the base defaults succeeded.
				this.CompList.Add(m_Moniker_HearingDetailType, m_DETAIL);
			}

			return oResult;
		}

		public override Welririx.Core.Result InitView()
		{

			Welririx.Core.Result oResult = Welririx.Core.Result.Success;

			try
			{
				// Opens the popup without setting a hearing type key; any exception is shown in an
				// error box and the success result is returned.
				oResult = this.OpenModalWindow(PageUrl, 625, 296, POPUPTITLE);
			}
			catch (Exception oException)
			{
				OpenErrorBox(oException);
			}

			return oResult;
		}


		/// <summary>
		/// Used to initialize the applet with a HearingTypeKey 
		/// </summary>
		/// <param name="key">Unique identifier of the HearingType type to initialize</param>
		public override Welririx.Core.Result InitView(object key)
		{
			Welririx.Core.Result oResult = Welririx.Core.Result.Success;

			try
			{
				IHearingDetailType oHearingDetailType = (IHearingDetailType)this.CompList.GetByID(m_DETAIL);
				if (oHearingDetailType != null)
				{
					// The key is converted through its string form, so an int or a numeric string
					// both work; a null key or non-numeric text throws, goes to the error box, and
					// the popup is not opened.
					oHearingDetailType.HearingType.HearingTypeKey = Convert.ToInt32(key.ToString());
					oHearingDetailType.HearingType.LoadByKey();
				}
				
				oResult = this.OpenModalWindow(PageUrl, 625, 296, POPUPTITLE);
			}
			catch (Exception oException)
			{
				OpenErrorBox(oException);
			}

			return oResult;
		}

		//Initial load string constants
		private const string m_DETAIL = "HearingDetailType";

		// Used to create the Hearing Type component
		private const string m_Moniker_HearingType = "Welririx.CDR.Planning.HearingType";

		// Used to create the Hearing Detail Type component
		private const string m_Moniker_HearingDetailType = "Welririx.CDR.Planning.HearingDetailType";

		// This is the applet's title (used for display purposes).
		private const string POPUPTITLE = "Hearing Detail Types";

		protected override Welririx.Core.Result InitialLoad()
		{
			Welririx.Core.Result result = Welririx.Core.Result.Success;

			//Initialize the base.
			result += base.InitialLoad();

			IHearingDetailType oHearingDetailType = 
				(IHearingDetailType)this.CompList.GetByID(m_DETAIL);
			if (oHearingDetailType != null)
			{
				// Results are combined with +=, so the disable command below is still queued when
				// the query fails.
				result += LoadHearingDetailType(oHearingDetailType);
			}

			//this disables the selection button because after the initial load
			// we should clear the grid selected row.
			result += Page.AddCommand(new CmdSetInternalButtonDisabled(NavigationBarID,
				NavigationBarSelectButtonID, true));

			return result;
		}

		/// <summary>
		/// This rule is performed by the Row Selected event and enables the NavBar Select button
		/// </summary>
		/// <returns></returns>
		public Welririx.Core.Result OnRowSelected()
		{
			Welririx.Core.Result oResult = Welririx.Core.Result.Success;

			// Make the select button visible if there is a row selected.
			oResult += Page.AddCommand(new CmdSetInternalButtonDisabled(NavigationBarID,
				NavigationBarSelectButtonID, false));

			return oResult;
		}

		public Welririx.Core.Result OnGridSelected()
		{
			// These are the values handed back to the caller: the namespace part of the class
			// name, the bare class name, and the selected key; with no selected row they stay
			// empty, empty and 1.
			object[] aoParams = new object[3];
			aoParams[0] = "";
			aoParams[1] = "";
			aoParams[2] = 1;
			
			GridState oState = (GridState)GetControlValue(HearingDetailTypeGridID);

			if (oState.SelectedRows.Count > 0)
			{
				string sClassName = oState.SelectedRows[0].Cells[
					"HearingDetailType.ClassName"].Value.ToString();

				if (sClassName.Length > 0)
				{
					// Splits at the last dot, so a class name of A.B.C gives A.B and C; an empty
					// class name leaves both parts empty while the selected key is still returned.
					aoParams[0] = sClassName.Substring(0, sClassName.LastIndexOf("."));
					aoParams[1] = sClassName.Substring(sClassName.LastIndexOf(".") + 1);
				}

				aoParams[2] = oState.SelectedKey;
			}

			return CloseModalView(aoParams);
		}

		/// <summary>
		/// This rule will load the Available HearingDetailTypes for the specified Hearing Type
		/// </summary>
		private Welririx.Core.Result LoadHearingDetailType(IHearingDetailType hearingDetailType)
		{
			Welririx.Core.Result oResult = Welririx.Core.Result.Success;

			SqlBuilder oSqlBuilder = new SqlBuilder(hearingDetailType.UserInfo.UsersDefaultProvider);

			oSqlBuilder.InitializeQuery();

			DBOperativeCollection oWcColl = new DBOperativeCollection();

			// Only a named hearing type with a key above 1 filters by that key; an unnamed type,
			// or a key of 1 or less, lists the detail types whose ClassName is null instead, so
			// key 1 gives the null filter.
			if (hearingDetailType.HearingType.HearingType.Length > 0)
			{
				if (hearingDetailType.HearingType.HearingTypeKey > 1)
				{
					oWcColl.Add(new IDOperativeByCommonID(m_Moniker_Planning,
						"HearingDetailType.HearingType.HearingTypeKey",
						ComparisonOperator.EqualsTo,
						hearingDetailType.HearingType.HearingTypeKey));
				}
				else
				{
					oWcColl.Add(new IDOperativeByCommonID(m_Moniker_Planning,
						"HearingDetailType.ClassName",
						ComparisonOperator.IsNull,
						"null"));
				}
			}
			else
			{
				oWcColl.Add(new IDOperativeByCommonID(m_Moniker_Planning,
					"HearingDetailType.ClassName",
					ComparisonOperator.IsNull,
					"null"));			
			}


			if (oWcColl.Count > 0)
			{
				oSqlBuilder.SetAllWhereOperatives(oWcColl);
			}

			// Joins the hearing type and add-on condition formula tables so the handler display
			// name can be selected; rows are ordered by description.
			oSqlBuilder.AddTableToQuery(m_Moniker_Planning,m_DETAIL);
			oSqlBuilder.AddTableToQuery(m_Moniker_Planning, "HearingDetailType.HearingType");
			oSqlBuilder.AddTableToQuery(m_Moniker_Planning, "HearingDetailType.AddOnConditionFormula");

			oSqlBuilder.AddSelectColumn(m_Moniker_Planning,
				"HearingDetailType.HearingDetailTypeKey");
			oSqlBuilder.AddSelectColumn(m_Moniker_Planning,
				"HearingDetailType.Description");
			oSqlBuilder.AddSelectColumn(m_Moniker_Planning,
				"HearingDetailType.AddOnConditionFormula.HandlerDisplayName");
			oSqlBuilder.AddSelectColumn(m_Moniker_Planning,
				"HearingDetailType.DisplayOrder");
			oSqlBuilder.AddSelectColumn(m_Moniker_Planning,
				"HearingDetailType.PagePath");
			oSqlBuilder.AddSelectColumn(m_Moniker_Planning,
				"HearingDetailType.ClassName");
			
			oSqlBuilder.AddOrderBy(m_Moniker_Planning,
				"HearingDetailType.Description");

			Welririx.Core.Data.Paging.DataSetPager oPager;
			oResult = oSqlBuilder.ExecuteSql(out oPager);
			// On a failed query the grid is left untouched and the failure result is returned.
			if (oResult.IsSuccess)
			{
				// When a grid state is found the rows go into it; otherwise they go to the grid
				// control found by id, and if neither exists the rows are dropped while the result
				// still reports success.
				GridState gState = (GridState)GetControlValue(HearingDetailTypeGridID);


				if (oPager.Tables.Count > 0)
				{
					DataTablePager oTable = oPager.Tables[0];

					if (gState != null)
					{
						gState.AddData(oTable);
					}

					else if (gState == null)
					{
						Grid grd = (Grid)this.FindControl(HearingDetailTypeGridID);

						if (grd != null)
						{
							grd.AddData(oTable);
						}
					}
				}
			}

			return oResult;
		}
	}
}
