/*
 * Drives a modal page for creating or editing a planning hearing, its attendees and its event log.
 * The component list holds one hearing, one working log entry and one attendee, plus the hearing's
 * log collection. State values hold the current page name, the deleted-key lists, the last chosen
 * hearing type key and the log add/update flag. An InitView overload loads an existing hearing or
 * clears a new one, then opens CreateHearing.aspx, and InitialLoad sets up the hearing type
 * controls. Saving checks the hearing type's maximum load for the scheduled date before
 * AddHearing. Log entries are edited in a second modal window and copied back into the hearing's
 * log collection.
 */
using System;
using System.Collections;

using Welririx.Core;
using Welririx.Core.Business;

using Welririx.UI.Web.Controls;
using Welririx.UI.Web.Events;

namespace Welririx.CDR.Planning
{
	/// <summary>
	/// Keys of 0 or 1 mean "no record yet" throughout this class: only keys greater than 1 are
	/// loaded as existing hearings, types or logs.
	/// </summary>
	public class CreateHearingApplet : Welririx.UI.Web.ChildVisualApplet
	{
		#region CONST
		/// <summary>
		/// Component-list ID of the single working log entry that the log dialog edits, not the
		/// hearing's log collection, which is registered under m_LOG.
		/// </summary>
		const string m_HearingLog					= "Log";
		/// <summary>
		/// State key of a bool set by OnLogAdd (true) or OnLogChange (false), which tells
		/// OnClickSaveEventLog whether to add or update.
		/// </summary>
		const string m_STATE_IsAddNotUpdate			= "IsAddNotUpdate";
		
		const string m_HEARING						= "PlanHearing";
		const string m_ATTENDEE						= "PlanHearingAttendee";
		const string m_LOG							= "PlanHearingLog";

		const string m_ATTENDEE_GRID_ID				= "gdAttendee";
		const string m_LOG_GRID_ID					= "gdLog";

		/// <summary>
		/// State keys of the ArrayLists that SetDefaultValues seeds and OnDeleteLog appends to;
		/// CleanUpStateSettings clears them.
		/// </summary>
		const string m_DELETED_ATTENDEE_KEYS		= "DeletedAttendeeList";
		const string m_DELETED_LOG_KEYS				= "DeletedLogList";

		/// <summary>
		/// State key of the hearing type key last chosen in the dropdown, which OpenSOPWindow reads
		/// when the hearing has no type loaded yet.
		/// </summary>
		const string m_CHGHEARTYPEKEY				= "ChgHearingTypeKey";

		const string m_Moniker_Hearing				= "Welririx.CDR.Planning.PlanHearing";
		const string m_Moniker_HearingAttendee		= "Welririx.CDR.Planning.PlanHearingAttendee";
		const string m_Moniker_HearingAttendeeCollection	= "Welririx.CDR.Planning.PlanHearingAttendeeCollection";
		const string m_Moniker_HearingLog				= "Welririx.CDR.Planning.PlanHearingLog";
		const string m_Moniker_HearingLogCollection		= "Welririx.CDR.Planning.PlanHearingLogCollection";
		const string m_Moniker_HearingType				= "Welririx.CDR.Planning.PlanHearingType";
		const string m_Moniker_HearingTypeCollection	= "Welririx.CDR.Planning.PlanHearingTypeCollection";
		const string m_Moniker_Type					= "Welririx.CDR.Planning.ApplicationType";
		#endregion

		#region PROPERTIES
		#endregion

		#region OVERRIDE MEMBER FUNCTIONS
		protected override string PageUrl { get { return base.PagePath + "/CreateHearing.aspx"; } }

