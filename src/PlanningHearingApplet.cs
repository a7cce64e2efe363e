using System;
using System.Collections;
using Welririx.Core;
using Welririx.Core.Business;
using Welririx.Core.Data;
using Welririx.Core.Data.Paging;
using Welririx.UI.Web;
using Welririx.UI.Web.Controls;
using Welririx.UI.Web.Events;
using Welririx.UI.Web.Utility;
using Welririx.CDR;
using Welririx.CDR.Planning;

namespace Welririx.CDR.Planning
{
	/// <summary>
	/// Grid of an application's hearings, shown inside the application viewer. New hearings are
	/// added through a child applet.
	/// </summary>
	public class PlanningHearingApplet : Welririx.UI.Web.ContainedVisualApplet
	{
		//===
		//Key for the state value
		//===
		private const string m_HEARING = "PlanHearing";
		private const string m_HEARING_ATTACHMENTS = "PlanHearingAttachments";
		private const string m_HEARING_ATTENDEE = "PlanHearingAttendee";
		private const string m_HEARING_LOG = "PlanHearingLog";

		//===
		//Grid ID
		//===
		private const string m_HEARING_GRID_ID = "gdPlanHearing";
		private const string m_HEARING_ATTENDEE_GRID_ID = "gdAttendee";
		private const string m_HEARING_LOG_GRID_ID = "gdLog";

		//===
		//Monikers
		//===
		private const string m_Moniker_Hearing = "Welririx.CDR.Planning.PlanHearing";
		private const string m_Moniker_HearingCollection = "Welririx.CDR.Planning.PlanHearingCollection";
		private const string m_Moniker_Planning = "CDR.Planning";

		protected override string PageUrl
		{
			get
			{
				return PagePath + @"/PlanningHearingGrid.ascx";
			}
		}

		/// <summary>
		/// Set the default Persistent component for the applet
		/// </summary>
		/// <returns>Success if all went well</returns>
		protected override Result SetDefaultValues()
		{
			Result oResult = Result.Success;

			try
			{
				oResult = base.SetDefaultValues();

				// Clear the complist.
				if (this.CompList != null)
				{
					// The component list is cleared after the base defaults, so no components are
					// kept from an earlier use.
					oResult = this.CompList.Clear();
				}
			}
			catch (Exception oException)
			{
				OpenErrorBox(oException);
			}

			return oResult;
		}

		/// <summary>
		/// Clean up the state setting of the UI extension page
		/// </summary>
		protected override void CleanUpStateSettings()
		{
			base.CleanUpStateSettings();

			this.ClearStateValue("PlanningKey");
		}

		#region InitView & Load data

		//Initial load
		public override Result InitViewEx(object objKey, UserControlContainer ucc)
		{
			Result oResult = Result.Success;

			try
			{
				// Only an int key is stored and initialised. Any other key skips the base
				// InitViewEx and still returns Success.
				if (objKey != null && objKey is int)
				{
					int iPlanningKey = (int)objKey;

					
					// Store the planning key into the state value
					this.SaveStateValue("PlanningKey", iPlanningKey);

					oResult = base.InitViewEx(objKey, ucc);
				}
			}
			catch (Exception oException)
			{
				OpenErrorBox(oException);
			}

			return oResult;
		}

		protected override Result InitialLoad()
		{
			Result oResult = Result.Success;

			try
			{
				oResult = base.InitialLoad();

				if (oResult.IsSuccess)
				{
					// Hearings load only when the base load succeeded.
					oResult = LoadPlanHearingCollection();
				}
			}
			catch (Exception oException)
			{
				OpenErrorBox(oException);
			}

			return oResult;
		}

		#endregion

		#region Methods to Create new records

		/// <summary>
		/// This cause will create a new Plan Hearing, removing dependencies.
		/// </summary>
		/// <returns>Success if all went well.</returns>
		public Result OnAddNewPlanHearing()
		{
			Result oResult = Result.Success;

			try
			{
				//invoke the creation applet
				object objKey = this.GetStateValue("PlanningKey");

				// The child applet receives 0 and the planning key. When it returns, the grid
				// state is reloaded through ReloadPlanHearingCollection.
				oResult = CallChildApplet("Welririx.CDR.Planning.CreateHearingApplet",
					new EventDelegate(this.ReloadPlanHearingCollection), 
					new object[] {0, objKey});			
			}
			catch (Exception oException)
			{
				OpenErrorBox(oException);
			}

			return oResult;
		}

