/*
 * Drives a tabbed popup that views and edits one planning hearing, keeping the hearing and one log
 * entry as components in CompList under the ids PlanHearing and Log. InitView(objKey) loads the
 * hearing by key and saves that key in state as HearingKey. InitialLoad, the Previous/Next
 * handlers and the Rule_swp* tab fill rules then reload it and rerun the permission helpers, which
 * show or hide tabs, lock fields and set grid Add/Edit/Delete flags. Each permission check pairs a
 * path built from the application type and hearing type with a path built from the application's
 * current status code. Popups for result codes, application details and hearing details report
 * back through close handlers that write a control value or add a record and refresh a grid.
 */
#region MAIN
using System;
using System.Collections.Generic;
using System.Collections;
using Welririx.CDR;
using Welririx.Core;
using Welririx.UI.Web;
using Welririx.UI.Web.Events;
using Welririx.UI.Web.Controls;
namespace Welririx.CDR.Planning
{
    /// <summary>
    /// Info viewer applet over a single hearing. Most handlers fetch the hearing with
    /// CompList.GetByID(m_HEARING) and skip their work when it comes back null.
    /// </summary>
    public class HearingInfoViewerApplet : Welririx.UI.Web.InfoViewerApplet
    {
        /// <summary>
        /// State key holding a boolean that tells OnClickSaveEventLog which path to take. OnLogAdd
        /// sets it to true (add a log entry) and OnLogChange sets it to false (update one). It is
        /// cleared after a successful save and again in CleanUpStateSettings.
        /// </summary>
        const string m_STATE_IsAddNotUpdate = "IsAddNotUpdate";

        /// <summary>
        /// Moniker passed to NewComponent in OnApplicationDetailPopupClosed to create the
        /// application detail record being added.
        /// </summary>
        private const string ApplicationDetailMoniker = "Welririx.CDR.Planning.ApplicationDetail";
        /// <summary>
        /// Child applet that OnAddDetail opens through the parent delegate; when it closes, control
        /// returns to OnApplicationDetailPopupClosed.
        /// </summary>
        private const string ApplicationDetailsPopupAppletMoniker = "Welririx.CDR.Planning.PlanApplicationDetailsPopupApplet";
        /// <summary>
        /// Moniker passed to NewComponent in OnHearingDetailPopupClosed to create the hearing
        /// detail record being added.
        /// </summary>
        private const string HearingDetailMoniker = "Welririx.CDR.Planning.HearingDetail";
        /// <summary>
        /// Child applet that OnAddHearingDetail opens through the parent delegate; when it closes,
        /// control returns to OnHearingDetailPopupClosed.
        /// </summary>
        private const string HearingDetailsPopupAppletMoniker = "Welririx.CDR.Planning.PlanHearingDetailsPopupApplet";

        public enum CustomResultCodes
        {
            GridStateIsNull = 0,
            ComponentFromCompListIsNull = 1
        }

        #region Constants
        // Component names
        private const string m_HEARING = "PlanHearing";

        // Grid IDs
        private const string m_ATTENDEE_GRID_ID = "gdAttendee";
        /// <summary>
        /// Log grid id. SetAccessOnLog looks it up decorated, and UpdateEventLogGrid finds it by
        /// key containment. A rename in the tab markup has to be matched here for both lookups to
        /// keep working.
        /// </summary>
        private const string m_LOG_GRID_ID = "gdLog";

        // Other
        private const string m_Log = "Log";

        // Monikers
        private const string m_Moniker_Hearing = "Welririx.CDR.Planning.PlanHearing";
        private const string m_Moniker_Attendee = "Welririx.CDR.Planning.PlanHearingAttendee";
        /// <summary>
        /// Moniker of the log component that SetDefaultValues creates and registers under m_Log.
        /// OnLogAdd, OnLogChange and OnClickSaveEventLog all reuse that one instance.
        /// </summary>
        private const string m_Moniker_Log = "Welririx.CDR.Planning.PlanHearingLog";
        #endregion

        /// <summary>
        /// Kept in applet state as "ApplicationType/HearingType". For example, application type A
        /// with hearing type H gives "A/H". SetAccessFromHearingType writes it and
        /// CleanUpStateSettings removes it.
        /// </summary>
        protected string CurrentHearingType
        {
            get { return (string)this.GetStateValue("CurrentHearingType"); }
            set { this.SaveStateValue("CurrentHearingType", value); }
        }

        /// <summary>
        /// Page opened by InitView(). InitialLoad later checks Page.ViewPage for the same
        /// HearingInfoViewer.aspx name to decide whether to run its SOP and base-load steps.
        /// </summary>
        protected override string PageUrl
        {
            get { return base.PagePath + "/HearingInfoViewer.aspx"; }
        }

        /// <summary>
        /// Session key scoped to this applet instance (InstanceId plus "_SOURCE"). Two viewers open
        /// in one session therefore keep separate remembered popup source controls.
        /// </summary>
        protected string SessionPopupSource
        {
            get { return VContext.InstanceId + "_SOURCE"; }
        }

        /// <summary>
        /// Opens the viewer page in a window of fixed size. InitView(objKey) calls this only after
        /// the hearing has loaded successfully.
        /// </summary>
        public override Result InitView()
        {
            Result result = Result.Success;
            result = base.OpenWindow(this.PageUrl, 800, 636);
            return result;
        }

        /// <summary>
        /// First-load sequence: apply tab visibility, bind the child tab pages to this instance,
        /// refresh the SOP button from the stored HearingKey, run the base load, then hide
        /// Previous/Next when the viewer came from the status grid. Each stage after the tab setup
        /// runs only if the stages before it succeeded.
        /// </summary>
        protected override Result InitialLoad()
        {
            Result result = Result.Success;

            // The as-cast yields null when the hosting page is not a HearingInfoViewer; in that
            // case the tab pane setup is skipped entirely.
            HearingInfoViewer hiv = VContext.Page as HearingInfoViewer;
            if (hiv != null)
            {
                // Tab visibility is set before the tab pages are loaded. Its result is merged with
                // += rather than replacing the running result.
                result += SetAccessFromHearingType();
                // Loop through all actual TabPages and set the AppletId to be the instance id so the
                // subApplet gets the window correct when they are created.

                TabPane tp = (TabPane)hiv.FindControl("tpHearingInfo");
                foreach (System.Web.UI.Control c in tp.Controls)
                {
                    TabPage tabPage = c as TabPage;

                    // By comparing to this->Moniker lets us know that this is a child page of this applet
                    if (tabPage.Moniker == "Welririx.CDR.Planning.HearingInfoViewerApplet")
                    {
                        tabPage.AppletId = this.VContext.InstanceId;

                        // There is currently no need to rely on anything other than Rule_swpInformation being 
                        // correct for this applet but this is a common thing to do when this is a full screen
                        // applet like it is here and may well be usefull to someone else.
                        switch (tabPage.Method)
                        {
                            case "Rule_swpInformation":
                                // Only the Information tab is loaded eagerly here; the other tabs
                                // load through their Rule_swp* fill rules when they are opened. A
                                // failed load replaces result, which blocks the SOP and base-load
                                // stages below.
                                result = tabPage.LoadContent(PagePath + "/HearingInfoViewerTabInformation.ascx");
                                break;
                        }
                    }
                }
            }
            // The SOP and base-load stages run only when the current view page name contains
            // HearingInfoViewer.aspx and everything so far has succeeded.
            if (result.IsSuccess && base.Page.ViewPage.IndexOf("HearingInfoViewer.aspx") != -1)
            {
                // HearingKey was saved by InitView(objKey). CastToInt turns the stored object back
                // into the key that UpdateSOPButton reloads.
                int nPassedKey = Converter.CastToInt(GetStateValue("HearingKey"));
                // UpdateSOPButton clears and reloads the hearing, so base.InitialLoad, which runs
                // next, works with the freshly loaded component.
                result = UpdateSOPButton(nPassedKey);
                if (result.IsSuccess)
                {
                    result = base.InitialLoad();
                }
            }

            // IsCheckStatusGrid is set by InitView(objKey) when the source id contains
            // gHearStatus. It is read here once and then cleared, so it affects only this load.
            if (result.IsSuccess && GetStateValue("IsCheckStatusGrid") != null)
            {
                if ((bool)GetStateValue("IsCheckStatusGrid"))
                {
                    // Navigation buttons are hidden for that entry path. FindControl may return
                    // null, so each button is checked on its own.
                    Button btNext = (Button)FindControl("btNext");
                    Button btPrevious = (Button)FindControl("btPrevious");
                    if (btNext != null)
                    {
                        btNext.Visible = false;
                    }
                    if (btPrevious != null)
                    {
                        btPrevious.Visible = false;
                    }
                }
                ClearStateValue("IsCheckStatusGrid");
            }
            return result;
        }