		/// <summary>
		/// Runs only after the base defaults succeed, and registers components under the IDs that
		/// every later handler looks up with CompList.GetByID.
		/// </summary>
		protected override Result SetDefaultValues()
		{
			Result result = Result.Success;
			try
			{
				result = base.SetDefaultValues();
				if (result.IsSuccess)
				{
					IPlanHearing eHearing = (IPlanHearing)NewComponent( m_Moniker_Hearing, CurrentUser );
					if( eHearing != null )
					{
						// AutoLoad is turned off here; data is loaded only by the explicit
						// LoadByKey call in InitView.
						eHearing.AutoLoad = false;
						CompList.Add(eHearing, m_HEARING);
					}
					IPlanHearingLog eLog = (IPlanHearingLog)NewComponent( m_Moniker_HearingLog, CurrentUser );
					if( eLog != null )
					{
						CompList.Add(eLog, m_HearingLog);
					}
					IPlanHearingAttendee eAttendee = (IPlanHearingAttendee)NewComponent( m_Moniker_HearingAttendee, CurrentUser );
					if( eAttendee != null )
					{
						CompList.Add(eAttendee, m_ATTENDEE);
					}
					// List to hold deleted attendees
					ArrayList ldelKeys = new ArrayList();
					if( ldelKeys != null )
					{
						// Seeding empty lists means OnDeleteLog can cast the state value to
						// ArrayList and append without creating it.
						SaveStateValue( m_DELETED_ATTENDEE_KEYS, ldelKeys );
					}
					ArrayList ldelLogKeys = new ArrayList();
					if( ldelLogKeys != null )
					{
						SaveStateValue( m_DELETED_LOG_KEYS, ldelLogKeys );
					}
				}
			}
			catch(Exception ex)
			{
				OpenErrorBox( ex );
			}
			return result;
		}

		/// <summary>
		/// Clears each page-specific state key saved by this class, so a later InitView starts
		/// without an old page name, deleted keys, type key or log mode.
		/// </summary>
		protected override void CleanUpStateSettings()
		{
			base.CleanUpStateSettings();
			ClearStateValue("CurrentPage");
			ClearStateValue( m_DELETED_ATTENDEE_KEYS );
			ClearStateValue( m_DELETED_LOG_KEYS );
			ClearStateValue( m_CHGHEARTYPEKEY );
			ClearStateValue( m_STATE_IsAddNotUpdate );
		}
		#endregion

		#region PUBLIC FUNCTIONS

		// used by application component to add a hearing due to new application child record
		public Result InitView(IPlanningApplication comp)
		{
			// Passing 1 as the hearing key sends InitView to the new-hearing branch, which
			// attaches the application's key to the cleared hearing.
			return InitView(1,comp.PlanningApplicationKey);
		} 
		public override Result InitView( object oHearingKey )
		{
			Result result = Result.Success;
			if( oHearingKey != null )
			{
				// The key is converted through its string form; the planning key is 0 because an
				// existing hearing already has its application.
				int nHearingKey = Converter.CastToInt(oHearingKey.ToString());
				result = InitView(nHearingKey,0);
			}
			return result;
		}

		public Result InitView( object[] oParam )
		{
			Result result = Result.Success;
			if( oParam != null && oParam[0] != null )
			{
				int nHearingKey = Converter.CastToInt(oParam[0]);
				int nPlanningKey = 0;
				// The second element is used only when it converts to more than 1. For example,
				// {5, 1} gives hearing 5 and planning key 0.
				if( oParam.Length > 1 && oParam[1] != null && Converter.CastToInt(oParam[1]) > 1 )
				{
					nPlanningKey = Converter.CastToInt(oParam[1]);
				}
				result = InitView(nHearingKey, nPlanningKey );
			}
			return result;
		}