		#endregion

		#region

		/// <summary>
		/// This rule would open an error box and close the current applet that asks the user to
		/// restart the process.
		/// </summary>
		/// <returns>The result of the function</returns>
		protected Result HandleSessionExpiration()
		{
			Result oResult = Result.Success;

			oResult = OpenMessageBox("Your session has expired. Restart this process.");

			if (oResult.IsSuccess)
			{
				oResult = CloseView();
			}

			return oResult;
		}

		#endregion
		/// <summary>
		/// This function sets the status area text.
		/// </summary>
		/// <returns>A result that denotes success or failure.</returns>
		public Result SetStatusAreaText()
		{
			// set the status area text.. 
			Result oResult = Result.Success;
  
			// The status text is only passed up when the parent is the application viewer.
			if (this.ParentDelegate.Moniker == "Welririx.CDR.Planning.PlanApplicationViewerApplet")
			{
				oResult += this.CallParentDelegate("SetStatusAreaText");
			}

			return oResult;
		}
		#region Private functions to load the Search result


		/// <summary>
		/// This function was used to load the number of records that matched 
		/// the result
		/// </summary>
		/// <returns>Success if all went okay</returns>
		private Result LoadPlanHearingCollection()
		{
			Result oResult = Result.Success;

			try
			{
				DataSetPager pager = SearchPlanHearing();
				if (pager != null)
				{
					// On the first load the data goes onto the grid control.
					// ReloadPlanHearingCollection writes into the saved grid state instead.
					oResult = LoadDataTableToGrid(pager.Tables[0], m_HEARING_GRID_ID);
				}
			}
			catch (Exception oException)
			{
				OpenErrorBox(oException);
			}

			return oResult;
		}

		/// <summary>
		/// This function was used to load the number of hearings that matched the result
		/// If they add them all, then we have to reload it.
		/// </summary>
		/// <returns>Success if all went okay</returns>
		public Result ReloadPlanHearingCollection(params object[] oParams)
		{
			Result oResult = Result.Success;

			try
			{
				DataSetPager pager = SearchPlanHearing();
				if (pager != null)
				{
					// A postback reload updates the grid state, because the control may not be
					// rebuilt yet.
					oResult = LoadDataTableToGridState(pager.Tables[0], m_HEARING_GRID_ID);
				}
			}
			catch (Exception oException)
			{
				OpenErrorBox(oException);
			}

			return oResult;
		}

