using System;
using Welririx.Core;
using Welririx.Core.Business;

namespace Welririx.CDR.Planning
{
	public interface IHearingDetailBase
	{
		int HearingDetailKey { get; set; }
	}

	public interface IHearingDetail : IHearingDetailBase, IServerLogical
	{
		string Description { get; set; }
		string Comments { get; set; }
		IHearingDetailType HearingDetailType { get; }
		IPlanHearing PlanHearing { get; }

		Result AddHearingDetail();
		Result UpdateHearingDetail();
		Result RemoveAgencyChildren();
	}

	public interface IHearingDetailCollection : IComponentCollection { }

	/// <summary>
	/// A detail of a hearing, of a hearing detail type; each change is recorded in its change log.
	/// </summary>
	public class HearingDetail : BusinessObject, IHearingDetail
	{
		public HearingDetail() : base("HearingDetailKey") { }

		public int HearingDetailKey { get { return Get<int>("HearingDetailKey"); } set { Set("HearingDetailKey", value); } }
		public string Description { get { return Get<string>("Description"); } set { Set("Description", value); } }
		public string Comments { get { return Get<string>("Comments"); } set { Set("Comments", value); } }
		public IHearingDetailType HearingDetailType { get { return Ref<HearingDetailType>("HearingDetailType"); } }
		public IPlanHearing PlanHearing { get { return Ref<PlanHearing>("PlanHearing"); } }
		public HearingDetailLogCollection ChangeLog { get { return Children<HearingDetailLogCollection>("ChangeLog", "HearingDetail"); } }

		/// <summary>
		/// Stores the detail as a new one of its hearing, described by its type.
		/// </summary>
		public Result AddHearingDetail()
		{
			if (Description.Length == 0)
			{
				Description = HearingDetailType.Description;
			}
			return Update();
		}

		/// <summary>
		/// Stores the detail and records the change in its log.
		/// </summary>
		public Result UpdateHearingDetail()
		{
			Result result = Update();
			if (result.IsSuccess)
			{
				HearingDetailLog change = new HearingDetailLog();
				change.UserInfo = UserInfo;
				change.SetDetail(this);
				change.ChangedOn = DateTime.Now;
				change.ChangedBy = UserInfo == null || UserInfo.Employee == null ? "" : UserInfo.Employee.Name;
				change.Description = Description;
				result = change.Update();
			}
			return result;
		}

		/// <summary>
		/// Drops the components that page extensions added for the current record, so that none of
		/// them follows the viewer to the next one. No page extensions add any here.
		/// </summary>
		public Result RemoveAgencyChildren()
		{
			return Result.Success;
		}
	}

	public class HearingDetailCollection : BusinessCollection<HearingDetail>, IHearingDetailCollection { }

	public interface IHearingDetailType : IServerLogical
	{
		int HearingDetailTypeKey { get; set; }
		string Description { get; set; }
		string ClassName { get; set; }
		IPlanHearingType HearingType { get; }
		AccessItem AccessItem { get; }
	}

	/// <summary>
	/// A type of hearing detail: of a hearing type, or, with no class name, of any.
	/// </summary>
	public class HearingDetailType : BusinessObject, IHearingDetailType
	{
		public HearingDetailType() : base("HearingDetailTypeKey") { }

		public int HearingDetailTypeKey { get { return Get<int>("HearingDetailTypeKey"); } set { Set("HearingDetailTypeKey", value); } }
		public string Description { get { return Get<string>("Description"); } set { Set("Description", value); } }
		public string ClassName { get { return Get<string>("ClassName"); } set { Set("ClassName", value); } }
		public string PagePath { get { return Get<string>("PagePath"); } set { Set("PagePath", value); } }
		public int DisplayOrder { get { return Get<int>("DisplayOrder"); } set { Set("DisplayOrder", value); } }
		public IPlanHearingType HearingType { get { return Ref<PlanHearingType>("HearingType"); } }
		public ConditionFormula AddOnConditionFormula { get { return Ref<ConditionFormula>("AddOnConditionFormula"); } }
		public AccessItem AccessItem { get { return Ref<AccessItem>("AccessItem"); } }
	}

	/// <summary>
	/// The condition under which a detail type is added, by the name of its handler.
	/// </summary>
	public class ConditionFormula : BusinessObject
	{
		public ConditionFormula() : base("ConditionFormulaKey") { }

		public int ConditionFormulaKey { get { return Get<int>("ConditionFormulaKey"); } set { Set("ConditionFormulaKey", value); } }
		public string HandlerDisplayName { get { return Get<string>("HandlerDisplayName"); } set { Set("HandlerDisplayName", value); } }
	}

	/// <summary>
	/// An item of the access tree: its id and path.
	/// </summary>
	public class AccessItem : BusinessObject
	{
		public AccessItem() : base("AccessId") { }

		public int AccessId { get { return Get<int>("AccessId"); } set { Set("AccessId", value); } }
		public string AccessPath { get { return Get<string>("AccessPath"); } set { Set("AccessPath", value); } }
	}

	public interface IHearingDetailLogCollection : IComponentCollection
	{
		/// <summary>
		/// Key of the detail whose changes Load() reads.
		/// </summary>
		int HearingDetail { get; set; }
	}

	/// <summary>
	/// A recorded change of a hearing detail.
	/// </summary>
	public class HearingDetailLog : BusinessObject
	{
		public HearingDetailLog() : base("HearingDetailLogKey") { }

		public int HearingDetailLogKey { get { return Get<int>("HearingDetailLogKey"); } set { Set("HearingDetailLogKey", value); } }
		public DateTime ChangedOn { get { return Get<DateTime>("ChangedOn"); } set { Set("ChangedOn", value); } }
		public string ChangedBy { get { return Get<string>("ChangedBy"); } set { Set("ChangedBy", value); } }
		public string Description { get { return Get<string>("Description"); } set { Set("Description", value); } }
		public HearingDetail HearingDetail { get { return Ref<HearingDetail>("HearingDetail"); } }

		public void SetDetail(HearingDetail detail)
		{
			SetRef("HearingDetail", detail);
		}
	}

	public class HearingDetailLogCollection : BusinessCollection<HearingDetailLog>, IHearingDetailLogCollection
	{
		public int HearingDetail
		{
			get { return Converter.CastToInt(Filters.ContainsKey("HearingDetail") ? Filters["HearingDetail"] : null); }
			set { Filters["HearingDetail"] = value; }
		}
	}
}