		public Result InitView( int nHearingKey, int nPlanningKey )
		{
			Result result = Result.Success;
			try
			{
				IPlanHearing eHearing = (IPlanHearing)CompList.GetByID(m_HEARING);
				if( eHearing != null )
				{
					// Both 0 and 1 fall through to the new-hearing branch.
					if( nHearingKey > 1 ) // existing hearing
					{
						eHearing.PlanHearingKey = nHearingKey;
						result = eHearing.LoadByKey();
						if(result.IsSuccess)
						{
							// Collections are processed recursively only for a hearing that was
							// loaded; a cleared new hearing sets this to false.
							eHearing.ProcessCollectionsRecursively = true;
						}
					}
					else
					{
						result = eHearing.Clear();
						if( result.IsSuccess )
						{
							eHearing.Application.PlanningApplicationKey = nPlanningKey;
							eHearing.ProcessCollectionsRecursively = false;
						}
					}
					if( result.IsSuccess )
					{
						// Runs only after a successful load or clear, so m_LOG refers to the log
						// collection of the hearing now shown.
						CompList.Add( eHearing.HearingLogs, m_LOG );		// Populate log grid with Hearing logs
						// InitialLoad checks this value to know it is setting up
						// CreateHearing.aspx and not another page opened from it.
						SaveStateValue( "CurrentPage", "CreateHearing.aspx" );
						result = OpenModalWindow(this.PageUrl,800,711,"Hearing");
					}
				}
			}
			catch (Exception ex) 
			{
				OpenErrorBox(ex);
			}
			return result;
		}

		protected override Result InitialLoad()
		{
			Result result = base.InitialLoad();
			if( result.IsSuccess )
			{
				string pathName = GetStateValue("CurrentPage").ToString();
				if( pathName != null && pathName != "" 
					&& pathName.CompareTo("CreateHearing.aspx") == 0 )
				{
					IPlanHearing eHearing = (IPlanHearing)CompList.GetByID(m_HEARING);
					if( eHearing != null )
					{
						// For an existing hearing the type is fixed. The SOP button is enabled
						// only when the type's procedure has non-blank text, and the read-only
						// edit box is shown instead of a bound dropdown.
						if( eHearing.PlanHearingKey > 1 ) // existing hearing
						{
							bool bDisable = true;
							string sop = eHearing.HearingType.StandardOperationProcedure;
							if( sop != null && sop.Trim() != "" )
							{
								bDisable = false;
							}
							result += Page.AddCommand( new CmdSetInternalButtonDisabled( "btnSOP", bDisable ));
							if( result.IsSuccess )
							{
								result = Page.AddCommand( new CmdSetControlAttribute( "ebHearingType", "Visible", true ));
								DropDownBox ddbHearingType = (DropDownBox)FindControl("ddbHearingType");
								if( ddbHearingType != null )
								{
									ddbHearingType.Bind = "";
								}
							}
						}
						else // new Hearing
						{
							// For a new hearing the dropdown is enabled and filled. A missing
							// dropdown gives a severe result, and that result skips the item
							// loading.
							CreateHearing oPage = VContext.Page as CreateHearing;
							if( oPage != null )
							{
								result = EnableControl( "ddbHearingType", true );
								if( result.IsSuccess )
								{
									DropDownBox ddbHearingType = (DropDownBox)FindControl("ddbHearingType");
									if( ddbHearingType != null )
									{
										ddbHearingType.Visible = true;
									}
									else
									{
										result = new Result(4073996,ResultSeverity.Severe,"Failed to Find Hearing Type Dropdown Box");
									}
									EditBox ebHearingType = (EditBox)FindControl("ebHearingType");
									if( ebHearingType != null )
									{
										ebHearingType.Bind = "";
									}
								}
								if( result.IsSuccess )
								{
									result = AddHearingTypeItemsToDropDownMenu();
								}
							}
						}
					}
				}
			}
			return result;
		}
		#endregion