		/// <summary>
		/// This function was used to search the Plan Hearing table
		/// </summary>
		/// <returns>The results whose type is DataSetPager.</returns>
		private DataSetPager SearchPlanHearing()
		{
			DataSetPager pager = null;
			// The unboxing throws if PlanningKey was never saved, which happens when InitViewEx
			// got a key that was not an int. The catch then shows an error box and returns null.
			int iPlanningKey = (int)this.GetStateValue("PlanningKey");

			string sCommonID = m_Moniker_Planning;
			string sPlanHearing= m_HEARING;

			try
			{
				// Select clauses
				DBOperativeCollection oSelectCollection = new DBOperativeCollection();
				oSelectCollection.Add(new IDOperativeByCommonID(sCommonID,
					sPlanHearing + ".PlanHearingKey"));
				oSelectCollection.Add(new IDOperativeByCommonID(sCommonID,
					sPlanHearing + ".HearingType.HearingType"));
				oSelectCollection.Add(new IDOperativeByCommonID(sCommonID,
					sPlanHearing + ".Name"));
				oSelectCollection.Add(new IDOperativeByCommonID(sCommonID,
					sPlanHearing + ".Location"));
				oSelectCollection.Add(new IDOperativeByCommonID(sCommonID,
					sPlanHearing + ".ScheduleDateTime"));
				oSelectCollection.Add(new IDOperativeByCommonID(sCommonID,
					sPlanHearing + ".StartDateTime"));
				oSelectCollection.Add(new IDOperativeByCommonID(sCommonID,
					sPlanHearing + ".CompleteDateTime"));				
				oSelectCollection.Add(new IDOperativeByCommonID(sCommonID,
					sPlanHearing + ".HearingResult.Code"));

				// where clauses
				DBOperativeCollection oWhereCollection = new DBOperativeCollection();
				oWhereCollection.Add(new IDOperativeByCommonID(sCommonID, sPlanHearing + 
					".Application.PlanningApplicationKey", ComparisonOperator.EqualsTo,
					iPlanningKey));

				DataSource ds = new DataSource();

				if (ds != null)
				{
					// create schema before init
					SchemaLoader schemaLoader = 
						ServerApplication.GetSchemaLoader(CurrentUser.GetProvider());

					// generate a schema first
					CDBSchema schema = null;
					// The schema starts from Application and then adds HearingType and
					// HearingResult, so the where clause and the HearingType and
					// HearingResult.Code columns can resolve.
					Result eRet = schemaLoader.GenerateSchemaByCommonID(sCommonID,
						sPlanHearing + ".Application", out schema);

					if (eRet.IsSuccess)
					{
						// add additional tables
						eRet = schemaLoader.AddToSchemaByCommonID(sCommonID,
							sPlanHearing + ".HearingType", ref schema);
					}

					if (eRet.IsSuccess)
					{
						// add additional tables
						eRet = schemaLoader.AddToSchemaByCommonID(sCommonID,
							sPlanHearing + ".HearingResult", ref schema);
					}

					if (eRet.IsSuccess)
					{
						// init DataSource with the schema
						eRet = ds.Init(schema, CurrentUser.GetProvider());
					}

					if (eRet.IsSuccess)
					{
						eRet = ds.Select_AsSingleTable(oSelectCollection,
							oWhereCollection, null, out pager);
					}

				}
			}
			catch (Exception oException)
			{
				OpenErrorBox(oException);
			}
			return pager;
		}

		/// <summary>
		/// This function will load the search result to grid
		/// </summary>
		/// <param name="table">the DataTablePager object.</param>
		/// <returns>A result whose type is Success if all went okay.</returns>
		private Result LoadDataTableToGrid(DataTablePager table, string sGridName)
		{
			Result oResult = Result.Success;

			try
			{
				// Find the Grid 
				Grid grd = (Grid)this.FindControl(sGridName);

				if (table != null && grd != null)
				{
					// Populate the grid with data:
					oResult = grd.AddData(table);
				}
				else
				{
					oResult = new Result(32004L,
						ResultSeverity.Critical,
						@"Invalid data table or grid found while loading search results.");
				}
			}
			catch (Exception oException)
			{
				OpenErrorBox(oException);
			}

			return oResult;
		}

		private Result LoadDataTableToGridState(DataTablePager table, string sGridName)
		{
			Result oResult = Result.Success;

			try
			{
				// Find the GridState Value
				string sControl = GetControlName(sGridName);
				GridState grdState = this.GetControlValue(sControl) as GridState;

				if (table != null && grdState != null)
				{
					// Populate the grid with data:
					oResult = grdState.AddData(table);
				}
				else
				{
					oResult = new Result(32004L,
						ResultSeverity.Critical,
						@"Invalid data table or grid found while loading search results.");
				}
			}
			catch (Exception oException)
			{
				OpenErrorBox(oException);
			}

			return oResult;
		}

		/// <summary>
		/// Returns the first control value key that ends with sName, or "" if none does. Decorated
		/// names differ by prefix only.
		/// </summary>
		private string GetControlName(string sName)
		{
			string sReturn = "";

			IDictionaryEnumerator enController = VContext.ControlValues.GetEnumerator();
			if (enController != null)
			{
				while (enController.MoveNext())
				{
					if (enController.Key.ToString().EndsWith(sName))
					{
						sReturn = enController.Key.ToString();
						break;
					}
				}
			}

			return sReturn;
		} 

		#endregion

	}
}
