using System;
using System.Collections;
using System.Data;
using Welririx.Core;
using Welririx.Core.Data;
using Welririx.Core.Data.Paging;
using Welririx.UI.Web;
using Welririx.UI.Web.Controls;

namespace Welririx.CDR.Planning
{
	/// <summary>
	/// Popup applet for selecting a planning hearing type.
	/// </summary>
	public class PlanningHearingTypePopupApplet: ChildVisualApplet
	{
		/// <summary>
		/// Kept across calls, so criteria added on one search are still in the list on the next.
		/// Only a leading entry with an empty value is dropped before a new search.
		/// </summary>
		private Welririx.Core.Data.DBOperativeCollection wheres;
		private const string PLANNINGTYPE = "PlanningType";
		private const string PLANNINGTYPEKEY = "PlanningTypeKey";
		private const string PROCESSSTATEKEY = "ProcessStateKey";
		private const string HEARINGTYPE = "HearingType";
		private const string CURRENTPAGE = "CurrentPage";
		private const string SEARCHTYPE = "SearchType";
		private const string m_HEARINGTYPECOLLECTION = "PlanHearingTypeCollection";
		private const string DialogTitle = "Hearing Type";
		private const string m_Moniker_HearingType = "Welririx.CDR.Planning.PlanHearingType";
		private const string m_Moniker_HearingTypeCollection = "Welririx.CDR.Planning.PlanHearingTypeCollection";

		/// <summary>
		/// The key is prefixed with the view instance id, so two open popups don't share this
		/// value.
		/// </summary>
		protected string SessionApplTypeKey { get { return VContext.InstanceId + "_APPLTYPEKEY"; } }

		#region Override Generic Navigations

		/// <summary>
		/// we will clear the entire session variable for this applet
		/// </summary>
		protected override void CleanUpStateSettings()
		{
			// Clears every state value that changes how PerformSearch behaves, so the next open
			// starts with no leftover search type, page or filters.
			base.CleanUpStateSettings();
			ClearStateValue(PROCESSSTATEKEY);
			ClearStateValue(PLANNINGTYPEKEY);
			ClearStateValue(PLANNINGTYPE);
			ClearStateValue(HEARINGTYPE);
			ClearStateValue(SEARCHTYPE);
			ClearStateValue(CURRENTPAGE);
		}
		#endregion

		/// <summary>
		/// Opens the hearing type popup, presetting the hearing type from state
		/// </summary>
		/// <returns>a result</returns>
		public override Welririx.Core.Result InitView()
		{
			CompList.Add(m_Moniker_HearingType, "PlanHearingType");
			IPlanHearingType oPlanHearingType = (IPlanHearingType)CompList.GetByID("PlanHearingType");
			if (oPlanHearingType != null)
			{
				// Presets the hearing type only when a caller stored one. Otherwise the component
				// keeps its current value.
				if (this.GetStateValue(HEARINGTYPE) != null)
				{
					oPlanHearingType.HearingType = (string) GetStateValue(HEARINGTYPE);
				}
			}
			
			return OpenModalWindow(PagePath + "/PlanningHearingTypePopup.aspx", 740, 396, DialogTitle);
		}

		/// <summary>
		/// Opens the hearing type popup with input from another web page.
		/// </summary>
		/// <param name="strHearingType">Hearing Type of PlanningParticipantHearingType</param>
		/// <param name="nPlanningApplTypeKey">PlanningParticipantHearingType</param>
		/// <returns>a result</returns>
		public Welririx.Core.Result InitView(string strHearingType, int nPlanningApplTypeKey)
		{
			Result result = Result.Success;

			// just to make sure that the processstate is never null
			if (this.GetStateValue(PROCESSSTATEKEY) == null)
			{
				// A process state of 1 means no process state filter in PerformSearch. Storing it
				// here means later reads never find null.
				this.SaveStateValue(PROCESSSTATEKEY, 1);
			}

			// A key of 0 is not stored, so any key already in state stays in use.
			if (nPlanningApplTypeKey != 0)
			{
				this.SaveStateValue(PLANNINGTYPEKEY, nPlanningApplTypeKey);
			}

			if (strHearingType != null)
			{
				this.SaveStateValue(HEARINGTYPE, strHearingType); 
			}
			
			result = InitView();
			return result;
		}