		#region USER FUNCTIONS
		/// <summary>
		/// Callback of the Yes/No box opened by OnSaveHearing; objInput[0] holds the button text.
		/// "Yes" saves the hearing despite the exceeded load and closes the window, any other
		/// answer returns an information result, and a null answer returns Success.
		/// </summary>
		public Result OnMaxLoadMsgBoxClick(params object[] objInput)
		{
			Result result = Result.Success;
			if(objInput[0] != null)
			{
				if(Converter.CastToString(objInput[0]).Equals("Yes"))
				{
					IPlanHearing eHearing = (IPlanHearing)CompList.GetByID(m_HEARING);
					if( eHearing != null )
					{
						if( GetControlValue("ddbHearingType") != null )
						{
							eHearing.HearingType.HearingTypeKey = Converter.CastToInt(GetControlValue("ddbHearingType"));
						}
						result = eHearing.HearingType.LoadByKey();
						if(result.IsSuccess)
						{
							result = eHearing.AddHearing();
						}
						if(result.IsSuccess)
						{
							result = CloseModalView();
						}
					}
				}
				else
				{
					result = new Result(4073995,ResultSeverity.Information,"Hearing Maximum Load Exceeded for ScheduleDate");
				}
			}

			return result;
		}
		public Result OnSaveHearing()
		{
			Result result = Result.Success;
			try
			{
				// When validation fails the method returns Success without touching the hearing,
				// leaving the page open.
				if( !ValidatePageControls() )
				{
					return result;
				}
				IPlanHearing eHearing = (IPlanHearing)CompList.GetByID(m_HEARING);
				if( eHearing != null )
				{
					bool bVerifyMaxLoad = false;
					if( GetControlValue("ddbHearingType") != null )
					{
						eHearing.HearingType.HearingTypeKey = Converter.CastToInt(GetControlValue("ddbHearingType"));
					}
					result = eHearing.HearingType.LoadByKey();
					// IsHearingMaxLoadOkay sets bVerifyMaxLoad through ref; true means the date
					// has room. Its result is combined with the type load result, so either
					// failure stops the save.
					result += eHearing.IsHearingMaxLoadOkay(eHearing.HearingType, eHearing.ScheduleDateTime, ref bVerifyMaxLoad);
					if(result.IsSuccess)
					{
						if(bVerifyMaxLoad == true)
						{
						if( GetControlValue("ddbHearingType") != null )
						{
							eHearing.HearingType.HearingTypeKey = Converter.CastToInt(GetControlValue("ddbHearingType"));
						}
						result = eHearing.HearingType.LoadByKey();
						result += eHearing.AddHearing();
						if( result.IsSuccess )
						{
							result = CloseModalView();
						}
						}
						else
						{
							// The save then continues only in OnMaxLoadMsgBoxClick, which the
							// message box calls with the chosen button.
							result = OpenMessageBox("Hearing Maximum Load Exceeded for Date Selected. Continue?", CmdShowMessageBox.MessageBoxType.YesNo, OnMaxLoadMsgBoxClick, CmdShowMessageBox.MessageBoxButton.Yes);
						}
					} //if(result.IsSuccess)
					
				} //if( eHearing != null )
			}
			catch(Exception ex)
			{
				OpenErrorBox( ex );
			}

			return result;
		}
		public Result OnCloseHearing()
		{
			return CloseModalView();
		}
		/// <summary>
		/// Sets CurrentPage back to the hearing page before closing the SOP window, so InitialLoad
		/// sets up the hearing controls again.
		/// </summary>
		public Result OnCloseSOP()
		{
			SaveStateValue("CurrentPage","CreateHearing.aspx");
			return CloseModalView("CloseNoInfoViewerZoom");
		}
		/// <summary>
		/// Callback named by OnCloseSOP; it has no work to do and reports Success.
		/// </summary>
		public Result CloseNoInfoViewerZoom(params object[] val)
		{
			return Result.Success;
		}
		public Result OpenSOPWindow()
		{
			IPlanHearing eHearing = (IPlanHearing)CompList.GetByID(m_HEARING);
			if( eHearing != null )
			{
				// A key of 1 or less means the hearing has no loaded type yet, so the key that
				// OnHearingTypeChange saved in state is loaded instead.
				if( eHearing.HearingType.HearingTypeKey <= 1 )	// newly selected hearing type
				{
					if( GetStateValue(m_CHGHEARTYPEKEY) != null )
					{
						eHearing.HearingType.HearingTypeKey = (int)GetStateValue(m_CHGHEARTYPEKEY);
						eHearing.HearingType.LoadByKey();
					}
				}
			}
			// CurrentPage is switched so InitialLoad skips the hearing-page setup while the SOP
			// page is shown.
			SaveStateValue("CurrentPage","HearingTemplateSOP.aspx");
			return OpenModalWindow(this.PagePath+"/HearingTemplateSOP.aspx",600,436,"Standard Operation Procedures");
		}
		/// <summary>
		/// Loads the selected type into a new component instead of into the hearing's own type. The
		/// hearing is then filled from that type using today's date, the attendee grid is
		/// refreshed, and the SOP button state and the chosen key are saved.
		/// </summary>
		public Result OnHearingTypeChange()
		{
			Result result = Result.Success;
			int nKey = 	Converter.CastToInt(GetControlValue("ddbHearingType"));
			IPlanHearing eHearing = (IPlanHearing)CompList.GetByID(m_HEARING);
			if( eHearing != null )
			{
				IPlanHearingType eHearingType = (IPlanHearingType)NewComponent( m_Moniker_HearingType, CurrentUser );
				if( eHearing != null && eHearingType != null )
				{
					eHearingType.HearingTypeKey = nKey;
					result = eHearingType.LoadByKey();
					// A load can succeed yet find no row, so IsNoDataFound is checked separately
					// before the hearing is filled.
					if( result.IsSuccess && result.IsNoDataFound == false )
					{
						result = eHearing.PopulateHearingfromType( eHearingType, ServerApplication.GetDateToday() );
						if( result.IsSuccess )
						{
							GridState gs = GetControlValue(m_ATTENDEE_GRID_ID) as GridState;
							if( gs != null )
							{
								gs.Refresh(true);
							}
							bool bDisable = true;
							string sop = eHearing.HearingType.StandardOperationProcedure;
							if( sop != null && sop.Trim() != "" )
							{
								bDisable = false;
							}
							result += Page.AddCommand( new CmdSetInternalButtonDisabled( "btnSOP", bDisable ));
							SaveStateValue( m_CHGHEARTYPEKEY, nKey );
						}
					}
					else
					{
						OpenMessageBox("There is no type defined for this application type.");
						SetControlValue("ebHearingType","");
					}
				}
			}

			return result;
		}
		/// <summary>
		/// Only the first deleted key in the grid state is removed from the attendee collection.
		/// </summary>
		public Result OnDeleteAttendee()
		{
			Result result = Result.Success;
			IPlanHearing eHearing = (IPlanHearing)CompList.GetByID(m_HEARING);
			if( eHearing != null )
			{
				GridState gs = (GridState) GetControlValue( m_ATTENDEE_GRID_ID );
				if( gs != null && gs.DeletedKeys.Count > 0 )
				{
					eHearing.HearingAttendees.RemoveByKey( gs.DeletedKeys[0] );
				}
			}

			return result;
		}
		/// <summary>
		/// Copies the dialog's working log entry into a new component and adds or updates it by the
		/// state flag. If the flag is absent nothing is copied, yet on success the dialog still
		/// closes.
		/// </summary>
		public Result OnClickSaveEventLog(params object[] obj)
		{
			Result result = Result.Success;
			if( ValidatePageControls() )
			{
				IPlanHearingLog eLog = (IPlanHearingLog)CompList.GetByID( m_HearingLog );
				if( eLog != null )
				{
					IPlanHearing eHearing = (IPlanHearing)CompList.GetByID( m_HEARING );
					if( eHearing != null && GetStateValue( m_STATE_IsAddNotUpdate ) != null )
					{
						bool bAddMode = (bool) GetStateValue( m_STATE_IsAddNotUpdate );
						IPlanHearingLog newEntry = (IPlanHearingLog)NewComponent( m_Moniker_HearingLog, CurrentUser );
						if( newEntry != null )
						{
							newEntry.LogType	= eLog.LogType;
							newEntry.LoggedBy	= eLog.LoggedBy;
							newEntry.LogDateTime= eLog.LogDateTime;
							newEntry.Comments	= eLog.Comments;
							newEntry.HearingLogKey = eLog.HearingLogKey;
							
							if( !bAddMode )
							{
								result += UpdateEventLog( newEntry, eHearing );
							}
							else
							{
								result += AddEventLog( newEntry, eHearing );
							}
						}
					}
					if( result.IsSuccess )
					{
						ClearStateValue( m_STATE_IsAddNotUpdate );
						// UpdateEventLogGrid is named as the callback so the log grid is reloaded
						// after the dialog closes.
						CloseModalView( "UpdateEventLogGrid" );
					}
				}
			}

			return result;
		}
		public Result UpdateEventLogGrid(params object[] obj)
		{
			Result result = Result.Success;
			// The grid is found with GetControlValueContaining on the log grid ID, not an exact
			// control lookup.
			GridState gs = (GridState)GetControlValueContaining( m_LOG_GRID_ID );
			if( gs != null )
			{
				result += gs.ClearData();
				result += gs.Refresh( true );
			}

			return result;
		}
		private Result AddEventLog( IPlanHearingLog eventlog, IPlanHearing hearing )
		{
			Result result = Result.Success;
			// A new entry takes the component's hash code as its key, so OnLogChange and
			// UpdateEventLog can find it in the collection with FindByKey.
			eventlog.HearingLogKey = eventlog.GetHashCode();
			result += hearing.HearingLogs.Add( eventlog );

			return result;
		}
		private Result UpdateEventLog( IPlanHearingLog eventlog, IPlanHearing hearing )
		{
			Result result = Result.Success;
			IComponent comp = null;
			// FindByKey fills comp through ref; when no entry has the key, nothing is changed and
			// the find result is returned.
			result += hearing.HearingLogs.FindByKey( eventlog.HearingLogKey, ref comp );
			if( result.IsSuccess && comp != null )
			{
				((IPlanHearingLog)comp).HearingLogKey = eventlog.HearingLogKey;
				((IPlanHearingLog)comp).LoggedBy	= eventlog.LoggedBy;
				((IPlanHearingLog)comp).LogDateTime= eventlog.LogDateTime;
				((IPlanHearingLog)comp).LogType	= eventlog.LogType;
				((IPlanHearingLog)comp).Comments	= eventlog.Comments;
			}

			return result;
		}

