/*
 * Shows one hearing detail together with its log. InitView creates a detail component and a log
 * collection and registers them in CompList under "Detail" and "DetailLog". It loads both for the
 * given key, then opens PlanHearingDetailLog.aspx.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;

using Welririx.Core;
using Welririx.Core.Business;
using Welririx.UI.Web;
using Welririx.UI.Web.Controls;

namespace Welririx.CDR.Planning
{
	public class PlanHearingDetailLogApplet : Welririx.UI.Web.ChildVisualApplet 
	{
		#region Components
		private const string m_DETAIL = "Detail";
		private const string m_DETAILLOG = "DetailLog";
		#endregion //Components
		/// <summary>
		/// Only wraps the base defaults so that an exception appears in an error box instead of
		/// propagating.
		/// </summary>
		protected override Result SetDefaultValues()
		{
			Result oResult = Result.Success;

			try
			{
				oResult = base.SetDefaultValues();
			}
			catch(Exception ex)
			{
				this.OpenErrorBox(ex);
			}

			return oResult; 
		}
		#region Public Methods

        /// <summary>
        /// A null oKey throws and is caught before any window opens. An empty key still registers
        /// both components, unloaded, and opens the window. A key such as "42" sets both to 42; a
        /// non-numeric key makes Int32.Parse throw, so the window is not opened.
        /// </summary>
        public Result InitView(object oKey)
		{
			Result oResult = Result.Success;

			try
			{
				string sKey = oKey.ToString();
				IHearingDetail oDetail = (IHearingDetail)this.NewComponent("Welririx.CDR.Planning.HearingDetail");
				IHearingDetailLogCollection oDetailLogCollection = (IHearingDetailLogCollection)this.NewComponent("Welririx.CDR.Planning.HearingDetailLogCollection");

				if(oDetail != null && oDetailLogCollection != null)
                {
					this.CompList.Add(oDetail, PlanHearingDetailLogApplet.m_DETAIL);
					this.CompList.Add(oDetailLogCollection, PlanHearingDetailLogApplet.m_DETAILLOG);

                    if(sKey.Length > 0)
					{
						oDetail.HearingDetailKey = Int32.Parse(sKey);
						oDetailLogCollection.HearingDetail = Int32.Parse(sKey);
						oResult = oDetail.LoadByKey();

						if (oResult.IsSuccess)
						{
							// The log collection loads only after the detail loads successfully;
							// the window opens below even if either load failed.
							oResult = oDetailLogCollection.Load();
						}
                    }
					this.OpenWindow(this.PagePath + "/PlanHearingDetailLog.aspx", 673, 536);
                }
            }
			catch(Exception ex)
			{
				this.OpenErrorBox(ex);
			}
			return oResult;
		}
		#endregion	
	}
}
