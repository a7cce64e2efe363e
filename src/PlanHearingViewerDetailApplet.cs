using System;
using System.Collections;
using System.Collections.Generic;
using Welririx.Core;
using Welririx.Core.Business;
using Welririx.Core.Data;
using Welririx.UI.Web;
using Welririx.UI.Web.Controls;
using Welririx.UI.Web.Events;
using System.Web.UI;
using Welririx.CDR;
using Welririx.UI.Web.Utility;

namespace Welririx.CDR.Planning
{

	/// <summary>
	/// Shows one hearing detail, lets the user page to the previous or next one, and saves it. The
	/// save buttons and the comments follow the user's access for the detail type and the
	/// application status.
	/// </summary>
	public class PlanHearingViewerDetailApplet : Welririx.UI.Web.InfoViewerApplet
	{
		private const string m_HEARINGDETAIL_ID = "HearingDetail";

		#region Constants for NavBar Buttons

		private const string NavBarSaveButton = "btnSave";
		private const string NavigationBarID = "nbDetail";
		private const string NavBarSaveNCloseButton = "btnSaveClose";
		
		#endregion

		private const string HearingViewerDetailAppletMoniker =
			"Welririx.CDR.Planning.PlanHearingViewerDetailApplet";

		private const string HearingDetailMoniker = "Welririx.CDR.Planning.HearingDetail";

		public PlanHearingViewerDetailApplet() : base()
		{}
		protected string SessionPopupSource
		{
			get
			{
				// The session key is unique to each applet instance, so several open viewers do
				// not overwrite each other's popup source.
				return this.VContext.InstanceId + "_SOURCE";
			}
		}

		/// <summary>
		/// Get the state setting of the infoview list and comps
		/// </summary>
		/// <returns>Success if all went well</returns>
		protected override Result RetrieveStateSettings()
		{
			Result oResult = base.RetrieveStateSettings();
			

			return oResult;
		}

		/// <remarks>
		/// Save state setting of the infoview list and comps
		/// </remarks>
		protected override void SaveStateSettings(bool final)
		{
			base.SaveStateSettings(final);
		}
		/// <summary>
		/// Clean up the state setting of the current infoview list and comps
		/// </summary>
		protected override void CleanUpStateSettings()
		{
			base.CleanUpStateSettings();
			// The property always returns a non-null string, so the session entry is always
			// removed.
			if (this.SessionPopupSource != null)
			{
				this.VContext.Session.Remove(this.SessionPopupSource);
			}
		}

		/// <summary>
		/// This method disables the save button on this applet's navigation bar.
		/// </summary>
		/// <param name="Disable">A boolean parameter that indicates whether to enable or disable the
		/// button.</param>
		/// <returns>Success if the button was visibly changed</returns>
		private Result DisableSaveButton(bool Disable)
		{
			Result oResult = Result.Success;

			oResult += Page.AddCommand(new CmdSetInternalButtonDisabled(NavBarSaveButton,
				Disable));
			
			oResult += Page.AddCommand(new CmdSetInternalButtonDisabled(
				NavBarSaveNCloseButton,
				Disable));
			
			return oResult;
		}

		private NavigationBar findNavBar(Control cont)
		{
			if (cont is NavigationBar)
			{
				return cont as NavigationBar;
			}

			else if (cont.HasControls())
			{
				for (int iLoop = 0; iLoop < cont.Controls.Count; iLoop++)
				{
					NavigationBar nbTemp = findNavBar(cont.Controls[iLoop]);

					if (nbTemp != null)
					{
						return nbTemp;
					}
				}
			}

			return null;
		}

		/// <summary>
		/// Initialize the Hearing Detail infoview
		/// </summary>
		/// <param name="hearingDetailKey">The Key value of the Hearing Detail component in the infoview list</param>
		public override Result InitView(object hearingDetailKey)
		{
			Result oResult = Result.Success;
			
			// The infoviewer is set up before the component loads, so paging has its key list even
			// if loading fails.
			this.InitInfoViewer(hearingDetailKey, m_HEARINGDETAIL_ID);

			try
			{
				IHearingDetail oHearingDetail = (IHearingDetail)this.NewComponent(HearingDetailMoniker);

				if (oHearingDetail != null)
				{
					oHearingDetail.HearingDetailKey = 
						Convert.ToInt32(hearingDetailKey.ToString());
					// The component is added to CompList, and the window opened, only after a
					// successful load. On failure the window never opens.
					oResult = oHearingDetail.LoadByKey();

					if (oResult.IsSuccess)
					{
						this.CompList.Add(oHearingDetail, m_HEARINGDETAIL_ID);
						this.OpenWindow(PagePath + @"/PlanHearingViewerDetail.aspx", 685, 536);
					}
				}
			}
			catch (Exception oException)
			{
				this.OpenErrorBox(oException); 
			}

			
			return oResult;
		}