		public Result OnCloseLogGrid()
		{
			Result result = Result.Success;
			result = CloseModalView(false, false);
			return result;
		}

		/// <summary>
		/// Clears the shared log entry so the dialog opens empty, and marks add mode for
		/// OnClickSaveEventLog.
		/// </summary>
		public Result OnLogAdd()
		{
			Result result = Result.Success;
			IPlanHearingLog eventLog = (IPlanHearingLog)CompList.GetByID(m_HearingLog);
			if( eventLog != null )
			{
				result += eventLog.Clear();
				if( result.IsSuccess )
				{
					SaveStateValue( m_STATE_IsAddNotUpdate, true );
					result += OpenModalWindow( this.PagePath+"/PlanningHearingLogGridUpdate.aspx", 620, 436, m_HearingLog );
				}
			}

			return result;
		}

		/// <summary>
		/// obj[0] is the selected row's log key, cast to int. The working entry is cleared and
		/// loaded with key 1, then overwritten with the values of the matching collection entry
		/// before the dialog opens in update mode.
		/// </summary>
		public Result OnLogChange(params object[] obj)
		{
			Result result = Result.Success;
			if( obj != null )
			{
				IPlanHearing eHearing = (IPlanHearing)CompList.GetByID(m_HEARING);
				if( eHearing != null )
				{
					IPlanHearingLog eLog = (IPlanHearingLog)CompList.GetByID(m_HearingLog);
					if( eLog != null )
					{
						result += eLog.Clear();
						eLog.HearingLogKey = 1;
						result += eLog.LoadByKey();
						if( result.IsSuccess )
						{
							IComponent compCurr = null;
							result += eHearing.HearingLogs.FindByKey( (int)obj[0], ref compCurr );
							if( result.IsSuccess && compCurr != null )
							{
								eLog.HearingLogKey = ((IPlanHearingLog)compCurr).HearingLogKey;
								eLog.LoggedBy		= ((IPlanHearingLog)compCurr).LoggedBy;
								eLog.LogDateTime	= ((IPlanHearingLog)compCurr).LogDateTime;
								eLog.LogType		= ((IPlanHearingLog)compCurr).LogType;
								eLog.Comments		= ((IPlanHearingLog)compCurr).Comments;

								SaveStateValue( m_STATE_IsAddNotUpdate, false );
								result += OpenModalWindow( PagePath+"/PlanningHearingLogGridUpdate.aspx", 620, 436, m_HearingLog );
							}
						}
					}
				}
			}
			return result;
		}
		/// <summary>
		/// Only the first deleted key is handled, and it is removed from the collection whether or
		/// not the hearing was loaded.
		/// </summary>
		public Result OnDeleteLog()
		{
			Result result = Result.Success;
			IPlanHearing eHearing = (IPlanHearing)CompList.GetByID(m_HEARING);
			if( eHearing != null )
			{
				GridState gs = (GridState) GetControlValue( m_LOG_GRID_ID );
				if( gs != null && gs.DeletedKeys.Count > 0 )
				{
					eHearing.HearingLogs.RemoveByKey( gs.DeletedKeys[0] );
					if( eHearing.IsLoaded )
					{
						// For example, a deleted key of 37 on a loaded hearing is appended to the
						// deleted-log list, while keys of 0 or 1 are only removed from the
						// collection.
						int nKey = Converter.CastToInt(gs.DeletedKeys[0].ToString());
						if( nKey > 1 )
						{		// for new logs just remove them from the grid, for saved logs, store them for later removal from db
							ArrayList ldelKeys = ( ArrayList )GetStateValue( m_DELETED_LOG_KEYS );
							if( ldelKeys != null )
							{
								ldelKeys.Add( nKey );
							}
						}
					}
				}
			}

			return result;
		}
		#endregion