        /// <summary>
        /// Entry point with a hearing key. It unwraps the key, converts a string key to int, lets
        /// the base info viewer bind the key to the PlanHearing component, loads the hearing and
        /// finally opens the window.
        /// </summary>
        public override Result InitView(object objKey)
        {
            Result result = Result.Success;

            // UnwrapArray runs first because the key may arrive inside an array. Whatever remains
            // must end up as an int, since it is cast with (int) further down.
            objKey = this.UnwrapArray(objKey);

            // A string key such as "42" becomes the int 42. A key of any type other than string or
            // int would fail the (int) unboxing cast below.
            if (objKey is string) objKey = (Converter.CastToInt(objKey as string));

            result = base.InitInfoViewer(objKey, m_HEARING);

            if (result.IsSuccess)
            {
                IPlanHearing component = (IPlanHearing)CompList.GetByID(m_HEARING);
                if (component != null)
                {
                    // The key is saved before loading so that InitialLoad and UpdateSOPButton can
                    // recover the same key on later requests.
                    SaveStateValue("HearingKey", objKey);
                    component.PlanHearingKey = (int)objKey;
                    result = component.LoadByKey();
                }
            }
            // The window opens only after a successful init and load, so a failure leaves no
            // window open and returns the failing result.
            if (result.IsSuccess) result = base.InitView();

            // This check runs whatever the result is. It flags entry from the hearing status grid
            // so that InitialLoad hides Previous/Next.
            if (VContext.SourceID != null && VContext.SourceID.Contains("gHearStatus"))
            {
                this.SaveStateValue("IsCheckStatusGrid", true);
            }

            return result;
        }

        /// <summary>
        /// Save rule. A non-blank hearing result code that fails filter-code validation for this
        /// hearing type blocks the save. Otherwise the base save runs and the application is moved
        /// to its next state. With no hearing component it returns Success without saving.
        /// </summary>
        public override Result DefaultUpdateRule()
        {
            Result result = Result.Success;

            IPlanHearing component = (IPlanHearing)CompList.GetByID(m_HEARING);

            if (component != null)
            {
                // Flag boolean to decide whether matching validation result codes are found.
                bool bValidHearingResult = true;
                // A blank code passes. Only a non-empty code is checked against the
                // PlanHearingResult filter group, keyed by the hearing's type key.
                if (component.HearingResult.Code.Trim() != "")
                {
                    if (!CDR.CDRUtils.ValidateFilterCode(CDRProductFamily.CDR, CDRFilterCodeGroupType.PlanHearingResult, component.HearingType.HearingTypeKey, component.HearingResult.Code, CurrentUser))
                    {
                        string msg = "Invalid Hearing Result";

                        // The message goes onto the ebResult box when its decorated name resolves
                        // to a non-blank string. Otherwise it falls back to a message box.
                        string szCName = GetDecoratedName("ebResult");
                        if (szCName != null && szCName.Trim() != "")
                        {
                            result += SetValidationMessage(GetDecoratedName("ebResult"), msg);
                        }
                        else
                        {
                            OpenMessageBox(msg);
                        }
                        bValidHearingResult = false;
                    }
                    
                }

                // With an invalid code, neither the base save nor the state change runs, and
                // result carries only the validation message.
                if (bValidHearingResult)
                {
                    result = base.DefaultUpdateRule();
                    // After a successful save the application is moved to its next state, and that
                    // call's result replaces the save result.
                    if (result.IsSuccess)
                    {
                        // We save on the hearing initial information (time, place, etc. )  We must process the next state so that the hearing results
                        // will be displayed when we save the hearing.

                        result = component.Application.ProcessNextState();
                        IsClean = true;    // KLUDGE - applets with grids do not get saved if you, mark them clean.
                    }
                    else if (result.Code == (long)PlanHearingResultCodes.ERR_INVALID_HEARING_COMPLETE_DATE)
                    {
                        // An invalid-completion-date failure from the save is reissued with the
                        // same code, but with Information severity and the localized
                        // InvalidCompleteDateOnResult text.
                        result = new Result((long)PlanHearingResultCodes.ERR_INVALID_HEARING_COMPLETE_DATE, ResultSeverity.Information, LoadLocalString("InvalidCompleteDateOnResult"));
                    }
                    //if called from Approval Manager applet make sure to update the status area.
                    if (ParentDelegate != null && ParentDelegate.Moniker == "Welririx.CDR.Planning.PlanningHearingApplet")
                    {
                        // This runs after both success and failure of the save. Its result is
                        // merged with += rather than replacing the save result.
                        result += CallParentDelegate("SetStatusAreaText");
                    }
                }
            }
            return result;
        }



        /// <summary>
        /// Moves to the previous record. val holds the key supplied by the base navigation, and a
        /// null or empty val means there is none. After the base call succeeds, the hearing is
        /// reloaded under that key and every access helper reruns, because rights depend on the new
        /// record's application type, hearing type and status.
        /// </summary>
        public override Result InfoPreviousButtonClicked(object val, bool windowClosed)
        {
            Result result = Result.Success;

            // Exceptions are shown in an error box, and the method returns whatever result held
            // before the throw.
            try
            {
                if (val != null && val.ToString() != "")
                {
                    // The key is parsed once up front, so the same value is stored in state,
                    // loaded, and passed to UpdateSOPButton.
                    int nPassedKey = Converter.CastToInt(val);
                    // result is still Success at this point, so the base navigation call always
                    // runs when val is present.
                    if (result.IsSuccess)
                    {
                        result = base.InfoPreviousButtonClicked(val, windowClosed);
                    }
                    if (result.IsSuccess)
                    {
                        IPlanHearing oHearing = (IPlanHearing)CompList.GetByID(m_HEARING);

                        if (oHearing != null)
                        {
                            // HearingKey is overwritten so that a later InitialLoad reloads the
                            // record the user has navigated to.
                            SaveStateValue("HearingKey", nPassedKey);
                            oHearing.PlanHearingKey = nPassedKey;
                            result = oHearing.LoadByKey();
                        }
                        // Tab access is recomputed even if LoadByKey failed, and its result is
                        // merged into result.
                        result += SetAccessFromHearingType();

                        if (result.IsSuccess)
                        {
                            // Log grid rights follow the tab visibility and run only while result
                            // is still successful.
                            result = SetAccessOnLog();
                        }
                    }
                    if (result.IsSuccess)
                    {
                        // UpdateSOPButton clears and reloads the hearing a second time under the
                        // same key before setting the SOP button.
                        result = UpdateSOPButton(nPassedKey);
                    }
                    if (result.IsSuccess)
                    {
                        // The attachment helper's result is not captured, so a failure there does
                        // not stop the two detail-area steps that follow.
                        SetAccessOnAttachmentArea();
                    }
                    if (result.IsSuccess)
                    {
                        result = SetAccessOnApplicationDetailArea();
                    }
                    if (result.IsSuccess)
                    {
                        result = SetAccessOnHearingDetailArea();
                    }
                }
                else
                {
                    // Reached when the base navigation supplies no key, meaning the current record
                    // is the first one.
                    result = OpenMessageBox("First Record\nNo Previous Record For The Lookup");
                }
            }
            catch (Exception oEx) { OpenErrorBox(oEx); }

            return result;
        }

        /// <summary>
        /// Mirror of InfoPreviousButtonClicked for the next record, with the same steps in the same
        /// order. Only the base call and the end-of-list message differ, so a change to one handler
        /// generally belongs in the other too.
        /// </summary>
        public override Result InfoNextButtonClicked(object val, bool windowClosed)
        {
            Result result = Result.Success;

            try
            {
                // A null or empty val means the base navigation found no next record.
                if (val != null && val.ToString() != "")
                {
                    int nPassedKey = Converter.CastToInt(val);
                    if (result.IsSuccess)
                    {
                        result = base.InfoNextButtonClicked(val, windowClosed);
                    }
                    if (result.IsSuccess)
                    {
                        IPlanHearing oHearing = (IPlanHearing)CompList.GetByID(m_HEARING);

                        if (oHearing != null)
                        {
                            SaveStateValue("HearingKey", nPassedKey);
                            oHearing.PlanHearingKey = nPassedKey;
                            result = oHearing.LoadByKey();
                        }
                        // As in the previous-record handler, tab access is refreshed regardless of
                        // the load result and merged in.
                        result += SetAccessFromHearingType();

                        if (result.IsSuccess)
                        {
                            result = SetAccessOnLog();
                        }
                    }
                    if (result.IsSuccess)
                    {
                        result = UpdateSOPButton(nPassedKey);
                    }
                    if (result.IsSuccess)
                    {
                        SetAccessOnAttachmentArea();
                    }
                    if (result.IsSuccess)
                    {
                        result = SetAccessOnApplicationDetailArea();
                    }
                    if (result.IsSuccess)
                    {
                        result = SetAccessOnHearingDetailArea();
                    }
                }
                else
                {
                    // Reached when the current record is the last one in the lookup.
                    result = OpenMessageBox("Last Record\nNo Next Record For The Lookup");
                }
            }
            catch (Exception oEx) { OpenErrorBox(oEx); }
            return result;
        }

        /// <summary>
        /// Edit mode opens only when the user holds Update on both the type path and the status
        /// path. A missing hearing component leaves the flag false, so the user gets the
        /// NoEditAccess message instead.
        /// </summary>
        public override Result InfoEditButtonClicked(string editID)
        {
            Result result = Result.Success;

            IPlanHearing component = (IPlanHearing)CompList.GetByID(m_HEARING);
            bool bIsEnabled = false;
            if (component != null)
            {
                // For application type A, hearing type H and status S, the two paths are
                // "CDR/Planning/Application Types/A/Hearing/H/View Hearing/Update" and
                // "CDR/Planning/Status Codes/Hearing/View Hearing/Update/Status/S".
                bIsEnabled = CurrentUser.HaveAccRight("CDR/Planning/Application Types/" + component.Application.ApplicationType.ApplicationType + "/Hearing/" + component.HearingType.HearingType + "/View Hearing/Update", "CDR/Planning/Status Codes/Hearing/View Hearing/Update/Status/" + component.Application.PlanApplicationStatus.Code);
            }

            if (bIsEnabled)
            {
                result = base.InfoEditButtonClicked(editID);
            }
            else
            {
                String messageID = "NoEditAccess";
                String message = LoadLocalString(messageID);
                result = OpenMessageBox(message);
            }

            return result;
        }