		/// <summary>
		/// Disables the save buttons when the user has no update access,
		/// then performs the base initial load.
		/// </summary>
		protected override Result InitialLoad()
		{
			// If the access check throws, the error box is shown and the base load still runs.
			Result oResult = Result.Success;
            
			try
			{
				//Disable the Save button if applicable
				IHearingDetail oDetail = 
					(IHearingDetail) this.CompList.GetByID(m_HEARINGDETAIL_ID);

				// Both Save and Save & Close follow the Update right. HasAccess needs the hearing
				// type, the application status and the access item to be loaded.
				oResult += DisableSaveButton(!this.HasAccess("Update", oDetail));
			}
			catch (Exception oException)
			{
				this.OpenErrorBox(oException);
			}

			oResult += base.InitialLoad();
			
			return oResult;
		}

		public override Result InfoPreviousButtonClicked(object val, bool windowClosed)
		{
			Result oResult = Result.Success;

			IHearingDetail oDetail = (IHearingDetail)this.CompList.GetByID(m_HEARINGDETAIL_ID);

			if (oDetail != null)
			{
				// A non-empty val means the viewer moved to another record. An empty val skips the
				// detach step and the reloading of the tabs.
				if (val != null && val.ToString().Length > 0)
				{
					//We don't want any changes to this param made by the new object to be
					//propogated to the old object.
					oResult += oDetail.RemoveAgencyChildren();
				}

				// The source is stored in the session only while the base navigation runs. It is
				// removed again at the end, whatever the result.
				this.VContext.Session[SessionPopupSource] = this.VContext.SourceID;

				oResult += base.InfoPreviousButtonClicked(val, windowClosed);

				//Because the base.InitialLoad is executed after the base.InfoPreviousButtonClick's 
				//execution, we don't want to call it again.  So, I put in the val variable
				//to prevent it from running unnecessarily.
				if (val != null && val.ToString().Length > 0 && oResult.IsSuccess)
				{
					this.Rule_swpDetails();
					this.OnSelectComments();
					oResult += DisableSaveButton(!this.HasAccess("Update", oDetail));
				}
			}

			if (this.SessionPopupSource != null)
			{
				this.VContext.Session.Remove(this.SessionPopupSource);
			}

			return oResult;
		}


		public override Result InfoNextButtonClicked(object val, bool windowClosed)
		{
			Result oResult = Result.Success;

			IHearingDetail oDetail = (IHearingDetail)this.CompList.GetByID(m_HEARINGDETAIL_ID);

			if (oDetail != null)
			{
				if (val != null && val.ToString().Length > 0)
				{
					//We don't want any changes to this param made by the new object to be
					//propogated to the old object.
					oResult += oDetail.RemoveAgencyChildren();
				}

				// The source is stored in the session only while the base navigation runs. It is
				// removed again at the end, whatever the result.
				this.VContext.Session[SessionPopupSource] = this.VContext.SourceID;

				oResult += base.InfoNextButtonClicked(val, windowClosed);

				//Because the base.InitialLoad is executed after the base.InfoNextButtonClick's 
				//execution, we don't want to call it again.  So, I put in the val variable
				//to prevent it from running unnecessarily.
				if (val != null && val.ToString().Length > 0 && oResult.IsSuccess)
				{
					this.Rule_swpDetails();
					this.OnSelectComments();
					oResult += DisableSaveButton(!this.HasAccess("Update", oDetail));
				}
			}

			if (this.SessionPopupSource != null)
			{
				this.VContext.Session.Remove(this.SessionPopupSource);
			}

			return oResult;
		}

		/// <summary>
		/// This method checks for access to view the details and load the comments tab.
		/// </summary>
		/// <param name="dtl">The current hearing detail component.</param>
		/// <returns>A boolean value indicating whether the current user has access.</returns>
		public bool HasAccess(string UpdateView, IHearingDetail dtl)
		{
			bool bHasAccess = false;
			IList<string> AccessPath;
			IList<string> oStatusList =
				new List<string>();

			//create the status access string.
			oStatusList.Add("CDR");
			oStatusList.Add("Planning");
			oStatusList.Add("Status Codes");
			oStatusList.Add("Hearing");
			oStatusList.Add("Hearing Detail");
			oStatusList.Add(UpdateView);
			oStatusList.Add("Status");
			oStatusList.Add(dtl.PlanHearing.Application.PlanApplicationStatus.Code);

			Result oResult = this.CurrentUser.GetAccessPath(
				dtl.HearingDetailType.AccessItem.AccessId, out AccessPath);

			if (oResult.IsSuccess)
			{
				// Assumes the access path has at least one entry. With an empty path, RemoveAt(-1)
				// throws.
				AccessPath.RemoveAt(AccessPath.Count - 1);
				AccessPath.Add(UpdateView);

				if (this.CurrentUser.HasAccess(AccessPath) &&
					this.CurrentUser.HasAccess(oStatusList))
				{
					bHasAccess = true;
				}
			}
			else
			{
				// A failed lookup shows a message and denies access. It does not throw.
				this.OpenMessageBox("There was a problem getting the access id " +
					"from the hearing detail type. " + oResult.Description);
			}

			return bHasAccess;
		}

