/*
 * Defines an entry in a hearing's log as a stored business object. The entry names its hearing
 * through PlanHearing, the link that a hearing's HearingLogs collection follows. When a new
 * hearing is added, AddHearing points each entry it holds at itself and saves it.
 */
using System;
using Welririx.Core;
using Welririx.Core.Business;

namespace Welririx.CDR.Planning
{
	public interface IPlanHearingLog : IServerLogical
	{
		int HearingLogKey { get; set; }
		string LogType { get; set; }
		string LoggedBy { get; set; }
		DateTime LogDateTime { get; set; }
		string Comments { get; set; }
		IPlanHearing PlanHearing { get; set; }

		Result AddHearingLog();
		Result UpdateHearingLog();
	}

	public interface IPlanHearingLogCollection : IComponentCollection { }

	/// <summary>
	/// An entry of a hearing's log.
	/// </summary>
	public class PlanHearingLog : BusinessObject, IPlanHearingLog
	{
		public PlanHearingLog() : base("HearingLogKey") { }

		public int HearingLogKey { get { return Get<int>("HearingLogKey"); } set { Set("HearingLogKey", value); } }
		public string LogType { get { return Get<string>("LogType"); } set { Set("LogType", value); } }
		public string LoggedBy { get { return Get<string>("LoggedBy"); } set { Set("LoggedBy", value); } }
		public DateTime LogDateTime { get { return Get<DateTime>("LogDateTime"); } set { Set("LogDateTime", value); } }
		public string Comments { get { return Get<string>("Comments"); } set { Set("Comments", value); } }
		public IPlanHearing PlanHearing { get { return Ref<PlanHearing>("PlanHearing"); } set { SetRef("PlanHearing", value); } }

		/// <summary>
		/// Stores the entry as a new one of its hearing.
		/// </summary>
		public Result AddHearingLog()
		{
			// This method and UpdateHearingLog both call Update and nothing else. Update alone
			// decides whether the row is inserted or changed, whichever of the two is called.
			return Update();
		}

		public Result UpdateHearingLog()
		{
			return Update();
		}
	}

	public class PlanHearingLogCollection : BusinessCollection<PlanHearingLog>, IPlanHearingLogCollection { }
}