        /// <summary>
        /// Resets the component list to a fresh hearing under PlanHearing and a fresh log under
        /// Log, which every other method looks up by these ids. The validation mode is set to UI
        /// even when the base call fails.
        /// </summary>
        protected override Result SetDefaultValues()
        {
            Result result = base.SetDefaultValues();
            PageValidationMode = PageValidationMode.UI;
            if (result.IsSuccess)
            {
                if (CompList != null)
                {
                    // Clearing first drops components from an earlier use of the applet. If the
                    // clear fails, neither new component is added.
                    result = this.CompList.Clear();
                }

                if (result.IsSuccess)
                {
                    // A null from NewComponent leaves that id unregistered in CompList, and the
                    // other component is still added.
                    IPlanHearing hearing = (IPlanHearing)this.NewComponent(m_Moniker_Hearing, this.CurrentUser);
                    if (hearing != null)
                    {
                        CompList.Add(hearing, m_HEARING);
                    }

                    IPlanHearingLog log = (IPlanHearingLog)this.NewComponent(m_Moniker_Log, this.CurrentUser);
                    if (log != null)
                    {
                        CompList.Add(log, m_Log);
                    }
                }
            }

            return result;
        }

        /// <summary>
        /// Removes every state key this applet saves (HearingKey, CurrentPage, CurrentHearingType,
        /// the add/update flag and IsCheckStatusGrid) plus the popup source entry in session. Any
        /// new state key saved elsewhere in the class would need clearing here as well.
        /// </summary>
        protected override void CleanUpStateSettings()
        {
            base.CleanUpStateSettings();
            this.ClearStateValue("HearingKey");
            this.ClearStateValue("CurrentPage");
            this.ClearStateValue("CurrentHearingType");
            this.ClearStateValue(m_STATE_IsAddNotUpdate);
            this.ClearStateValue("IsCheckStatusGrid");
            // The session outlives the applet, so a leftover popup source id is removed
            // explicitly.
            if (VContext.Session[SessionPopupSource] != null)
            {
                VContext.Session.Remove(SessionPopupSource);
            }
        }

        //--------------------------------------------------
        // Fill Tabs
        //--------------------------------------------------
        #region Fill Tabs
        /// <summary>
        /// Load the Results tab
        /// </summary>
        /// <param name="keys">Parameter(s) that are passed when ther's an onFillTab
        /// keys[0] = the tab that is opened </param>
        public Result Rule_swpResults(params object[] keys)
        {
            Result result = Result.Success;

            IPlanHearing oHearing = (IPlanHearing)CompList.GetByID(m_HEARING);
            // The Update right is taken from the record-results paths, and the fields are locked
            // only after FillTab has loaded the results control that holds them.
            if (oHearing != null)
            {
                //Access Settings are in CompleteHearing
                bool aHaveAccRight = this.CurrentUser.HaveAccRight(
                                        "CDR/Planning/Application Types/" + oHearing.Application.ApplicationType.ApplicationType + "/Hearing/" + oHearing.HearingType.HearingType + "/View Hearing/View Record Results/Update",
                                        "CDR/Planning/Status Codes/Hearing/View Hearing/View Record Results/Update/Status/" +
                                        oHearing.Application.PlanApplicationStatus.Code); ;

                // keys[0] is cast to string, so the fill rule expects the name of the tab being
                // opened as its first argument.
                result = base.FillTab(VContext.SourceID, (string)(keys[0]), PagePath + "/HearingInfoViewerTabResults.ascx");

                // Without the right, each found field (start, complete, recorded-by, result and
                // result notes) gets DisabledCanEdit = false. With the right, the controls are
                // left as loaded.
                if (!aHaveAccRight)
                {
                    EditBox oEStart = (EditBox)FindControl("ebStartOn");
                    EditBox oEEnd = (EditBox)FindControl("ebCompleteOn");
                    EditBox oERecordedBy = (EditBox)FindControl("ebRecordBy");
                    EditBox oEResult = (EditBox)FindControl("ebResult");
                    HTMLComments oEComments = (HTMLComments)FindControl("HTMLCommentsResultNotes");

                    if (oEStart != null)
                    {
                        oEStart.DisabledCanEdit = false;
                    }
                    if (oEEnd != null)
                    {
                        oEEnd.DisabledCanEdit = false;
                    }
                    if (oERecordedBy != null)
                    {
                        oERecordedBy.DisabledCanEdit = false;
                    }
                    if (oEResult != null)
                    {
                        oEResult.DisabledCanEdit = false;
                    }
                    if (oEComments != null)
                    {
                        oEComments.DisabledCanEdit = false;
                    }
                }
            }

            return result;
        }

        /// <summary>
        /// Load the Attendees tab
        /// </summary>
        /// <param name="keys">Parameter(s) that are passed when ther's an onFillTab
        /// keys[0] = the tab that is opened </param>
        public Result Rule_swpAttendees(params object[] keys)
        {
            Result result = Result.Success;

            // The attendees tab is filled before rights are applied, so the attendee grid can be
            // found afterwards.
            result = base.FillTab(VContext.SourceID, (string)(keys[0]), PagePath + "/HearingInfoViewerTabAttendees.ascx");

            IPlanHearing oHearing = (IPlanHearing)CompList.GetByID(m_HEARING);

            // Both prefixes end with a slash so the action name can be appended. For type A,
            // hearing H and status S, Add checks ".../Hearing/H/View Hearing/View Attendees/Add"
            // together with "CDR/Planning/Status Codes/Hearing/View Hearing/View
            // Attendees/Add/Status/S".
            string aPermissionAdd = "CDR/Planning/Application Types/" + oHearing.Application.ApplicationType.ApplicationType + "/Hearing/" + oHearing.HearingType.HearingType + "/View Hearing/View Attendees/";
            string aPermissionCode = "CDR/Planning/Status Codes/Hearing/View Hearing/View Attendees/";
            string aApplStatus = oHearing.Application.PlanApplicationStatus.Code;

            Grid oGrdAttendee = (Grid)FindControl(m_ATTENDEE_GRID_ID);
            if (oGrdAttendee != null)
            {
                bool bAAdd = CurrentUser.HaveAccRight(aPermissionAdd + "Add", aPermissionCode + "Add/Status/" + aApplStatus);
                bool bADel = CurrentUser.HaveAccRight(aPermissionAdd + "Delete", aPermissionCode + "Delete/Status/" + aApplStatus);
                bool bAUpd = CurrentUser.HaveAccRight(aPermissionAdd + "Update", aPermissionCode + "Update/Status/" + aApplStatus);

                // Attendee rights are copied onto the grid's state. A null state adds an Error
                // result to the fill result.
                result = result + SetAccessOnGridState(oGrdAttendee.State, bAAdd, bAUpd, bADel);
            }

            return result;
        }

        /// <summary>
        /// Load the Log tab
        /// </summary>
        /// <param name="keys">Parameter(s) that are passed when ther's an onFillTab
        /// keys[0] = the tab that is opened </param>
        public Result Rule_swpLog(params object[] keys)
        {
            Result result = Result.Success;

            // The log tab content is loaded first. SetAccessOnLog then sets the log grid's flags
            // and visibility only if the fill succeeded.
            result = base.FillTab(VContext.SourceID, (string)(keys[0]), PagePath + "/HearingInfoViewerTabLog.ascx");

            if (result.IsSuccess)
            {
                result = SetAccessOnLog();
            }

            return result;
        }

        /// <summary>
        /// Load the Attachment tab
        /// </summary>
        /// <param name="keys">Parameter(s) that are passed when ther's an onFillTab
        /// keys[0] = the tab that is opened </param>
        public Result Rule_swpAttachments(params object[] keys)
        {
            Result result = Result.Success;

            // The attachment helper's result is discarded here, so only the fill result is
            // returned.
            result = base.FillTab(VContext.SourceID, (string)(keys[0]), PagePath + "/HearingInfoViewerTabAttachments.ascx");

            if (result.IsSuccess)
            {
                SetAccessOnAttachmentArea();
            }
            return result;
        }

        /// <summary>
        /// Load the HearingDetails tab
        /// </summary>
        /// <param name="keys">Parameter(s) that are passed when ther's an onFillTab
        /// keys[0] = the tab that is opened </param>
        public Result Rule_swpHearingDetails(params object[] keys)
        {
            Result result = Result.Success;

            // Hearing detail rights are applied only after a successful fill, and their result
            // replaces the fill result.
            result = base.FillTab(VContext.SourceID, (string)(keys[0]), PagePath + "/PlanHearingDetails.ascx");

            if (result.IsSuccess)
            {
                result = SetAccessOnHearingDetailArea();
            }

            return result;
        }