		/// <summary>
		/// Opens the hearing type popup with input from another web page.
		/// </summary>
		/// <param name="strHearingType">Hearing Type of PlanningParticipantHearingType</param>
		/// <param name="nPlanningApplTypeKey">PlanningParticipantHearingType</param>
		/// <param name="nProcessStateKey">ProcessState for Planning Application or Event</param>
		/// <returns>a result</returns>
		public Welririx.Core.Result InitView(string strHearingType, int nPlanningApplTypeKey, int nProcessStateKey)
		{
			Result result = Result.Success;

			// note that nProcessStateKey cannot be 0;
			this.SaveStateValue(PROCESSSTATEKEY, nProcessStateKey); 

			result = InitView(strHearingType, nPlanningApplTypeKey);

			return result;
		}

		/// <summary>
		/// Opens the lite popup showing all hearing types of an application type
		/// </summary>
		/// <param name="nPlanningApplTypeKey">filter planning hearing type by application type</param>
		/// <returns>a result</returns>
		public Welririx.Core.Result InitView(int nPlanningApplTypeKey)
		{
			Result result = Result.Success;
			if (this.GetStateValue(PROCESSSTATEKEY) == null)
			{
				this.SaveStateValue(PROCESSSTATEKEY, 1);
			}
			
			// Setting SEARCHTYPE to ShowAll sends PerformSearch down the collection path instead
			// of the SQL query. HEARINGTYPE is reset to an empty string.
			this.SaveStateValue(PLANNINGTYPEKEY, nPlanningApplTypeKey);
			this.SaveStateValue(HEARINGTYPE, "");
			this.SaveStateValue(SEARCHTYPE, "ShowAll");

			// The collection must be registered under this id before the page loads.
			// GetDefinedHearingType looks it up by this id and does nothing if it is missing.
			CompList.Add(NewComponent(m_Moniker_HearingTypeCollection, CurrentUser), m_HEARINGTYPECOLLECTION);
			
			result = OpenModalWindow(PagePath + "/PlanningHearingTypePopupLite.aspx", 600, 396, DialogTitle);

			return result;
		}

		/// <summary>
		/// Opens the lite popup showing all hearing types of an application type
		/// </summary>
		/// <param name="nPlanningApplTypeKey">filter planning hearing type by application type</param>
		/// <param name="bShowAll">not used</param>
		/// <returns>a result</returns>
		public Welririx.Core.Result InitView(int nPlanningApplTypeKey, bool bShowAll)
		{
			Result result = Result.Success;
			
			this.SaveStateValue(PLANNINGTYPEKEY, nPlanningApplTypeKey);
			this.SaveStateValue(SEARCHTYPE, "ShowAll");

			CompList.Add(m_Moniker_HearingType, "PlanHearingType");
			CompList.Add(NewComponent(m_Moniker_HearingTypeCollection, CurrentUser), m_HEARINGTYPECOLLECTION);

			result = OpenModalWindow(PagePath + "/PlanningHearingTypePopupLite.aspx", 600, 396, DialogTitle);

			return result;
		}

		/// <summary>
		/// Opens the lite popup filtered by application type and hearing type
		/// </summary>
		/// <param name="nPlanningApplTypeKey">filter planning hearing type by appllication type</param>
		/// <param name="strHearingType">Hearing Type</param>
		/// <param name="ShowAll">not used</param>
		/// <returns>a result</returns>
		public Welririx.Core.Result InitView(int nPlanningApplTypeKey, string strHearingType, bool ShowAll)
		{
			Result result = Result.Success;

			CompList.Add(m_Moniker_HearingType, "PlanHearingType");

			CompList.Add(NewComponent(m_Moniker_HearingTypeCollection, CurrentUser), m_HEARINGTYPECOLLECTION);
			
			// set default to controls
			if (nPlanningApplTypeKey != 0)
			{
				this.SaveStateValue(PLANNINGTYPEKEY, nPlanningApplTypeKey);
			}

			if (strHearingType != null)
			{
				this.SaveStateValue(HEARINGTYPE, strHearingType); 
			}
			
			result = OpenModalWindow(PagePath + "/PlanningHearingTypePopupLite.aspx", 600, 396, DialogTitle);

			// CURRENTPAGE is set only after the window opens. PerformSearch uses it to choose
			// between the collection and the grid and to decide which filter source it reads.
			if (result.IsSuccess)
			{
				this.SaveStateValue(CURRENTPAGE, "PlanningHearingTypePopupLite");
			}
			return result;
		}

