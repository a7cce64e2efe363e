/*
 * Search screen listing planning hearings, loaded with the HearingListforResults.ascx layout.
 * Users delete selected hearings after a confirmation modal, or open HearingRecordingApplet for
 * exactly one row; both routes rerun PerformSearch afterwards. The hearing-type and group popups
 * write their choices back into the controls that raised them, using an instance-scoped session
 * key or the event's SourceID. State keys "ToBeDeletedList" and "ApGroupKey" carry values between
 * handlers and are cleared in CleanUpStateSettings. PerformSearch can narrow the search to
 * hearings without a recorded result.
 */
using System;
using System.Data;
using System.Text;
using System.Collections;
using System.Collections.Generic;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;

using Welririx.Core;
using Welririx.Core.Business;
using Welririx.Core.Data;
using Welririx.UI.Web;
using Welririx.UI.Web.Controls;
using Welririx.UI.Web.Events;
using Welririx.Search;
using Welririx.CDR;

namespace Welririx.CDR.Planning
{
    public class HearingResultApplet : SearchApplet
    {
        #region Type Monikers

        private const string m_Moniker_Hearing = "Welririx.CDR.Planning.PlanHearing";
        private const string m_Moniker_HearingType = "Welririx.CDR.Planning.PlanHearingType";
        
        #endregion

        #region Private Constants

        /// <summary>
        /// Control names in ControlValues are decorated, so GetControlName matches this as a suffix
        /// rather than an exact key.
        /// </summary>
        private const string m_HEARING_GRID_ID = "gdHearingList";

        #endregion

        #region Member variables

        #endregion

        #region Protected Methods

        protected override void CleanUpStateSettings()
        {
            base.CleanUpStateSettings();
            // Clears the group key saved by OnGroupClosePopup and the key list saved by
            // OnDeleteHearings.
            ClearStateValue("ApGroupKey");
            ClearStateValue("ToBeDeletedList");

            // Removes any popup source that OnHearingTypePopup stored and OnHearingTypeChange did
            // not consume, since that handler removes it only for a GridState reply.
            if (this.VContext.Session[SessionPopupSource] != null)
            {
                this.VContext.Session.Remove(SessionPopupSource);
            }
        }

        #endregion

        #region Protected Properties

        protected string SessionPopupSource
        {
            get
            {
                return this.VContext.InstanceId + "_SOURCE";
            }
        }

        #endregion

        #region Public Methods

        public override Result InitView()
        {
            return base.InitView(false, PagePath + "/HearingListforResults.ascx");
        }


        #endregion
                
        #region Protected Virtual Methods

        protected override Welririx.Core.Result  InitialLoad()
        {
            Result result = base.InitialLoad();
            if (result.IsSuccess)
            {
                // The screen is marked clean only after the base load succeeded.
                this.IsClean = true;
            }

            return result;
        }

        #endregion

        #region Event Handlers

        #region Delete

        public Result OnDeleteHearings()
        {
            Result result = Result.Success;
            //Check whether atleast one row is selected
            String sGridID = GetControlName(m_HEARING_GRID_ID);
            GridState grid = this.GetControlValue(sGridID) as GridState;
            // A missing grid value, a null selection or an empty selection all lead to the same
            // prompt, and nothing is saved.
            if (grid == null || grid.SelectedRows == null || grid.SelectedRows.Count == 0)
            {
                result += this.OpenMessageBox("Select a row from the grid.");
            }
            else
            {
                ArrayList key = new ArrayList();
                for (int i = 0; i < grid.SelectedRows.Count; i++)
                {
                    // The first cell of each selected row is taken as the hearing key. For
                    // example, rows with keys 12 and 15 give the list "12", "15".
                    key.Add(grid.SelectedRows[i].Cells[0].Value.ToString());
                }

                // The keys are kept in state so they survive until DeleteHearings runs after the
                // confirmation page.
                this.SaveStateValue("ToBeDeletedList", key);

                result += this.OpenModalWindow(PagePath + "/HearingDeleteConfirm.aspx", 400, 236, "Hearing Delete Confirm");
            }

            return result;
        }

