using System;
using Welririx.Core;
using Welririx.Core.Business;

namespace Welririx.CDR.Planning
{
	public interface IPlanHearingType : IServerLogical
	{
		int HearingTypeKey { get; set; }
		string HearingType { get; set; }
		string Description { get; set; }
		string StandardOperationProcedure { get; set; }
		DateTime EffectiveDate { get; set; }
		DateTime ExpireDate { get; set; }
		int MaxHearingsPerDay { get; set; }
		IApplicationType ApplicationType { get; }
		IComponentCollection DefaultAttendees { get; }
	}

	public interface IPlanHearingTypeCollection : IComponentCollection
	{
		/// <summary>
		/// Key of the application type whose hearing types Load() reads.
		/// </summary>
		int ApplicationType { get; set; }
	}

	/// <summary>
	/// A type of hearing of an application type: its procedure text, the dates it is in effect, its
	/// maximum of hearings per day and its default attendees.
	/// </summary>
	public class PlanHearingType : BusinessObject, IPlanHearingType
	{
		public PlanHearingType() : base("HearingTypeKey") { }

		public int HearingTypeKey { get { return Get<int>("HearingTypeKey"); } set { Set("HearingTypeKey", value); } }
		public string HearingType { get { return Get<string>("HearingType"); } set { Set("HearingType", value); } }
		public string Description { get { return Get<string>("Description"); } set { Set("Description", value); } }
		public string StandardOperationProcedure { get { return Get<string>("StandardOperationProcedure"); } set { Set("StandardOperationProcedure", value); } }
		public DateTime EffectiveDate { get { return Get<DateTime>("EffectiveDate"); } set { Set("EffectiveDate", value); } }
		public DateTime ExpireDate { get { return Get<DateTime>("ExpireDate"); } set { Set("ExpireDate", value); } }
		public int MaxHearingsPerDay { get { return Get<int>("MaxHearingsPerDay"); } set { Set("MaxHearingsPerDay", value); } }
		/// <summary>
		/// Process state that the type belongs to; 1 or less for none.
		/// </summary>
		public int AddOnProcessState { get { return Get<int>("AddOnProcessState"); } set { Set("AddOnProcessState", value); } }
		public IApplicationType ApplicationType { get { return Ref<ApplicationType>("ApplicationType"); } }
		public IComponentCollection DefaultAttendees { get { return Children<PlanHearingTypeAttendeeCollection>("DefaultAttendees", "HearingType"); } }
	}

	public class PlanHearingTypeCollection : BusinessCollection<PlanHearingType>, IPlanHearingTypeCollection
	{
		public int ApplicationType
		{
			get { return Converter.CastToInt(Filters.ContainsKey("ApplicationType") ? Filters["ApplicationType"] : null); }
			set { Filters["ApplicationType"] = value; }
		}
	}

	/// <summary>
	/// An attendee that a hearing of the type gets when it is created.
	/// </summary>
	public class PlanHearingTypeAttendee : BusinessObject
	{
		public PlanHearingTypeAttendee() : base("HearingTypeAttendeeKey") { }

		public int HearingTypeAttendeeKey { get { return Get<int>("HearingTypeAttendeeKey"); } set { Set("HearingTypeAttendeeKey", value); } }
		public string Name { get { return Get<string>("Name"); } set { Set("Name", value); } }
		public string Title { get { return Get<string>("Title"); } set { Set("Title", value); } }
		public PlanHearingType HearingType { get { return Ref<PlanHearingType>("HearingType"); } }
	}

	public class PlanHearingTypeAttendeeCollection : BusinessCollection<PlanHearingTypeAttendee> { }
}