		public Welririx.Core.Result InitView(string sHearingType, string sApplicationType)
		{
			Result result = Result.Success;

			// This popup always starts with no process state filter and with both text filters
			// taken from the caller. PerformSearch reads them once and then clears them.
			this.SaveStateValue(PROCESSSTATEKEY, 1);
			this.SaveStateValue(HEARINGTYPE, sHearingType);
			this.SaveStateValue(PLANNINGTYPE, sApplicationType);

			CompList.Add(m_Moniker_HearingType, "PlanHearingType");
			IPlanHearingType oPlanHearingType = (IPlanHearingType)CompList.GetByID("PlanHearingType");
			result = OpenModalWindow(PagePath + "/PlanningHearingTypePopupWApplType.aspx", 740, 396, DialogTitle);

			if (result.IsSuccess)
			{
				this.SaveStateValue(CURRENTPAGE, "PlanningHearingTypePopupWApplType");
			}
			return result;
		}

		// ------------------------------ Events -------------------------------------------------
		#region InitialLoad
		/// <summary>
		/// INitialload overriden for specific functions
		/// </summary>
		/// <returns>a result</returns>
		protected override Welririx.Core.Result InitialLoad()
		{
			Result result = Result.Success;

			// If no planning application type has been selected, show the application type column
			int nPlanningTypeKey = 1;
			if (this.GetStateValue(PLANNINGTYPEKEY) != null)
			{
				nPlanningTypeKey = (int) this.GetStateValue(PLANNINGTYPEKEY);
			}
			if (nPlanningTypeKey == 1)
			{
				// we might need this column, and it is defaulted to be hidden
                GridColumn gcApplicationType = (GridColumn)this.FindControl("gcApplicationType");
				if (gcApplicationType != null)
				{
					gcApplicationType.HideAlways = false;
				}
			}

			// The first search runs before the base load, so the grid has data on first display.
			PerformSearch();
			return base.InitialLoad();
		}
		#endregion

		// ------------------------------ Events -------------------------------------------------
		#region OnClear
		/// <summary>
		/// Event - On Clear
		/// </summary>
		/// <returns>a result</returns>
		public Welririx.Core.Result OnClear()
		{
			Result result = Result.Success;
			
			result = SetControlValue("ebHearingType", "");

			return result;
		}
		#endregion

		#region OnSelect
		/// <summary>
		/// Closes the popup returning the selected grid rows
		/// </summary>
		/// <returns>a result</returns>
		public Welririx.Core.Result OnSelect()
		{
			Result result = Result.Success;

			GridState gs = GetControlValue("gdSearch") as GridState;
			if (gs != null && gs.SelectedRows.Count > 0)
			{
				// Returns the whole grid state so the caller can read every selected row. With
				// no selection the popup stays open.
				this.CloseModalView(gs);
			}

			return result;
		}
		/// <summary>
		/// Closes the lite popup returning the selected key
		/// </summary>
		/// <returns>a result</returns>
		public Welririx.Core.Result OnSelectLite()
		{
			Result result = Result.Success;			
			GridState gs = GetControlValue("gdSearch") as GridState;

			if (gs != null && gs.SelectedRows.Count > 0)
			{
				// Only the selected key, as a string, is returned to the caller.
				return this.CloseModalView(true, gs.SelectedKey.ToString());
			}

			return result;
		}
		#endregion 
		// ------------------------------ Perform Search -----------------------------------------
		#region OnValidate
		/// <summary>
		/// CLose window
		/// </summary>
		/// <returns>a result</returns>
		public override Welririx.Core.Result OnValidate()
		{
			return this.CloseModalView();
		}
		#endregion

		// Handler Functions

