/*
 * Runs the modal "Record Results" window for one planning hearing, opened as a child applet with
 * the hearing key. SetDefaultValues puts a fresh hearing component into CompList under
 * "PlanHearing". InitView loads that component by key, registers its logs under "PlanHearingLog"
 * and opens HearingResults.aspx. Every later handler fetches the same component from CompList. The
 * result-code popup stores the raising control's ID in session under an instance-scoped key, and
 * PopupClosed reads it back to fill that control. OnSaveRecording validates, updates the hearing,
 * advances the application's state and closes the window, in that order.
 */
using System;
using System.Collections.Generic;
using Welririx.Core;
using Welririx.Core.Business;
using Welririx.Core.Data;
using Welririx.UI.Web;
using Welririx.UI.Web.Controls;
using Welririx.UI.Web.Events;
using Welririx.CDR;

namespace Welririx.CDR.Planning
{
    public class HearingRecordingApplet : ChildVisualApplet
    {

        #region Type Monikers

        /// <summary>
        /// Moniker passed to NewComponent to create the IPlanHearing component this applet edits.
        /// </summary>
        private const string m_Moniker_Hearing = "Welririx.CDR.Planning.PlanHearing";

        #endregion

        #region Member variables
        
        /// <summary>
        /// CompList ID of the hearing component. Every handler looks the hearing up by this ID, so
        /// it must match the one used in SetDefaultValues.
        /// </summary>
        private const string m_HEARING = "PlanHearing";
        /// <summary>
        /// CompList ID under which InitView registers the loaded hearing's HearingLogs collection.
        /// </summary>
        private const string m_LOG = "PlanHearingLog";

        /// <summary>
        /// Matches the gdLog grid declared on the HearingResults page.
        /// </summary>
        private const string m_LOG_GRID_ID = "gdLog";
        
        #endregion

        #region Protected Properties

        protected override string PageUrl
        {
            get
            {
                // Modal page that InitView opens at 800 by 636.
                return PagePath + "/HearingResults.aspx";
            }
        }

        protected string SessionPopupSource
        {
            get
            {
                // The key includes the applet's InstanceId, so each applet instance keeps its own
                // popup-source entry in session, for example "abc" gives "abc_SOURCE".
                return this.VContext.InstanceId + "_SOURCE";
            }
        }

        #endregion

        #region Protected Methods

