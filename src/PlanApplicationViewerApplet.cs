using System;
using Welririx.Core;
using Welririx.Core.Business;
using Welririx.UI.Web;
using Welririx.UI.Web.Controls;

namespace Welririx.CDR.Planning
{
	/// <summary>
	/// Viewer of one planning application: its number, type and status, with its hearings shown by
	/// the contained PlanningHearingApplet.
	/// </summary>
	public class PlanApplicationViewerApplet : Welririx.UI.Web.ChildVisualApplet
	{
		#region CONST
		private const string m_APPLICATION = "PlanningApplication";
		private const string m_STATE_PLANNINGKEY = "PlanningKey";
		private const string m_HEARINGS_CONTAINER_ID = "uccHearings";

		private const string m_Moniker_Application = "Welririx.CDR.Planning.PlanningApplication";
		private const string m_Moniker_PlanningHearingApplet = "Welririx.CDR.Planning.PlanningHearingApplet";
		#endregion

		#region OVERRIDE MEMBER FUNCTIONS
		protected override string PageUrl { get { return PagePath + "/PlanApplicationViewer.aspx"; } }

		protected override Result SetDefaultValues()
		{
			Result result = Result.Success;
			try
			{
				result = base.SetDefaultValues();
				if (result.IsSuccess)
				{
					IPlanningApplication eApplication = (IPlanningApplication)NewComponent(m_Moniker_Application, CurrentUser);
					if (eApplication != null)
					{
						CompList.Add(eApplication, m_APPLICATION);
					}
				}
			}
			catch (Exception ex)
			{
				OpenErrorBox(ex);
			}
			return result;
		}

		protected override void CleanUpStateSettings()
		{
			base.CleanUpStateSettings();
			ClearStateValue(m_STATE_PLANNINGKEY);
		}

		/// <summary>
		/// Once the page shows, the application's hearings are contained in it.
		/// </summary>
		protected override Result InitialLoad()
		{
			Result result = base.InitialLoad();
			if (result.IsSuccess)
			{
				UserControlContainer ucc = FindControl(m_HEARINGS_CONTAINER_ID) as UserControlContainer;
				if (ucc != null)
				{
					result = CallContainedApplet(m_Moniker_PlanningHearingApplet, GetStateValue(m_STATE_PLANNINGKEY), ucc);
				}
			}
			return result;
		}
		#endregion

		#region PUBLIC FUNCTIONS
		public Result InitView(int nPlanningKey)
		{
			Result result = Result.Success;
			try
			{
				IPlanningApplication eApplication = (IPlanningApplication)CompList.GetByID(m_APPLICATION);
				if (eApplication != null)
				{
					eApplication.PlanningApplicationKey = nPlanningKey;
					result = eApplication.LoadByKey();
					if (result.IsSuccess && !result.IsNoDataFound)
					{
						SaveStateValue(m_STATE_PLANNINGKEY, nPlanningKey);
						result = OpenWindow(PageUrl, 800, 636);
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

		#region USER FUNCTIONS
		/// <summary>
		/// Reloads the application so that the status area shows its status as stored; called by the
		/// contained hearings applet after a hearing was saved.
		/// </summary>
		public Result SetStatusAreaText()
		{
			Result result = Result.Success;
			IPlanningApplication eApplication = (IPlanningApplication)CompList.GetByID(m_APPLICATION);
			if (eApplication != null)
			{
				result = eApplication.LoadByKey();
			}
			return result;
		}

		public Result OnClose()
		{
			return CloseModalView();
		}
		#endregion
	}
}