		#region PRIVATE FUNCTIONS
		/// <summary>
		/// Loads the hearing types for the application's type and lists each as "HearingType -
		/// Description" with the type key as its value. It then calls OnHearingTypeChange so the
		/// dropdown's current value is applied to the hearing at once.
		/// </summary>
		private Result AddHearingTypeItemsToDropDownMenu()
		{
			Result result = Result.Success;
			try
			{
				IPlanHearing eHearing = (IPlanHearing)CompList.GetByID(m_HEARING);
				if( eHearing != null )
				{
					int nAppTypeKey = eHearing.Application.ApplicationType.ApplicationTypeKey;
				 
					IPlanHearingTypeCollection eHearingTypeList = (IPlanHearingTypeCollection)NewComponent( m_Moniker_HearingTypeCollection, CurrentUser );
					if( eHearingTypeList != null )
					{
						eHearingTypeList.ApplicationType = nAppTypeKey;
						result = eHearingTypeList.Load();
						if(result.IsSuccess &&  result.Code != Result.NoDataFound.Code)
						{
							// if result was no rows, not want to show anything.
							// else proceed to populate hearing type drop down

							DropDownBox ddb = (DropDownBox)FindControl("ddbHearingType");
							if( ddb != null )
							{
								string sItem;
								DropDownItem ddbItem;
								foreach(IPlanHearingType eHearingType in eHearingTypeList)
								{
									sItem = eHearingType.HearingType + " - " + eHearingType.Description;
									ddbItem = new DropDownItem();
									ddbItem.Text = sItem;
									ddbItem.Value = Converter.CastToString( eHearingType.HearingTypeKey );
									ddb.AddItem(ddbItem);
								}
								result = OnHearingTypeChange();
							}
						}
					}
				}
			}
			catch (Exception ex) 
			{
				OpenErrorBox(ex); 
			}

			return result;
		}

		/// <summary>
		/// Writes the dropdown's value, cast to string, into the type's HearingType field. A failed
		/// cast is shown in the error box and the method still returns Success.
		/// </summary>
		private Result AppendHearingTypeToObject( IPlanHearing oHearing )
		{
			Result result = Result.Success;
			try 
			{
				string sItem = (string)GetControlValue("ddbHearingType");
				oHearing.HearingType.HearingType = sItem;
			}
			catch (Exception ex) 
			{
				OpenErrorBox(ex); 
			}

			return result;
		}
		#endregion

	}
}