        /// <summary>
        /// Load the ApplicationDetails tab
        /// </summary>
        /// <param name="keys">Parameter(s) that are passed when ther's an onFillTab
        /// keys[0] = the tab that is opened </param>
        public Result Rule_swpApplicationDetails(params object[] keys)
        {
            Result result = Result.Success;

            // Application detail rights are applied only after a successful fill, and their result
            // replaces the fill result.
            result = base.FillTab(VContext.SourceID, (string)(keys[0]), PagePath + "/PlanHearingApplicationDetails.ascx");
            if (result.IsSuccess)
            {
                result = SetAccessOnApplicationDetailArea();
            }

            return result;
        }
        /// <summary>
        /// Load the NoAccessTab tab
        /// </summary>
        /// <param name="keys">Parameter(s) that are passed when ther's an onFillTab
        /// keys[0] = the tab that is opened </param>
        public Result Rule_swpPermission(params object[] keys)
        {
            Result result = Result.Success;

            // Fills the tab with the no-access content and applies no permission checks.
            result = base.FillTab(VContext.SourceID, (string)(keys[0]), PagePath + "/PlanHearingNoAccessTab.ascx");

            return result;
        }
        #endregion	//Fill Tabs

        // The following are functions/rules for various user controls
        // on the hearing info viewer popup form.
        // CreationInfoUserControl (in analogy to Location Ctrl)
        // AttachmentCtrl

        //--------------------------------------------------
        // Event Log Functions
        //--------------------------------------------------
        #region Event Log Functions
        /// <summary>
        /// Save (Add/Update) the Event Log
        /// </summary>
        public Result OnClickSaveEventLog(params object[] obj)
        {
            // Save handler of the log form. It runs only when page validation passes and chooses
            // update or add from the flag set by OnLogChange or OnLogAdd. When the flag is absent,
            // nothing is saved, but result remains Success, so the flag clear and modal close
            // below still happen.
            Result result = Result.Success;

            // if all the values are valid
            if (base.ValidatePageControls())
            {
                IPlanHearingLog oLog = (IPlanHearingLog)CompList.GetByID(m_Log);
                if (oLog != null)
                {
                    IPlanHearing oHearing = (IPlanHearing)CompList.GetByID(m_HEARING);
                    if (oHearing != null && GetStateValue(m_STATE_IsAddNotUpdate) != null)
                    {
                        // The flag is unboxed as bool: true means the form was opened for a new
                        // entry, false for an existing one.
                        bool bIsAdd = (bool)GetStateValue(m_STATE_IsAddNotUpdate);
                        if (!bIsAdd)
                        {
                            result += UpdateEventLog(oLog, oHearing);
                        }
                        else
                        {
                            result += AddEventLog(oLog, oHearing);
                        }
                    }
                    if (result.IsSuccess)
                    {
                        ClearStateValue(m_STATE_IsAddNotUpdate);
                        // Passing UpdateEventLogGrid names the rule that reloads the hearing's
                        // logs and refreshes the grid after the form closes.
                        CloseModalView("UpdateEventLogGrid");
                    }
                }
            }
            return result;
        }

        /// <summary>
        /// Update event log grid
        /// </summary>
        public Result UpdateEventLogGrid(params object[] obj)
        {
            Result result = Result.Success;
            IPlanHearing oHearing = (IPlanHearing)CompList.GetByID(m_HEARING);

            if (oHearing != null)
            {
                // The hearing's log collection is reloaded before the refresh, so the grid shows
                // the entry just added or changed.
                result = oHearing.HearingLogs.Load();
                if (result.IsSuccess)
                {
                    // The grid state is found by a control-value key containing the grid id rather
                    // than by an exact key. If it is missing, the reload still counts as success.
                    GridState oGrdEventLogGridState = (GridState)GetControlValueContaining(m_LOG_GRID_ID);
                    if (oGrdEventLogGridState != null)
                    {
                        result = result + oGrdEventLogGridState.Refresh(true);
                    }
                }
            }
            return result;
        }

        /// <summary>
        /// Add a new event log for the hearing.
        /// </summary>
        /// <param name="eventlog"> Component that gets added</param>
        /// <param name="hearing">Hearing that the component gets assigned to</param>
        public Result AddEventLog(IPlanHearingLog eventlog, IPlanHearing hearing)
        {
            Result result = Result.Success;

            // The log is linked to the hearing before AddHearingLog, so the new entry is stored
            // under that hearing.
            eventlog.PlanHearing = hearing;
            result += eventlog.AddHearingLog();

            return result;
        }

        /// <summary>
        /// Update the selected event log.
        /// </summary>
        /// <param name="eventlog"> Component that gets updated</param>
        /// <param name="hearing">Hearing that the component gets assigned to</param>
        public Result UpdateEventLog(IPlanHearingLog eventlog, IPlanHearing hearing)
        {
            Result result = Result.Success;

            // Only the log's own UpdateHearingLog runs. The row it writes is the one selected by
            // the key that OnLogChange loaded.
            result += eventlog.UpdateHearingLog();

            return result;
        }

        /// <summary>
        /// Close the event log grid
        /// </summary>
        public Result OnCloseLogGrid()
        {
            Result result = Result.Success;
            // Closing the form still names UpdateEventLogGrid, so a cancelled form also reloads
            // the log grid.
            CloseModalView("UpdateEventLogGrid");
            return result;
        }

        /// <summary>
        /// Opens the log form to add a new log.
        /// </summary>
        /// <returns></returns
        public Result OnLogAdd()
        {
            Result result = Result.Success;

            IPlanHearingLog oLog = (IPlanHearingLog)CompList.GetByID(m_Log);

            if (oLog != null)
            {
                // The shared log component is cleared so the add form does not show values left
                // over from a previous edit.
                result += oLog.Clear();

                if (result.IsSuccess)
                {
                    // The flag is saved before the form opens, so OnClickSaveEventLog takes the
                    // add path.
                    SaveStateValue(m_STATE_IsAddNotUpdate, true);
                    // Opens the log form page, passing the log component id so the form works on
                    // the same shared instance.
                    result += OpenModalWindow(PagePath + "/PlanningHearingLogGridUpdate.aspx", 620, 436, m_Log);
                }
            }

            return result;
        }

        /// <summary>
        /// Gets information from log and opens the form to allow updates to the log.
        /// </summary>
        /// <param name="obj">Array of objects that contain information about the selected log</param>
        /// <returns></returns>
        public Result OnLogChange(params object[] obj)
        {
            Result result = Result.Success;

            if (obj != null)
            {
                IPlanHearingLog oLog = (IPlanHearingLog)CompList.GetByID(m_Log);
                if (oLog != null)
                {
                    result += oLog.Clear();
                    if (result.IsSuccess)
                    {
                        // obj[0] must be the selected row's key boxed as an int; the (int)
                        // unboxing cast throws for any other type.
                        oLog.HearingLogKey = (int)obj[0];
                        result += oLog.LoadByKey();
                    }
                    if (result.IsSuccess)
                    {
                        // The flag is set to false only after the entry loaded, so a failed load
                        // neither sets the update path nor opens the form.
                        SaveStateValue(m_STATE_IsAddNotUpdate, false);
                        result += OpenModalWindow(PagePath + "/PlanningHearingLogGridUpdate.aspx", 620, 436, m_Log);
                    }
                }
            }
            return result;
        }
        #endregion

        #region Filter Popup
        /// <summary>
        /// Opens the filter-code picker for hearing results, restricted to this hearing's type key
        /// and seeded with whatever the user has typed into ebResult.
        /// </summary>
        public Result OnResultCodePopup()
        {
            Result result = Result.Success;

            IPlanHearingResult oCode = (IPlanHearingResult)Welririx.Core.ServerApplication.NewComponent("Welririx.CDR.Planning.PlanHearingResult", null, this.CurrentUser);

            // populate the code with what the user has typed in
            if (oCode != null)
            {
                oCode.Code = (String)GetControlValueContaining("ebResult");
            }

            IPlanHearing oHearing = (IPlanHearing)CompList.GetByID(m_HEARING);

            if (oHearing != null)
            {
                // pass the name of the control so that we can set it's value
                VContext.Session[SessionPopupSource] = VContext.SourceID;

                // The source id saved in session just before this call is what lets PopupClosed
                // write the chosen code back into the control that opened the picker.
                result = base.CallChildApplet("Welririx.CDR.Planning.PlanFilterCodePopupApplet", new EventDelegate(PopupClosed), new object[]{CDRFilterCodeGroupType.PlanHearingResult, oHearing.HearingType.HearingTypeKey, oCode.Code});
            }
            return result;
        }

        /// <summary>
        /// Handles two reply shapes. If the first item is a GridState, its SelectedKey becomes the
        /// control value; any other first item is written as its string form. The session entry is
        /// removed on both paths, so a second reply without a new popup changes nothing.
        /// </summary>
        public Result PopupClosed(params object[] info)
        {
            // selected is true if there is information
            if (info != null && info.Length > 0 && info[0] is GridState)
            {
                if (VContext.Session[SessionPopupSource] != null)
                {
                    // not to call the ToWindow again
                    PerformToWindow = false;

                    // The source is read and removed before the value is applied, so the entry is
                    // consumed even when no row is selected.
                    String source = (String)VContext.Session[SessionPopupSource];

                    VContext.Session.Remove(SessionPopupSource);

                    GridState oGS = info[0] as GridState;
                    // copy the selected value back into the control
                    if (oGS.SelectedKey != null)
                    {
                        // Returns SetControlValue's result directly. A GridState with no selection
                        // leaves the control unchanged and falls through to Success.
                        return SetControlValue(source, Converter.CastToString(oGS.SelectedKey));
                    }
                }
            }
            else if (info != null && info.Length > 0 && VContext.Session[SessionPopupSource] != null)
            {
                String source = (String)VContext.Session[SessionPopupSource];

                VContext.Session.Remove(SessionPopupSource);

                // On this path, the result of SetControlValue is ignored and Success is returned.
                SetControlValue(source, info[0].ToString());
            }

            return Result.Success;
        }
        #endregion //Filter Popup

