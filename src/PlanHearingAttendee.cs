/*
 * Defines a hearing's attendee and a hearing's result as stored business objects. An attendee
 * points to its hearing through PlanHearing, which is the link that a hearing's HearingAttendees
 * collection follows. A result is found by its code. ProcessNextState counts a hearing with no
 * result as still open.
 */
using System;
using Welririx.Core;
using Welririx.Core.Business;

namespace Welririx.CDR.Planning
{
	public interface IPlanHearingAttendee : IServerLogical
	{
		int PlanHearingAttendeeKey { get; set; }
		string Name { get; set; }
		string Title { get; set; }
		string Comments { get; set; }
		IPlanHearing PlanHearing { get; set; }
	}

	public interface IPlanHearingAttendeeCollection : IComponentCollection { }

	/// <summary>
	/// A person attending a hearing.
	/// </summary>
	public class PlanHearingAttendee : BusinessObject, IPlanHearingAttendee
	{
		/// <summary>
		/// LoadByKey and Update use this key. PopulateHearingfromType gives an attendee copied from
		/// a type's defaults its own hash code as this key.
		/// </summary>
		public PlanHearingAttendee() : base("PlanHearingAttendeeKey") { }

		public int PlanHearingAttendeeKey { get { return Get<int>("PlanHearingAttendeeKey"); } set { Set("PlanHearingAttendeeKey", value); } }
		public string Name { get { return Get<string>("Name"); } set { Set("Name", value); } }
		public string Title { get { return Get<string>("Title"); } set { Set("Title", value); } }
		public string Comments { get { return Get<string>("Comments"); } set { Set("Comments", value); } }
		/// <summary>
		/// When a new hearing is added, AddHearing sets this to that hearing before saving each
		/// attendee, which ties the row to the hearing.
		/// </summary>
		public IPlanHearing PlanHearing { get { return Ref<PlanHearing>("PlanHearing"); } set { SetRef("PlanHearing", value); } }
	}

	public class PlanHearingAttendeeCollection : BusinessCollection<PlanHearingAttendee>, IPlanHearingAttendeeCollection { }

	public interface IPlanHearingResult : IServerLogical
	{
		string Code { get; set; }
		string Description { get; set; }
	}

	/// <summary>
	/// A hearing's result, by its code.
	/// </summary>
	public class PlanHearingResult : BusinessObject, IPlanHearingResult
	{
		public PlanHearingResult() : base("Code") { }

		public string Code { get { return Get<string>("Code"); } set { Set("Code", value); } }
		public string Description { get { return Get<string>("Description"); } set { Set("Description", value); } }
	}
}