        public Result OnDeleteConfirmCancel()
        {
            return CloseView(false);
        }

        public Result OnDeleteConfirmOK()
        {
            // The string passed on close matches the name of the DeleteHearings method below.
            return this.CloseModalView("DeleteHearings");
        }

        public Result DeleteHearings()
        {
            Result result = Result.Success;
            try
            {
                // Reads the key list saved by OnDeleteHearings.
                ArrayList deletedList = (ArrayList)this.GetStateValue("ToBeDeletedList");

                //Planning Hearing Component
                IPlanHearing hearing = NewComponent(m_Moniker_Hearing, CurrentUser) as IPlanHearing;
                if (hearing != null)
                {
                    // A fresh hearing component performs the bulk delete. The grid is requeried
                    // only when the delete succeeded.
                    result += hearing.DeleteMultipleHearings(deletedList);
                }

                //Requery
                if (result.IsSuccess)
                {
                    result += PerformSearch();
                }
            }
            catch (Exception ex)
            {
                OpenErrorBox(ex);
            }

            return result;
        }

        #endregion

        #region Record Results 

        public Result OnRecordResult()
        {

            //Check whether atleast one row is selected
            String sGridID = GetControlName(m_HEARING_GRID_ID);
            GridState grid = this.GetControlValue(sGridID) as GridState;
            // Recording needs exactly one selected row. Zero rows and several rows each show a
            // message and return Success, so the message is the only feedback.
            if (grid == null || grid.SelectedRows == null || grid.SelectedRows.Count == 0)
            {
                //Prompt for Atleast one row selection
                OpenMessageBox(Welririx.ApplicationResources.GetString("GRID_SELECT_ALERT"));
                return Result.Success;
            }
            else if (grid.SelectedRows.Count > 1)
            {
                OpenMessageBox(Welririx.ApplicationResources.GetString("CDR_GRID_EXCEPTION"));
                return Result.Success;
            }
            else
            {
                string componentName = "Welririx.CDR.Planning.HearingRecordingApplet";
                EventDelegate eventDelegate = new EventDelegate(RefreshGrid);
                // The child applet gets the selected row's key. RefreshGrid runs when it returns.
                return CallChildApplet(componentName, eventDelegate, grid.SelectedKey);
            }
        }

        public Result RefreshGrid(params object[] oParams)
        {
            // The parameters are ignored. The search is simply rerun so newly recorded results
            // appear in the grid.
            return this.PerformSearch();
        }

        #endregion

        #region Hearing Type Selction Popup

        public Result OnHearingTypePopup()
        {
            Result result = Result.Success;
            try
            {
                //Pass the application Type
                string sHearingType = "";
                string sAppType = "";
                // The current hearing type and application type texts are passed to the popup as
                // its starting filter.
                sHearingType = (string)GetControlValueContaining("ebHearingType");
                sAppType = (string)GetControlValueContaining("ebApplicationType");

                //Save the source (Hearing Type) to the session so we can remember it on the other side.
                this.VContext.Session[SessionPopupSource] = this.VContext.SourceID;

                string componentName = "Welririx.CDR.Planning.PlanningHearingTypePopupApplet";
                EventDelegate eventDelegate = new EventDelegate(OnHearingTypeChange);
                result = CallChildApplet(componentName, eventDelegate, sHearingType, sAppType);
            }
            catch (Exception ex)
            {
                OpenErrorBox(ex);
            }
            return result;
        }