        //Complete Hearing
        //----------------------------------------------
        //Save Hearing Information
        /// <summary>
        /// Save changes to Hearing Information
        /// </summary>
        public Result ProcessHearing()
        {
            // Saves the hearing fields. A non-blank result code that fails validation gets a
            // message on ebResult, and the update then runs only if page validation passes, the
            // code is valid and the key is above 1. Page validation runs even when the code is
            // invalid, so messages for other fields appear at the same time.
            Result result = Result.Success;

            try
            {
                IPlanHearing oHearing = (IPlanHearing)CompList.GetByID(m_HEARING);
                if (oHearing != null)
                {
                    // Flag boolean to decide whether matching validation result codes are found.
                    bool bValidHearingResult = true;
                    if (oHearing.HearingResult.Code.Trim() != "")
                    {
                        if (!CDR.CDRUtils.ValidateFilterCode(CDRProductFamily.CDR, CDRFilterCodeGroupType.PlanHearingResult, oHearing.HearingType.HearingTypeKey, oHearing.HearingResult.Code, CurrentUser))
                        {
                            string msg = "Invalid Hearing Result";
                            result += SetValidationMessage(GetDecoratedName("ebResult"), msg);
                            bValidHearingResult = false;
                        }

                    }

                    if (base.ValidatePageControls())
                    {

                        // Check HearingKey as LoadByKey is called when User switches to another TabPage - bug in master
                        if (bValidHearingResult && oHearing.PlanHearingKey > 1)
                        {
                            result = oHearing.UpdateHearing();
                        }
                    }
                }
            }
            catch (Exception oEx) { OpenErrorBox(oEx); }

            return result;
        }
        //Close Tab
        public Result OnCloseHearing()
        {
            // Closes the modal without naming a follow-up rule.
            return base.CloseModalView();
        }

        //StandardOperationProcedure
        /// <summary>
        /// Close the StandardOperationProcedure form
        /// </summary>
        public Result OnCloseSOP()
        {
            //store the current page in the state value so that the CloseNoInfoViewerZoom can be called
            //when the user tries to close the SOP page and/or navigate to other pages.
            SaveStateValue("CurrentPage", "HearingDetails.aspx");
            // The rule named here, CloseNoInfoViewerZoom, takes no action, so the close has no
            // side effect beyond the CurrentPage state saved above.
            return CloseModalView("CloseNoInfoViewerZoom");
        }

        /// <summary>
        /// When the SOP modal is closed we will let the user close the Planning apps info viewer
        /// </summary>
        /// <param name="val"></param>
        /// <returns></returns>
        public Result CloseNoInfoViewerZoom(params object[] val)
        {
            // Returns Success without doing anything; it exists only as the rule that OnCloseSOP
            // names.
            return Result.Success;
        }

        /// <summary>
        /// Open the StandardOperationProcedure form
        /// </summary>
        public Result OpenSOPWindow()
        {
            //Allow user to close the main form.
            SaveStateValue("CurrentPage", "HearingTemplateSOP.aspx");
            // CurrentPage is saved before the procedure window opens, so the state is already in
            // place when that page posts back.
            return OpenWindow(PagePath + "/HearingTemplateSOP.aspx", 600, 436);
        }

        /// <summary>
        /// Copies the three rights onto a grid state. A null state produces an Error result naming
        /// this method, which callers add to their own result.
        /// </summary>
        private Result SetAccessOnGridState(GridState gridState, bool CanAdd, bool CanEdit, bool CanDelete)
        {
            Result result = Result.Success;

            if (gridState != null)
            {
                gridState.CanAdd = CanAdd;
                gridState.CanDelete = CanDelete;
                gridState.CanEdit = CanEdit;
            }
            else
            {
                result = new Result(this, 0, ResultSeverity.Error, "GridState was null in SetAccessOnGridState()");
            }
            return result;
        }

        /// <summary>
        /// Clears and reloads the hearing by key, then enables the SOP button only when the hearing
        /// type has a non-blank StandardOperationProcedure. Because the component is reloaded, any
        /// unsaved in-memory changes to the hearing are replaced by the stored values.
        /// </summary>
        private Result UpdateSOPButton(int nHearingKey)
        {
            Result result = Result.Success;

            try
            {
                IPlanHearing oComp = (IPlanHearing)CompList.GetByID(m_HEARING);

                if (oComp != null)
                {
                    // Clear runs before the key is set. A failed clear skips both the reload and
                    // the button update.
                    result = oComp.Clear();

                    // pass in the approval key that it cares about
                    if (result.IsSuccess)
                    {
                        oComp.PlanHearingKey = nHearingKey;
                        // get the full information
                        result = oComp.LoadByKey();
                    }

                    // if the approval was successfully populated, mark the form as up to date
                    if (result.IsSuccess)
                    {
                        //enable the SOP button if appropriate
                        bool isSopDisabled = true;
                        // A null, empty or whitespace-only path keeps isSopDisabled true, so the
                        // button stays disabled; any other text enables it.
                        string sopPath = oComp.HearingType.StandardOperationProcedure;								
				        if (sopPath != null && sopPath.Trim() != "")
				        {
                            isSopDisabled = false;
				        }
                        // The button state is sent to the page as a command instead of being set
                        // on a server control.
                        result += Page.AddCommand(new CmdSetInternalButtonDisabled("btnSOP", isSopDisabled));
                    }
                }
            }
            catch (Exception oEx) { OpenErrorBox(oEx); }

            return result;
        }

        //==========================================================
        // Code lifted from CE viewer...
        public Result OnResultTextCompDtChange()
        {
            // Keeps the result text and completion date consistent by toggling their Required
            // attributes. When both are empty or both are filled, neither is required. A date
            // without a result makes the result required, and a result without a date makes the
            // date required.
            Result result = Result.Success;

            String fnResult = GetDecoratedName("ebResult");
            String fnComp = GetDecoratedName("ebCompleteOn");

            String vResult = (String)GetControlValue(fnResult);
            // The date control's value is unboxed as DateTime, and DateTime.MinValue stands for
            // "no date entered".
            DateTime vComp = (DateTime)GetControlValue(fnComp);

            // && binds tighter than ||, so this reads as (no text and no date) or (text and a
            // date).
            if (vResult.Length == 0 && vComp.CompareTo(DateTime.MinValue) == 0 ||
                vResult.Length > 0 && vComp.CompareTo(DateTime.MinValue) != 0)
            {
                // Both controls should not be required
                result += SetControlAttribute(fnResult, "Required", "false");
                // The second attribute is set only if setting the first one succeeded.
                if (result.IsSuccess)
                {
                    result += SetControlAttribute(fnComp, "Required", "false");
                }
            }
            else if (vResult.Length == 0 && vComp.CompareTo(DateTime.MinValue) != 0)
            {
                // Result control is required
                result += SetControlAttribute(fnResult, "Required", "true");
                if (result.IsSuccess)
                {
                    result += SetControlAttribute(fnComp, "Required", "false");
                }
            }
            else
            {
                // Complete control is required
                result += SetControlAttribute(fnResult, "Required", "false");
                if (result.IsSuccess)
                {
                    result += SetControlAttribute(fnComp, "Required", "true");
                }
            }

            return result;
        }


        /// <summary>
        /// Linear scan of ControlValues for a GridState whose key equals the grid id or contains
        /// "_" plus the id; for example, a key such as x_gridApplicationDetails matches
        /// gridApplicationDetails. The type is compared by exact full name, so a subclass of
        /// GridState does not match. Returns the first match in enumeration order, or null.
        /// </summary>
        private Welririx.UI.Web.Controls.GridState FindGridState(string sGridID)
        {
            string sSearch = "_" + sGridID;
            IDictionaryEnumerator oEnumerator = VContext.ControlValues.GetEnumerator();
            while (oEnumerator.MoveNext())
            {
                if (oEnumerator.Key.ToString() == sGridID || oEnumerator.Key.ToString().IndexOf(sSearch) != -1)
                {
                    if (oEnumerator.Value.GetType().FullName == "Welririx.UI.Web.Controls.GridState")
                    {
                        return (GridState)oEnumerator.Value;
                    }
                }
            }
            return null;
        }

        /// <summary>
        /// Refreshes the application details grid if its state exists, and always returns Success.
        /// </summary>
        public Result UpdateDetailsGrid(params object[] val)
        {
            Result result = Result.Success;
            GridState curGridState = FindGridState("gridApplicationDetails");
            if (curGridState != null)
            {
                curGridState.Refresh(true);
            }
            return result;
        }