		#region PerformSearch
		/// <summary>
		/// Searches for hearing types matching the state and the entry controls
		/// and loads them into the grid or the hearing type collection
		/// </summary>
		/// <returns>a result</returns>
		public Welririx.Core.Result PerformSearch()
		{
			Result result = Result.Success;

			// Both keys default to 1, and 1 means no filter. Only values greater than 1 add a
			// criterion below.
			int nPlanningTypeKey = 1;
			if (this.GetStateValue(PLANNINGTYPEKEY) != null)
			{
				nPlanningTypeKey = (int) this.GetStateValue(PLANNINGTYPEKEY);
			}

			int nProcessStateKey = 1;
			if (this.GetStateValue(PROCESSSTATEKEY) != null)
			{
				nProcessStateKey = (int) this.GetStateValue(PROCESSSTATEKEY);
			}

			string strPage = "";

			if(GetStateValue(CURRENTPAGE) != null) 
				strPage = this.GetStateValue(CURRENTPAGE).ToString();

			DataSetPager ds = null;

			// When a search type is set, the SQL path is skipped entirely. ShowAll loads the
			// registered collection. ShowRemain only returns success.
			if (this.GetStateValue(SEARCHTYPE) != null)
			{
				string strSearchType = (string) this.GetStateValue(SEARCHTYPE);
				if (strSearchType != null)
				{
					if (strSearchType.CompareTo("ShowAll") == 0)
					{
						result = GetDefinedHearingType(nPlanningTypeKey);
					}
					else if (strSearchType.CompareTo("ShowRemain") == 0)
					{
						result = FilterUsedHearingType();
					}
				}
			}
			else
			{
				// continuing the search
				IPlanHearingType oPlanHearingType = (IPlanHearingType)CompList.GetByID("PlanHearingType");
				if (oPlanHearingType != null)
				{
					SqlBuilder oSqlBuilder = new SqlBuilder (oPlanHearingType.UserInfo.UsersDefaultProvider);
					oSqlBuilder.InitializeQuery ();

					if (wheres == null)
					{
						wheres = new DBOperativeCollection();
					}
					else if (wheres.Count > 0 && wheres[0].Value != null && wheres[0].Value.ToString().Length == 0)
					{
						wheres.RemoveAt (0);
					}

		
					string sTempHearingType = Welririx.Core.Business.NullDefault.StringDefault;
					string sPlanApplType = "";
				

					//If control is empty then drop thru
					if (strPage.Length == 0)
					{
						// With no page recorded, the text always comes from the entry control.
						sTempHearingType = GetControlValueContaining("ebHearingType").ToString();
					}
					else  if (strPage.Equals ("PlanningHearingTypePopupLite"))//filter from State
					{
						sTempHearingType = Converter.CastToString(GetStateValue(HEARINGTYPE)); 
					}
					else if(strPage == "PlanningHearingTypePopupWApplType")
					{
						// State values are used once and then cleared. After that, later searches
						// fall back to what the user typed in the entry controls.
						sTempHearingType = GetStateValue(HEARINGTYPE).ToString();

						if(sTempHearingType.Length == 0)
						{
							sTempHearingType = GetControlValueContaining("ebHearingType").ToString();
						}
						else
						{
							SaveStateValue(HEARINGTYPE, "");
						}

						sPlanApplType = GetStateValue(PLANNINGTYPE).ToString();

						if(sPlanApplType.Length == 0)
						{	
							sPlanApplType = GetControlValueContaining("ebApplicationType").ToString();
						}
						else
						{
							SaveStateValue(PLANNINGTYPE, "");
						}

					}
					if(sTempHearingType.Length > 0)
					{
						// This popup matches the text anywhere in the hearing type. The other
						// pages match only at the start.
						if(strPage == "PlanningHearingTypePopupWApplType")
						{
							wheres.Add(new IDOperativeByCommonID("CDR.Planning", "PlanHearingType.HearingType", ComparisonOperator.Contains, sTempHearingType));
						}
						else
						{
							wheres.Add(new IDOperativeByCommonID("CDR.Planning", "PlanHearingType.HearingType", ComparisonOperator.Starts, sTempHearingType));
						}
					}

					if (nPlanningTypeKey > 1)
					{
						wheres.Add(new IDOperativeByCommonID("CDR.Planning", "PlanHearingType.ApplicationType", ComparisonOperator.EqualsTo, nPlanningTypeKey));
					}
					if (sPlanApplType.Length > 0)
					{
						wheres.Add(new IDOperativeByCommonID("CDR.Planning", "PlanHearingType.ApplicationType.ApplicationType", ComparisonOperator.Contains, sPlanApplType));
					}
			
					if (nProcessStateKey > 1)
					{
						wheres.Add(new IDOperativeByCommonID("CDR.Planning", "PlanHearingType.AddOnProcessState", ComparisonOperator.EqualsTo, nProcessStateKey));
					}
                    if (wheres != null)
                    {
                        // If the checkbox is not on the page, the date filter is still applied.
                        string sEffectiveOnly = this.GetDecoratedName("ckEffectiveOnly");
                        if (sEffectiveOnly == null || (bool)this.GetControlValue(sEffectiveOnly) == true)
                        {
                            string sNameSpace = "CDR.Planning";
                            string sPlanHearingTypeVirtualEntity = "PlanHearingType";
                            // This part required the PlanHearingType object has both EffectiveDate and ExpireDate
                            DBOperativeCollection dboDateEffective = new DBOperativeCollection();
                            // Effective when EffectiveDate is null or on or before today, and
                            // ExpireDate is null or after today. With today as the 10th, a type
                            // expiring on the 10th is excluded and one starting on the 10th is
                            // included.
                            dboDateEffective.Add(new IDOperativeByCommonID(sNameSpace, sPlanHearingTypeVirtualEntity + ".EffectiveDate", ComparisonOperator.IsNull, "null"));
                            dboDateEffective.Add(new IDOperativeByCommonID(sNameSpace, sPlanHearingTypeVirtualEntity + ".EffectiveDate", ComparisonOperator.LessThanOrEqualTo, Welririx.Core.ServerApplication.GetDateToday()));
                            wheres.Add(new IDOpNestCollection(dboDateEffective, Concatinator.Or, Concatinator.And));

                            DBOperativeCollection dboDateExpire = new DBOperativeCollection();
                            dboDateExpire.Add(new IDOperativeByCommonID(sNameSpace, sPlanHearingTypeVirtualEntity + ".ExpireDate", ComparisonOperator.IsNull, "null"));
                            dboDateExpire.Add(new IDOperativeByCommonID(sNameSpace, sPlanHearingTypeVirtualEntity + ".ExpireDate", ComparisonOperator.GreaterThan, Welririx.Core.ServerApplication.GetDateToday()));
                            wheres.Add(new IDOpNestCollection(dboDateExpire, Concatinator.Or, Concatinator.And));
                        }

                        // The application type name column goes first only on this page. That page
                        // fills the grid, so LoadPlanHearingTypeCollection never sees this shifted
                        // column order.
                        if(strPage == "PlanningHearingTypePopupWApplType") 
                            oSqlBuilder.AddSelectColumn("CDR.Planning", "PlanHearingType.ApplicationType.ApplicationType");
                
						// LoadPlanHearingTypeCollection reads these by position: 0 key, 1 type, 2
						// description, 3 effective date, 4 expire date. Adding a column before
						// these changes that mapping.
						oSqlBuilder.AddSelectColumn("CDR.Planning", "PlanHearingType.HearingTypeKey");
						oSqlBuilder.AddSelectColumn("CDR.Planning", "PlanHearingType.HearingType");
						oSqlBuilder.AddSelectColumn("CDR.Planning", "PlanHearingType.Description");
						oSqlBuilder.AddSelectColumn("CDR.Planning", "PlanHearingType.EffectiveDate");
						oSqlBuilder.AddSelectColumn("CDR.Planning", "PlanHearingType.ExpireDate");
						oSqlBuilder.AddSelectColumn("CDR.Planning", "PlanHearingType.ApplicationType");

						if(wheres.Count > 0)
							oSqlBuilder.SetAllWhereOperatives(wheres);
						
						result = oSqlBuilder.ExecuteSql(out ds);

						if(result.IsSuccess)
						{
							// The grid pages, and a missing page name, show results in the grid.
							// The lite page loads them into the collection instead.
							if(strPage.Length == 0 || strPage == "PlanningHearingTypePopupWApplType")
							{
                                // When the grid has no posted state, the results are added to the
                                // grid control directly.
                                GridState control = (GridState)GetControlValue("gdSearch");
                                if (ds.Tables.Count > 0)
								{
									DataTablePager dtp = ds.Tables[0];
									if(control != null)
									{
										control.AddData(dtp);
									}
									else if(control == null) //then LIST/Draft Screen
									{
                                        Grid gdCntrl = (Grid)FindControl("gdSearch");
										if(gdCntrl != null)
										{
											gdCntrl.AddData(dtp);
										}
									}	
								}
							}
							else
							{
								result += LoadPlanHearingTypeCollection(ds);
							}
						}
					}					
				}
			}

			return result;
		}
		#endregion