        /// <summary>
        /// Place the selection from PlanningHearingTypePopupApplet 
        /// </summary>
        public Result OnHearingTypeChange(params object[] keys)
        {
            Result result = Result.Success;
            try
            {
                if ((keys != null) && (keys.Length > 0) && (keys[0] is GridState))
                {
                    string source = (string)this.VContext.Session[SessionPopupSource];
                    this.VContext.Session.Remove(SessionPopupSource);

                    GridState grid = keys[0] as GridState;
                    if (grid != null)
                    {
                        // The popup's selected key replaces the text of the control that opened
                        // it.
                        result = this.SetControlValue(source, grid.SelectedKey.ToString());                        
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

        #region Group Name Selction Popup
        public Result OnGroupNamePopup()
        {
            Result result = Result.Success;
            string componentName = "Welririx.CDR.ApplicationGroupPopupApplet";
            EventDelegate eventDelegate = new EventDelegate(OnGroupClosePopup);
            // The group popup is opened for the Planning product family.
            result = CallChildApplet(componentName, eventDelegate, true, CDRProductFamily.Planning);
            return result;
        }

        public Result OnGroupClosePopup(params object[] val)
        {
            Result result = Result.Success;
            if ((val != null) && (val.Length > 0) && (val[0] is GridState))
            {
                GridState grid = val[0] as GridState;

                // Every cell of every selected row is examined and matched by its bound path. With
                // several rows selected, the last row's values win.
                if ((grid != null) && (grid.SelectedRows.Count > 0))
                {
                    foreach (GridState.GridRow selectedRow in grid.SelectedRows)
                    {
                        foreach (GridState.GridCell selectedCell in selectedRow.Cells)
                        {
                            if (selectedCell.Column.ID != null)
                            {
                                if (selectedCell.Column.Bind.CompareTo("ApplicationGroup.ApplicationGroupKey") == 0)
                                {
                                    // int.Parse throws on non-numeric text, and this handler has
                                    // no catch. Only keys above 1 are saved, so a key of 1 or 0
                                    // keeps any earlier ApGroupKey.
                                    int keyVal = int.Parse(selectedCell.Value.ToString());
                                    if (keyVal > 1)
                                    {
                                        SaveStateValue("ApGroupKey", keyVal);
                                    }
                                }
                                else if (selectedCell.Column.Bind.CompareTo("ApplicationGroup.ApplicationGroupName") == 0)
                                {
                                    // The group name goes into the control that raised the event.
                                    this.SetControlValue(this.VContext.SourceID, selectedCell.Value.ToString());
                                }
                            }
                        }
                    }
                }
            }

            return result;
        }

        #endregion
        
        #region Search
        public override Result PerformSearch()
        {
            Result result = Result.Success;
            try
            {
                // The checkbox value is unboxed directly as a Boolean.
                Boolean bNoResult = (Boolean) GetControlValue(GetDecoratedName("cbNoResult"));

                DBOperativeCollection dbOps = new DBOperativeCollection();
                if (bNoResult)
                {
                    // When "no result" is checked, an IsNull condition on the hearing result code
                    // is added, so only hearings without a recorded result are returned. Otherwise
                    // the collection stays empty and the base search runs with no extra condition.
                    dbOps.Add(new IDOperativeByCommonID("CDR.Planning", "PlanHearing.HearingResult.Code", ComparisonOperator.IsNull, " "));
                }
                result = base.PerformSearchAddingWhereOps(dbOps);
            }
            catch (Exception ex)
            {
                OpenErrorBox(ex);
            }

            return result;
        }


        #endregion

        #endregion

        /// <summary>
        /// Scans ControlValues for the first key that ends with sName, for example a key such as
        /// "ctl00_list_gdHearingList" for "gdHearingList". It returns an empty string when no key
        /// matches. If several keys match, the dictionary's enumeration order decides which one is
        /// returned.
        /// </summary>
        private string GetControlName(string sName)
        {
            string sControlName = "";
            IDictionaryEnumerator enu;
            enu = this.VContext.ControlValues.GetEnumerator();
            if (enu != null)
            {
                while (enu.MoveNext())
                {
                    if (enu.Key.ToString().EndsWith(sName) == true)
                    {
                        sControlName = enu.Key.ToString();
                        break;
                    }
                }
            }

            return sControlName;
        }
        
    } //class
} //namespace