        //=================================================
        #region Add Applicaiton Notes
        public Result OnAddDetail()
        {
            Result result = Result.Success;

            IPlanningApplication pa = ((IPlanHearing)CompList.GetByID(m_HEARING)).Application;

            // pass the name of the control so that we can set it's value
            if (pa != null)
            {
                VContext.Session[SessionPopupSource] = VContext.SourceID;
                // The child applet is opened through the parent's CallChildApplet and receives the
                // application's type key. Closing it calls OnApplicationDetailPopupClosed.
                result = base.CallParentDelegate("CallChildApplet", ApplicationDetailsPopupAppletMoniker, new EventDelegate(OnApplicationDetailPopupClosed), new object[] { pa.ApplicationType.ApplicationTypeKey });
            }
            return result;
        }
        #endregion

        #region Add Hearing Details
        public Result OnAddHearingDetail()
        {
            Result result = Result.Success;

            IPlanHearingType ht = ((IPlanHearing)CompList.GetByID(m_HEARING)).HearingType;

            // pass the name of the control so that we can set it's value
            if (ht != null)
            {
                VContext.Session[SessionPopupSource] = VContext.SourceID;
                // The hearing detail popup is opened the same way, with the hearing type key, and
                // closing it calls OnHearingDetailPopupClosed.
                result = base.CallParentDelegate("CallChildApplet", HearingDetailsPopupAppletMoniker, new EventDelegate(OnHearingDetailPopupClosed), new object[] { ht.HearingTypeKey });
            }
            return result;
        }
        #endregion

        #region On Application Popup Closed
        /// <summary>
        /// Called when the Favourites applet passes back the set of records selected
        /// </summary>
        /// <param name="val">Array of objects, where each entry is a string with the primary key of the Application Detail type</param>
        /// <returns></returns>
        public Result OnApplicationDetailPopupClosed(params object[] val)
        {
            // Expects the chosen detail type key as text in val[2]. Fewer than three items, an
            // empty value or a missing grid state means nothing is added, and a type already
            // present on the application is not added twice. Otherwise a new detail is saved,
            // appended to the in-memory list and the grid is refreshed.
            Result result = Result.Success;

            GridState gs = FindGridState("gridApplicationDetails");

            // val[2] must parse as an Int32; non-numeric text makes Int32.Parse throw.
            if (gs != null && val.Length > 2 && val[2].ToString().Length > 0)
            {

                bool isExist = false;

                // Has selection been made/cancelled
                // Check if the ApplicationDetailType already exist in app details.
                int itemKey = Int32.Parse(val[2].ToString());

                IPlanningApplication oPlanningApp = ((IPlanHearing)CompList.GetByID(m_HEARING)).Application;
                // Duplicate check: if the application already holds a detail of type 7 and val[2]
                // is "7", isExist becomes true and the loop stops early.
                foreach (IApplicationDetail item in oPlanningApp.ApplicationDetails)
                {
                    if (item.ApplicationDetailType.ApplicationDetailTypeKey == itemKey)
                    {
                        isExist = true;
                        break;
                    }
                }

                if (!isExist)
                {
                    IApplicationDetail oAppDetl = (IApplicationDetail)NewComponent(ApplicationDetailMoniker);
                    oAppDetl.ApplicationDetailType.ApplicationDetailTypeKey = itemKey;
                    oAppDetl.PlanningApplication.PlanningApplicationKey = oPlanningApp.PlanningApplicationKey;
                    result = oAppDetl.AddApplicationDetail();
                    if (result.IsSuccess)
                    {
                        // The detail is appended to the in-memory list only after
                        // AddApplicationDetail succeeds, so the next duplicate check sees it.
                        oPlanningApp.ApplicationDetails.Add(oAppDetl);
                        // refresh the original grid state using the source ID stored
                        gs.Refresh(true);
                    }
                }
            }
            return result;
        }

        #endregion

        #region On Hearing Popup Closed
        /// <summary>
        /// Called when the Favourites applet passes back the set of records selected
        /// </summary>
        /// <param name="val">Array of objects, where each entry is a string with the primary key of the Hearing Detail type</param>
        /// <returns></returns>
        public Result OnHearingDetailPopupClosed(params object[] val)
        {
            Result result = Result.Success;

            GridState gs = FindGridState("gridHearingDetails");

            // The same shape as the application detail handler: val[2] carries the detail type
            // key, and short or empty replies add nothing.
            if (gs != null && val.Length > 2 && val[2].ToString().Length > 0)
            {

                bool isExist = false;

                // Has selection been made/cancelled
                // Check if the HearingDetailType already exist in hearing details.
                int itemKey = Int32.Parse(val[2].ToString());

                IPlanHearing component = (IPlanHearing)CompList.GetByID(m_HEARING);
                // Duplicate check against the hearing's own details by HearingDetailTypeKey.
                foreach (IHearingDetail item in component.Details)
                {
                    if (item.HearingDetailType.HearingDetailTypeKey == itemKey)
                    {
                        isExist = true;
                        break;
                    }
                }

                if (!isExist)
                {
                    IHearingDetail oHearingDetail = (IHearingDetail)NewComponent(HearingDetailMoniker);
                    oHearingDetail.HearingDetailType.HearingDetailTypeKey = itemKey;
                    oHearingDetail.PlanHearing.PlanHearingKey = component.PlanHearingKey;
                    result = oHearingDetail.AddHearingDetail();
                    if (result.IsSuccess)
                    {
                        // The detail is appended only after AddHearingDetail succeeds, keeping the
                        // in-memory list in line with what was saved.
                        component.Details.Add(oHearingDetail);
                        // refresh the original grid state using the source ID stored
                        gs.Refresh(true);
                    }
                }
            }
            return result;
        }
        #endregion


        public Result OnApplicationViewer()
        {
            Result result = Result.Success;
            IPlanHearing oHearing = (IPlanHearing)CompList.GetByID(m_HEARING);
            // The application viewer opens only for an application key above 1, the same cutoff
            // ProcessHearing uses for hearing keys; no close callback is passed.
            if (oHearing != null && oHearing.Application.PlanningApplicationKey > 1)
            {
                result = CallChildApplet("Welririx.CDR.Planning.PlanApplicationViewerApplet", null, new object[] { oHearing.Application.PlanningApplicationKey });
            }
            return result;
        }

        /// <summary>
        /// Computes View, Delete and Add rights for attachments, each requiring both the type path
        /// and the status path through HasAccess segment lists. When the attachments control is on
        /// the server page, the rights go into its access ids. Otherwise, commands set
        /// CanView/CanDelete/CanAdd on the client control and then call RefreshButtonAccess.
        /// </summary>
        private Result SetAccessOnAttachmentArea()
        {
            Result result = Result.Success;

            // Set up Permissions as per DPR
            //------------------------------
            // get current planning application
            String strApplicationType = "";
            String strHearingType = "";
            String strStatusCode = "";

            IPlanHearing oHearing = (IPlanHearing)CompList.GetByID(m_HEARING);

            if (oHearing != null)
            {
                strApplicationType = oHearing.Application.ApplicationType.ApplicationType;
                strHearingType = oHearing.HearingType.HearingType;
                strStatusCode = oHearing.Application.PlanApplicationStatus.Code;
            }

            // With no hearing, all three strings stay empty and no access is changed.
            if (!(String.IsNullOrEmpty(strApplicationType.Trim())) &&
                !(String.IsNullOrEmpty(strHearingType.Trim())) &&
                !(String.IsNullOrEmpty(strStatusCode.Trim())))
            {
                // On the type path, View ends with the segment "View Attachments", while the
                // status path uses "View".
                bool bUsrCanView = CurrentUser.HasAccess("CDR", "Planning", "Application Types", strApplicationType, "Hearing", strHearingType, "View Hearing", "View Attachments", "View Attachments") &&
                                 CurrentUser.HasAccess("CDR", "Planning", "Status Codes", "Hearing", "View Hearing", "View Attachments", "View", "Status", strStatusCode);

                bool bUsrCanDelete = CurrentUser.HasAccess("CDR", "Planning", "Application Types", strApplicationType, "Hearing", strHearingType, "View Hearing", "View Attachments", "Delete") &&
                                   CurrentUser.HasAccess("CDR", "Planning", "Status Codes", "Hearing", "View Hearing", "View Attachments", "Delete", "Status", strStatusCode);

                bool bUsrCanAdd = CurrentUser.HasAccess("CDR", "Planning", "Application Types", strApplicationType, "Hearing", strHearingType, "View Hearing", "View Attachments", "Add") &&
                                CurrentUser.HasAccess("CDR", "Planning", "Status Codes", "Hearing", "View Hearing", "View Attachments", "Add", "Status", strStatusCode);

                AttachmentsCtl oAttachmentsCtl1Control = (AttachmentsCtl)FindControl(GetDecoratedName("AttachmentsCtl1"));
                if (oAttachmentsCtl1Control != null)
                {
                    // 0 grants and -1 withholds. For example, a user with Add but not Delete gets
                    // AddAccessId 0 and DeleteAccessId -1.
                    oAttachmentsCtl1Control.ViewAccessId = (bUsrCanView ? 0 : -1);
                    oAttachmentsCtl1Control.DeleteAccessId = (bUsrCanDelete ? 0 : -1);
                    oAttachmentsCtl1Control.AddAccessId = (bUsrCanAdd ? 0 : -1);

                }
                else
                {
                    result += Page.AddCommand(new CmdSetControlAttribute(GetDecoratedName("AttachmentsCtl1"), "CanView", bUsrCanView));
                    result += Page.AddCommand(new CmdSetControlAttribute(GetDecoratedName("AttachmentsCtl1"), "CanDelete", bUsrCanDelete));
                    result += Page.AddCommand(new CmdSetControlAttribute(GetDecoratedName("AttachmentsCtl1"), "CanAdd", bUsrCanAdd));
                    // RefreshButtonAccess is invoked after the three attributes, so the client
                    // control redraws its buttons with the new values.
                    result += Page.AddCommand(new CmdInvokeMethod(GetDecoratedName("AttachmentsCtl1"), "RefreshButtonAccess"));
                }
            }
            return result;
        }