        protected override Result SetDefaultValues()
        {
            Result result = Result.Success;
            try
            {
                result = base.SetDefaultValues();

                if (result.IsSuccess)
                {
                    // The list is cleared before the new hearing is added, so at most one
                    // component sits under "PlanHearing" after defaults are set.
                    result = this.CompList.Clear();

                    if (result.IsSuccess)
                    {
                        //Planning Hearing Component
                        IPlanHearing comp = this.NewComponent(m_Moniker_Hearing, this.CurrentUser) as IPlanHearing;
                        // If NewComponent yields null or a non-IPlanHearing object, nothing is
                        // added. The later handlers then find no hearing and skip their work.
                        if (comp != null)
                        {
                            this.CompList.Add(comp, m_HEARING);
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                // An exception shows an error box, and the method returns whatever result was last
                // assigned.
                OpenErrorBox(ex);
            }

            return result;
        }

        protected override void CleanUpStateSettings()
        {
            base.CleanUpStateSettings();

            // Clears the popup-source entry under the same instance-scoped key that
            // OnResultCodePopup and PopupClosed use.
            ClearStateValue(SessionPopupSource);
        }

        #endregion

        #region Public Methods

        public override Result  InitView(object oHearingKey)
        {
 	        Result result = Result.Success;

            try
            {
                IPlanHearing hearing = ((IPlanHearing)this.CompList.GetByID(m_HEARING));
                //Set the hearing key with the selected key
                if (oHearingKey != null && hearing != null)
                {
                    // The key must arrive as a boxed int; any other type throws here and is
                    // reported through the catch block.
                    hearing.PlanHearingKey = (int)oHearingKey;
                    result = hearing.LoadByKey();
                    // The window opens only when the load succeeded and found a row. A null key, a
                    // missing component or an empty load returns without opening anything.
                    if (result.IsSuccess && !result.IsNoDataFound)
                    {
                        this.CompList.Add(hearing.HearingLogs, m_LOG);
                        // The current user's employee is pre-set as the recorder before the page
                        // is shown.
                        hearing.RecordedBy  = this.CurrentUser.Employee;

                        result = OpenModalWindow(PageUrl, 800, 636, "Record Results");
                    }
                }
            }
            catch (Exception ex)
            {
                OpenErrorBox(ex);
            }

            return result;
        }

        #endregion

        #region Protected Virtual Methods

        protected override Welririx.Core.Result InitialLoad()
        {
            Result result = base.InitialLoad();

            return result;
        }


        #endregion

        #region Event Handlers

        #region ResultCodePopup

        public Result OnResultCodePopup()
        {
            Result result = Result.Success;

            // A separate result-code component is created only to carry the text currently typed
            // in ebResult. If creation fails, null is passed as the code instead.
            IPlanHearingResult resultCode = ServerApplication.NewComponent("Welririx.CDR.Planning.PlanHearingResult", null, this.CurrentUser) as IPlanHearingResult;
            if (resultCode != null)
            {
                resultCode.Code = this.GetControlValueContaining("ebResult") as string;
            }

            IPlanHearing hearing = this.CompList.GetByID(m_HEARING) as IPlanHearing;
            if (hearing != null)
            {
                // Remembers which control raised the popup, so PopupClosed can write the chosen
                // code back into it.
                this.VContext.Session[SessionPopupSource] = this.VContext.SourceID;
                string componentName = "Welririx.CDR.Planning.PlanFilterCodePopupApplet";
                EventDelegate eventDelegate = new EventDelegate(PopupClosed);
                // The filter-code popup is scoped to the hearing-result group and to this
                // hearing's type key. PopupClosed is called when it closes.
                result = CallChildApplet(componentName, eventDelegate, CDRFilterCodeGroupType.PlanHearingResult, hearing.HearingType.HearingTypeKey, resultCode != null ? resultCode.Code : null);
            }

            return result;
        }

        /// <summary>
        /// Handles two reply shapes from the popup. A GridState reply writes its SelectedKey into
        /// the remembered control. Any other first element is written as its ToString text. Both
        /// branches remove the session entry, so a stale source is not reused by a later popup.
        /// </summary>
        public Result PopupClosed(params object[] info)
        {
            if ((info != null) && (info.Length > 0) && (info[0] is GridState))
            {
                if (this.VContext.Session[SessionPopupSource] != null)
                {
                    this.PerformToWindow = false;
                    string source = (string)this.VContext.Session[SessionPopupSource];

                    this.VContext.Session.Remove(SessionPopupSource);

                    GridState state = info[0] as GridState;
                    // With a GridState but no selected key, the session entry is still removed and
                    // the control is left unchanged.
                    if (state.SelectedKey != null)
                    {
                        return this.SetControlValue(source, Converter.CastToString(state.SelectedKey));
                    }
                }
            }
            else if ((info != null) && (info.Length > 0) && (this.VContext.Session[SessionPopupSource] != null))
            {
                string source = (string)this.VContext.Session[SessionPopupSource];

                this.VContext.Session.Remove(SessionPopupSource);

                this.SetControlValue(source, info[0].ToString());
            }

            // Success is also returned when there is no reply or no remembered source; nothing is
            // changed in that case.
            return Result.Success;
        }

        #endregion

        #region ButtonClicks

        public Result OnSaveRecording()
        {
            Result result = Result.Success;
            try
            {                
                IPlanHearing hearing= ((IPlanHearing)this.CompList.GetByID(m_HEARING));
                if (hearing != null)
                {
                    bool validationCheck = true;
                    //Validate hearing result
                    if (hearing.HearingResult.Code.Trim() != "" && !CDRUtils.ValidateFilterCode(CDRProductFamily.Planning, CDRFilterCodeGroupType.PlanHearingResult, hearing.HearingType.HearingTypeKey, hearing.HearingResult.Code, CurrentUser))
                    {
                        string validationMsg = "Invalid Hearing Result"; 
                        result += this.SetValidationMessage(GetDecoratedName("ebResult"), validationMsg);

                        validationCheck = false;                        
                    }

                    //Validate Control Values
                    if (this.ValidatePageControls())
                    {
                       
                        if (validationCheck)
                        {
                            // Update, state advance and close run strictly in sequence. The first
                            // failure stops the chain and leaves the modal open, with the failing
                            // result returned.
                            result = hearing.UpdateHearing();
                            if (result.IsSuccess)
                            {
                                result = hearing.Application.ProcessNextState();
                                if (result.IsSuccess)
                                {
                                    result = this.CloseModalView();
                                }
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

        public Result OnCloseRecording()
        {
            // Closes the modal without calling UpdateHearing, so unsaved edits are dropped.
            return this.CloseModalView();
        }
        #endregion

        #endregion

    }
}