		public Result Rule_swpDetails()
		{
			Result oResult = Result.Success;

			string tbName = "tbDetail";

			oResult += this.FillTab(this.GetDecoratedName("tpViewerDetail"),
				tbName, PagePath + @"/PlanHearingViewerDetailsTab.ascx");

			if (oResult.IsSuccess)
			{
				IHearingDetail oDetail = (IHearingDetail)this.CompList.GetByID(
					m_HEARINGDETAIL_ID);

				// Page extensions are only loaded for detail types that have a class name, and
				// only when the user has View access.
				if (oDetail.HearingDetailType.ClassName.Length > 0)
				{
					ArrayList oClassNameArr = new ArrayList();

					oClassNameArr.Add(oDetail.HearingDetailType.ClassName);
					AgencyPageExtensionColl hdtColl;

					if (this.HasAccess("View", oDetail))
					{
						oResult = ServerApplication.GetPageExtensionCollection(
							oClassNameArr, out hdtColl);

						if (hdtColl != null)
						{
							Control lbPageExt = this.FindControl("UserControlUcc");

							if (lbPageExt != null)
							{
								UserControlContainer uccPageExt = lbPageExt as UserControlContainer;

                                // The extension container is given this applet's id and moniker,
                                // so the extension's events come back to this applet.
                                uccPageExt.AppletId = this.VContext.InstanceId;
								
								uccPageExt.AppletMoniker = HearingViewerDetailAppletMoniker;
								oResult += ServerControlUtils.AddPageExtensionCollection(
									hdtColl, @"PlanHearingViewerDetail.aspx", lbPageExt);
							}
						}
					}
				}
			}
			return oResult;
		}

		public Result Rule_swpComments()
		{
			Result oResult = Result.Success;

			string tbName = "tbComment";
			oResult += this.FillTab(this.GetDecoratedName("tpViewerDetail"),
				tbName, PagePath + @"/PlanHearingViewerDetailCommentsTab.ascx");

			return oResult;
		}

		public Result OnSelectComments()
		{
			Result oResult = Result.Success;

			IHearingDetail oDetail = (IHearingDetail)this.CompList.GetByID(m_HEARINGDETAIL_ID);

			HTMLComments hc = this.FindControl("hcComments") as HTMLComments;

			if (hc != null)
			{
				hc.Visible = this.HasAccess("View", oDetail);
			}

			else
			{
				// If the comments control is not on the current page, its visibility is set on the
				// client through its decorated name.
				string sDecName = this.GetDecoratedName("hcComments");

				if (sDecName != null)
				{
					oResult += this.SetControlAttribute(sDecName, "visible",
						this.HasAccess("View", oDetail));
				}
				else
				{
					// If there is no decorated name, the comments tab is filled and this method
					// runs again, once the fill has supplied the comments control.
					oResult += this.Rule_swpComments();
					if (oResult.IsSuccess && this.GetDecoratedName("hcComments") != null)
						oResult += this.OnSelectComments();
				}
			}

			return oResult;
		}

		public Result OnClickSaveAndClose()
		{
			Result oResult = Result.Success;

			// Passing "Save&Close" is what makes OnSave close the popup after a successful save.
			oResult = oResult + OnSave("Save&Close");

			return oResult;
		}

		public Result OnSave(params object[] objValues)
		{
			Result oResult = Result.Success;

			if (ValidatePageControls())
			{
				IHearingDetail oDetail =
					(IHearingDetail)this.CompList.GetByID(m_HEARINGDETAIL_ID);

				if (oDetail != null)
				{
					// With no argument the indicator stays at its default, so a plain save keeps
					// the window open.
					string strSaveCloseInd = NullDefault.StringDefault;

					if (objValues != null && objValues.Length > 0)
					{
						strSaveCloseInd = Converter.CastToString(objValues[0]);
					}

					oResult = oDetail.UpdateHearingDetail();

					if (oResult.IsSuccess)
					{
						// The framework's default save runs only after the detail update succeeds.
						oResult = DefaultSaveRule();
					}

					if (oResult.IsSuccess && 
						strSaveCloseInd.Equals("Save&Close"))
					{
						oResult += CloseModalView();
					}
				}
				// Invalid page controls skip the save and show no message.
				if (!oResult.IsSuccess)
				{
					this.OpenMessageBox("Save Failed");
				}
			}

			return oResult;
		}
	}
}