        /// <summary>
        /// Set the control access and visibility in the grdAllApplicationDetails applet /
        /// ApplicationDetails subform. 
        /// 
        /// Because we are dealing with InfoViewerApplet
        /// we need to write to the ControlValues of the applet directly
        /// </summary>
        private Result SetAccessOnApplicationDetailArea()
        {
            Result result = Result.Success;

            String strApplicationType = "";
            String strHearingType = "";
            String strStatusCode = "";

            IPlanHearing oHearing = (IPlanHearing)CompList.GetByID(m_HEARING);

            if (oHearing != null)
            {
                strApplicationType = oHearing.Application.ApplicationType.ApplicationType;
                strHearingType = oHearing.HearingType.HearingType;
                strStatusCode = oHearing.Application.PlanApplicationStatus.Code;
            }

            // Any blank type or status string skips all access changes for the application detail
            // grid.
            if (!(String.IsNullOrEmpty(strApplicationType.Trim())) &&
                !(String.IsNullOrEmpty(strHearingType.Trim())) &&
                !(String.IsNullOrEmpty(strStatusCode.Trim())))
            {
                bool bUsrCanView = CurrentUser.HasAccess("CDR", "Planning", "Application Types", strApplicationType, "Hearing", strHearingType, "View Hearing", "View Application Details", "View Application Details") &&
                                 CurrentUser.HasAccess("CDR", "Planning", "Status Codes", "Hearing", "View Hearing", "View Application Details", "View", "Status", strStatusCode);

                bool bUsrCanDelete = CurrentUser.HasAccess("CDR", "Planning", "Application Types", strApplicationType, "Hearing", strHearingType, "View Hearing", "View Application Details", "Delete") &&
                                   CurrentUser.HasAccess("CDR", "Planning", "Status Codes", "Hearing", "View Hearing", "View Application Details", "Delete", "Status", strStatusCode);

                bool bUsrCanAdd = CurrentUser.HasAccess("CDR", "Planning", "Application Types", strApplicationType, "Hearing", strHearingType, "View Hearing", "View Application Details", "Add") &&
                                CurrentUser.HasAccess("CDR", "Planning", "Status Codes", "Hearing", "View Hearing", "View Application Details", "Add", "Status", strStatusCode);

                string gridID = "gridApplicationDetails";
                Grid oGrid = (Grid)FindControl(GetDecoratedName(gridID));
                if (oGrid != null)
                {
                    // Use this if the grid is not hidden when we call to open the applet
                    oGrid.ViewAccessID = (bUsrCanView ? 0 : -1);
                    oGrid.DeleteAccessID = (bUsrCanDelete ? 0 : -1);
                    oGrid.AddAccessID = (bUsrCanAdd ? 0 : -1);
                }
                else
                {
                    // When the grid is not a server control, its GridState in ControlValues
                    // receives Delete and Add, and View decides whether the "_Outer" wrapper is
                    // shown. CanEdit is not changed on this path.
                    GridState gs = GetControlValueContaining<GridState>(GetDecoratedName(gridID));
                    if (gs != null)
                    {
                        gs.CanDelete = bUsrCanDelete;
                        gs.CanAdd = bUsrCanAdd;

                        result += ShowControl(GetDecoratedName(gridID) + "_Outer", bUsrCanView);
                    }
                }
            }
            return result;
        }

        /// <summary>
        /// Same scheme as the application detail area, but using the View Hearing Details paths and
        /// gridHearingDetails.
        /// </summary>
        private Result SetAccessOnHearingDetailArea()
        {
            Result result = Result.Success;

            String appltype = "";
            String hearingType = "";
            String strApplStatusCode = "";

            IPlanHearing oHear = (IPlanHearing)CompList.GetByID(m_HEARING);

            if (oHear != null)
            {
                appltype = oHear.Application.ApplicationType.ApplicationType;
                hearingType = oHear.HearingType.HearingType;
                strApplStatusCode = oHear.Application.PlanApplicationStatus.Code;
            }

            if (!(String.IsNullOrEmpty(appltype.Trim())) &&
                !(String.IsNullOrEmpty(hearingType.Trim())) &&
                !(String.IsNullOrEmpty(strApplStatusCode.Trim())))
            {
                bool bUsrCanView = CurrentUser.HasAccess("CDR", "Planning", "Application Types", appltype, "Hearing", hearingType, "View Hearing", "View Hearing Details", "View Hearing Details") &&
                                 CurrentUser.HasAccess("CDR", "Planning", "Status Codes", "Hearing", "View Hearing", "View Hearing Details", "View", "Status", strApplStatusCode);

                bool bUsrCanDelete = CurrentUser.HasAccess("CDR", "Planning", "Application Types", appltype, "Hearing", hearingType, "View Hearing", "View Hearing Details", "Delete") &&
                                   CurrentUser.HasAccess("CDR", "Planning", "Status Codes", "Hearing", "View Hearing", "View Hearing Details", "Delete", "Status", strApplStatusCode);

                bool bUsrCanAdd = CurrentUser.HasAccess("CDR", "Planning", "Application Types", appltype, "Hearing", hearingType, "View Hearing", "View Hearing Details", "Add") &&
                                CurrentUser.HasAccess("CDR", "Planning", "Status Codes", "Hearing", "View Hearing", "View Hearing Details", "Add", "Status", strApplStatusCode);


                string gridID = "gridHearingDetails";
                Grid oGrid = (Grid)FindControl(GetDecoratedName(gridID));
                if (oGrid != null)
                {
                    // Use this if the grid is not hidden when we call to open the applet
                    oGrid.ViewAccessID = (bUsrCanView ? 0 : -1);
                    oGrid.DeleteAccessID = (bUsrCanDelete ? 0 : -1);
                    oGrid.AddAccessID = (bUsrCanAdd ? 0 : -1);
                }
                else
                {
                    // The GridState fallback covers the case where the server grid control is not
                    // found. View then controls the outer wrapper.
                    GridState gs = GetControlValueContaining<GridState>(GetDecoratedName(gridID));
                    if (gs != null)
                    {
                        gs.CanDelete = bUsrCanDelete;
                        gs.CanAdd = bUsrCanAdd;

                        result += ShowControl(GetDecoratedName(gridID) + "_Outer", bUsrCanView);
                    }
                }
            }
            return result;
        }

        /// <summary>
        /// Set the control access and visibility of the tabs based on application type
        /// </summary>
        private Result SetAccessFromHearingType()
        {
            // Records the application and hearing type pair in CurrentHearingType, then sets tab
            // visibility. With no hearing, neither happens.
            Result result = Result.Success;

            IPlanHearing plHearing = (IPlanHearing)CompList.GetByID(m_HEARING);
            if (plHearing != null)
            {
                String strApplicationType = plHearing.Application.ApplicationType.ApplicationType;
                String strHearingType = plHearing.HearingType.HearingType;

                this.CurrentHearingType = strApplicationType + "/" + strHearingType;

                result += SetAccessOnTabPanes(plHearing.Application, strHearingType);
            }

            return result;
        }