		// ------------------------------ Private Map/Validation Functions -----------------------
		#region FilterUsedHearingType
		/// <summary>
		/// Filter for the remaining hearing types; currently returns success only
		/// </summary>
		/// <returns>a result</returns>
		private Welririx.Core.Result FilterUsedHearingType()
		{
			Result result = Result.Success;
			return result;
		}
		#endregion
		#region GetDefinedHearingType
		/// <summary>
		/// Loads the hearing types of the application type and removes duplicates by Hearing Type and Description
		/// </summary>
		/// <param name="nPlanningTypeKey">PlanningTypeKey</param>
		/// <returns>a result</returns>
		private Welririx.Core.Result GetDefinedHearingType(int nPlanningTypeKey)
		{
			Result result = Result.Success;

			// start with the common ones: 
			IPlanHearingTypeCollection oPlanHearingTypeCollection = 
				(IPlanHearingTypeCollection) CompList.GetByID(m_HEARINGTYPECOLLECTION);
			if(oPlanHearingTypeCollection != null)
			{
				result = oPlanHearingTypeCollection.Clear();
				if(result.IsSuccess)
				{
					// Key 1 or lower loads hearing types of every application type.
					if(nPlanningTypeKey > 1)
						oPlanHearingTypeCollection.ApplicationType = nPlanningTypeKey;
					
					result = oPlanHearingTypeCollection.Load();

					// Rows are deduplicated only when the load returned data.
					if(result.IsSuccess && 
						result.Code != Welririx.Core.Result.NoDataFound.Code)
					{
						ArrayList alCheck = new ArrayList();
						IPlanHearingTypeCollection oPlanHearingTypeCollectionNew = (IPlanHearingTypeCollection) NewComponent(m_Moniker_HearingTypeCollection, CurrentUser);

						foreach (IPlanHearingType oPlanHearingType in oPlanHearingTypeCollection)
						{
							// The duplicate key is the hearing type and description joined by a
							// space. For example, "Public Notice" appears three times: the first
							// is kept and the second and third are set aside.
							string sData = oPlanHearingType.HearingType+" "+oPlanHearingType.Description;
							if(alCheck.Contains(sData))
							{
								oPlanHearingTypeCollectionNew.Add(oPlanHearingType);
							}
							else
							{
								alCheck.Add(sData);
							}
						}

						// Remove the Dulicate Data from PlanHearingTypeCollection
						if(nPlanningTypeKey > 1 && oPlanHearingTypeCollectionNew.Count > 0)
						{
							foreach (IPlanHearingType oPlanHearingType in oPlanHearingTypeCollectionNew)
							{
								result = oPlanHearingTypeCollection.Remove(oPlanHearingType);
		
								if(result.HasFailed)
								{
									break;
								}
							}
						}
					}
				}
			}

			return result;
		}
		#endregion
		#region LoadPlanHearingTypeCollection
		/// <summary>
		/// Load the datasetpage into the PlanHearingTypeCollection 
		/// </summary>
		/// <param name="dsLookupData">dataset page</param>
		/// <returns>a result</returns>
		private Welririx.Core.Result LoadPlanHearingTypeCollection(DataSetPager dsLookupData)
		{	
			Result result = Result.Success;
			if(dsLookupData != null)
			{
				// Reads only the first table. This assumes the query returned one.
				DataTablePager.DataRowCollectionPager drc = dsLookupData.Tables[0].Rows;

				IPlanHearingTypeCollection oPlanHearingTypeCollection = 
					(IPlanHearingTypeCollection) CompList.GetByID(m_HEARINGTYPECOLLECTION);
			
				if(oPlanHearingTypeCollection != null)
				{
					// The collection is cleared even when there are no rows, so an empty result
					// leaves it empty.
					result += oPlanHearingTypeCollection.Clear();
					if(result.IsSuccess && drc.Count > 0)
					{
						foreach(DataRow dr in drc)
						{
							// Add Item to the collection
							IPlanHearingType oPlanHearingType  = 
								(IPlanHearingType) NewComponent(m_Moniker_HearingType, CurrentUser);
							if(oPlanHearingType != null)
							{					
								oPlanHearingType.HearingTypeKey = Converter.CastToInt(dr[0]);
								oPlanHearingType.HearingType = Converter.CastToString(dr[1]);
								oPlanHearingType.Description = Converter.CastToString(dr[2]);
								// Dates are assigned only when the value is not DBNull. Casting
								// DBNull to DateTime would throw, so null dates keep the
								// component's default.
								if(!dr[3].Equals(System.DBNull.Value))
								{
									oPlanHearingType.EffectiveDate = (DateTime) dr[3];
								}
								if(!dr[4].Equals(System.DBNull.Value))
								{
									oPlanHearingType.ExpireDate = (DateTime) dr[4];
								}
								
								result += oPlanHearingTypeCollection.Add(oPlanHearingType);
							}
						}
					}
				}
			}
			return result;
		}
		#endregion
	}
}