        /// <summary>
        /// Sends one CmdShowTab for each of seven tabs, showing or hiding each from its View right
        /// on both paths, and tracks whether any tab stays visible. If none does, the tabPageHidden
        /// placeholder is shown and made current and the Reports button is disabled; otherwise the
        /// placeholder is hidden.
        /// </summary>
        private Result SetAccessOnTabPanes(IPlanningApplication oAppl, string strHearingType)
        {
            Result result = Result.Success;

            String strApplicationType = oAppl.ApplicationType.ApplicationType;
            String strPermission = "CDR/Planning/Application Types/" + strApplicationType + "/Hearing/" + strHearingType + "/View Hearing/";
            bool bUsrHasAccess;
            bool bAtLeastOneTabAccessable = false;

            // -----------------
            // View Log
            // -----------------
            bUsrHasAccess = CurrentUser.HaveAccRight(strPermission + "View Log/View Log/View Log",
                                                     "CDR/Planning/Status Codes/Hearing/View Hearing/View Log/View Log/View/Status/" + oAppl.PlanApplicationStatus.Code);

            // The View Log right controls tabPage4. Its type path repeats the segment three times,
            // as in ".../View Hearing/View Log/View Log/View Log".
            result += Page.AddCommand(new CmdShowTab("tpHearingInfo", "tabPage4", bUsrHasAccess));
            if (bUsrHasAccess) { bAtLeastOneTabAccessable = true; }

            // -----------------
            // View Hearing Details
            // -----------------
            bUsrHasAccess = CurrentUser.HaveAccRight(strPermission + "View Hearing Details/View Hearing Details",
                                                     "CDR/Planning/Status Codes/Hearing/View Hearing/View Hearing Details/View/Status/" + oAppl.PlanApplicationStatus.Code);

            result += Page.AddCommand(new CmdShowTab("tpHearingInfo", "tpgHearingDetailsPage", bUsrHasAccess));
            if (bUsrHasAccess) { bAtLeastOneTabAccessable = true; }

            // -----------------
            // View Application Details
            // -----------------			
            bUsrHasAccess = CurrentUser.HaveAccRight(strPermission + "View Application Details/View Application Details",
                                                     "CDR/Planning/Status Codes/Hearing/View Hearing/View Application Details/View/Status/" + oAppl.PlanApplicationStatus.Code);


            result += Page.AddCommand(new CmdShowTab("tpHearingInfo", "tpgApplDetailsPage", bUsrHasAccess));
            if (bUsrHasAccess) { bAtLeastOneTabAccessable = true; }


            // -----------------
            // View Attachments
            // -----------------			
            bUsrHasAccess = CurrentUser.HaveAccRight(strPermission + "View Attachments/View Attachments",
                                                     "CDR/Planning/Status Codes/Hearing/View Hearing/View Attachments/View/Status/" + oAppl.PlanApplicationStatus.Code);

            result += Page.AddCommand(new CmdShowTab("tpHearingInfo", "tabPage5", bUsrHasAccess));
            if (bUsrHasAccess) { bAtLeastOneTabAccessable = true; }

            // -----------------
            // View Hearing Results
            // -----------------			
            bUsrHasAccess = CurrentUser.HaveAccRight(strPermission + "View Record Results/View Record Results",
                                                     "CDR/Planning/Status Codes/Hearing/View Hearing/View Record Results/View/Status/" + oAppl.PlanApplicationStatus.Code);

            result += Page.AddCommand(new CmdShowTab("tpHearingInfo", "tabPage2", bUsrHasAccess));
            if (bUsrHasAccess) { bAtLeastOneTabAccessable = true; }

            // -----------------
            // View Attendees
            // -----------------			
            bUsrHasAccess = CurrentUser.HaveAccRight(strPermission + "View Attendees/View Attendees",
                                                     "CDR/Planning/Status Codes/Hearing/View Hearing/View Attendees/View/Status/" + oAppl.PlanApplicationStatus.Code);

            result += Page.AddCommand(new CmdShowTab("tpHearingInfo", "tabPage3", bUsrHasAccess));
            if (bUsrHasAccess) { bAtLeastOneTabAccessable = true; }

            // -----------------
            // View Hearing
            // -----------------	
            //  The 'ashx' page is responsible for rendering the default tab.  If Hearing
            //  isn't available then Information tab is used.
            //  If it is available, then we need to override, in case the tab has been visited.
            //  If it isn't available we need to set it back to Information if previously visited.
            bUsrHasAccess = CurrentUser.HaveAccRight(strPermission + "View Hearing",
                                                     "CDR/Planning/Status Codes/Hearing/View Hearing/View/Status/" + oAppl.PlanApplicationStatus.Code);

            // The Hearing tab right uses the bare "View Hearing" path with no sub-area, on both
            // the type path and the status path.
            result += Page.AddCommand(new CmdShowTab("tpHearingInfo", "tabPage1", bUsrHasAccess));
            if (bUsrHasAccess) { bAtLeastOneTabAccessable = true; }

            // If at least one tab is accessable
            if (bAtLeastOneTabAccessable)
            {
                result += Page.AddCommand(new CmdShowTab("tpHearingInfo", "tabPageHidden", false));
            }
            else
            {
                result += Page.AddCommand(new CmdShowTab("tpHearingInfo", "tabPageHidden", true));
                // SetCurrentTab makes the placeholder the active tab, so the user does not land on
                // a tab that was just hidden.
                SetCurrentTab(GetDecoratedName("tpHearingInfo"), "tabPageHidden");
                result += Page.AddCommand(new CmdSetInternalButtonDisabled("btReports", true));
            }

            return result;
        }

        /// <summary>
        /// Sets DisabledCanEdit on the location, schedule date, comments and docket number boxes to
        /// the user's View Hearing Update right, skipping any control not found. Unlike the results
        /// tab, a true right here actively enables editing.
        /// </summary>
        private Result SetAccessOnTabInfo()
        {
            Result result = Result.Success;

            IPlanHearing oHear = (IPlanHearing)CompList.GetByID(m_HEARING);

            if (oHear != null)
            {
                // -----------------
                // Location, ScheduleOn, Comments, Docket number name 
                // -----------------			
                String appltype = oHear.Application.ApplicationType.ApplicationType;
                String hearingType = oHear.HearingType.HearingType;
                String strPermission = "CDR/Planning/Application Types/" + appltype + "/Hearing/" + hearingType + "/View Hearing/";

                bool bCanUpdate = CurrentUser.HaveAccRight(strPermission + "Update",
                                                         "CDR/Planning/Status Codes/Hearing/View Hearing/Update/Status/" + oHear.Application.PlanApplicationStatus.Code);

                ///Location
                Welririx.UI.Web.Controls.EditBox controlLocation = (Welririx.UI.Web.Controls.EditBox)FindControl(this.GetDecoratedName("ebLocation"));
                if (controlLocation != null)
                {
                    controlLocation.DisabledCanEdit = bCanUpdate;
                }
                // Schedule On
                Welririx.UI.Web.Controls.EditBox controlScheduleOn = (Welririx.UI.Web.Controls.EditBox)FindControl(this.GetDecoratedName("ebScheduleOn"));
                if (controlScheduleOn != null)
                {
                    controlScheduleOn.DisabledCanEdit = bCanUpdate;
                }
                ///Comments
                Welririx.UI.Web.Controls.EditBox controlComments = (Welririx.UI.Web.Controls.EditBox)FindControl(this.GetDecoratedName("ebComments"));
                if (controlComments != null)
                {
                    controlComments.DisabledCanEdit = bCanUpdate;
                }
                ///Docket Number
                Welririx.UI.Web.Controls.EditBox controlDocketNumber = (Welririx.UI.Web.Controls.EditBox)FindControl(this.GetDecoratedName("ebDocketNumber"));
                if (controlDocketNumber != null)
                {
                    controlDocketNumber.DisabledCanEdit = bCanUpdate;
                }
            }

            return result;
        }

        /// <summary>
        /// Sets the security on the custom Log grid in the logP tab
        /// 
        /// Because we are dealing with InfoViewrApplet
        /// we need to write to the ControlValues of the applet directly
        /// </summary>
        private Result SetAccessOnLog()
        {
            // Computes the log rights Add, Delete, Update and View from paths ending in "View
            // Log/View Log/" plus the action. For View, the type path appends "View Log" while the
            // status path appends "View".
            Result result = Result.Success;
            IPlanHearing oHear = (IPlanHearing)CompList.GetByID(m_HEARING);

            if (oHear != null)
            {
                String appltype = oHear.Application.ApplicationType.ApplicationType;
                String hearingType = oHear.HearingType.HearingType;
                String strPermission = "CDR/Planning/Application Types/" + appltype + "/Hearing/" + hearingType + "/View Hearing/View Log/View Log/";
                String strPermissionCode = "CDR/Planning/Status Codes/Hearing/View Hearing/View Log/View Log/";
                String strApplStatusCode = oHear.Application.PlanApplicationStatus.Code;

                bool bAdd = false;
                bool bUpdate = false;
                bool bDelete = false;
                bool bView = false;

                bAdd = CurrentUser.HaveAccRight(strPermission + "Add", strPermissionCode + "Add/Status/" + strApplStatusCode);
                bDelete = CurrentUser.HaveAccRight(strPermission + "Delete", strPermissionCode + "Delete/Status/" + strApplStatusCode);
                bUpdate = CurrentUser.HaveAccRight(strPermission + "Update", strPermissionCode + "Update/Status/" + strApplStatusCode);
                bView = CurrentUser.HaveAccRight(strPermission + "View Log", strPermissionCode + "View/Status/" + strApplStatusCode);
                // The decorated grid id is looked up as a server control first. The GridState
                // branch below handles the case where it is absent.
                Grid oLogGrid = (Grid)FindControl(GetDecoratedName(m_LOG_GRID_ID));

                if (oLogGrid != null)
                {
                    // Use this if the grid is not hidden when we call to open the applet
                    oLogGrid.CanAdd = bAdd;
                    oLogGrid.CanEdit = bUpdate;
                    oLogGrid.CanDelete = bDelete;
                    // On the server-control path, visibility applies to the grid itself rather
                    // than to an "_Outer" wrapper.
                    result += ShowControl(GetDecoratedName(m_LOG_GRID_ID), bView);
                }
                else
                {
                    // Use this if the grid is hidden when we call to open the applet
                    GridState gs = GetControlValContaining<GridState>(GetDecoratedName(m_LOG_GRID_ID));
                    if (gs != null)
                    {
                        gs.CanAdd = bAdd;
                        gs.CanEdit = bUpdate;
                        gs.CanDelete = bDelete;
                        // On the state path, the "_Outer" wrapper is shown or hidden by the View
                        // right, matching the detail-area helpers.
                        result += ShowControl(GetDecoratedName(m_LOG_GRID_ID) + "_Outer", bView);
                    }
                }
            }
            return result;
        }
    }
}
#endregion
