using System;
using Welririx.Core;
using Welririx.Core.Business;
using Welririx.Core.Data;

namespace Welririx.CDR.Planning
{
	public interface IPlanningApplication : IServerLogical
	{
		int PlanningApplicationKey { get; set; }
		string ApplicationNumber { get; set; }
		IApplicationType ApplicationType { get; }
		PlanApplicationStatus PlanApplicationStatus { get; }
		ApplicationGroup ApplicationGroup { get; }
		IComponentCollection ApplicationDetails { get; }

		Result ProcessNextState();
	}

	/// <summary>
	/// A planning application: its number, type, status and group.
	/// </summary>
	public class PlanningApplication : BusinessObject, IPlanningApplication
	{
		public PlanningApplication() : base("PlanningApplicationKey") { }

		public int PlanningApplicationKey { get { return Get<int>("PlanningApplicationKey"); } set { Set("PlanningApplicationKey", value); } }
		public string ApplicationNumber { get { return Get<string>("ApplicationNumber"); } set { Set("ApplicationNumber", value); } }
		public IApplicationType ApplicationType { get { return Ref<ApplicationType>("ApplicationType"); } }
		public PlanApplicationStatus PlanApplicationStatus { get { return Ref<PlanApplicationStatus>("PlanApplicationStatus"); } }
		public ApplicationGroup ApplicationGroup { get { return Ref<ApplicationGroup>("ApplicationGroup"); } }
		public IComponentCollection ApplicationDetails { get { return Children<ApplicationDetailCollection>("ApplicationDetails", "PlanningApplication"); } }

		/// <summary>
		/// Once every hearing of the application has a result, the application moves to its status's
		/// NextStatus and is saved; otherwise its status stays. Only the status that waits for the
		/// hearings names a NextStatus, so a later save leaves the status where the first one put it.
		/// </summary>
		public Result ProcessNextState()
		{
			Result result = LoadByKey();
			if (!result.IsSuccess || result.IsNoDataFound)
			{
				return result;
			}
			DBOperativeCollection where = new DBOperativeCollection();
			where.Add(new IDOperativeByCommonID("CDR.Planning", "PlanHearing.Application", ComparisonOperator.EqualsTo, PlanningApplicationKey));
			where.Add(new IDOperativeByCommonID("CDR.Planning", "PlanHearing.HearingResult", ComparisonOperator.IsNull, null));
			PlanHearingCollection openHearings = new PlanHearingCollection();
			openHearings.UserInfo = UserInfo;
			openHearings.Load(where);
			string sNextStatus = PlanApplicationStatus.NextStatus;
			if (openHearings.Count == 0 && sNextStatus.Length > 0)
			{
				PlanApplicationStatus.Code = sNextStatus;
				result = Update();
			}
			return Result.Success + result;
		}
	}

	public interface IApplicationType : IServerLogical
	{
		int ApplicationTypeKey { get; set; }
		string ApplicationType { get; set; }
		string Description { get; set; }
	}

	/// <summary>
	/// A type of planning application.
	/// </summary>
	public class ApplicationType : BusinessObject, IApplicationType
	{
		public ApplicationType() : base("ApplicationTypeKey") { }

		public int ApplicationTypeKey { get { return Get<int>("ApplicationTypeKey"); } set { Set("ApplicationTypeKey", value); } }
		// A member cannot have its class's name, so the type's name is an explicit interface member.
		string IApplicationType.ApplicationType { get { return Get<string>("ApplicationType"); } set { Set("ApplicationType", value); } }
		public string Description { get { return Get<string>("Description"); } set { Set("Description", value); } }
	}

	/// <summary>
	/// A status of planning applications, by its code, naming the status that follows it.
	/// </summary>
	public class PlanApplicationStatus : BusinessObject
	{
		public PlanApplicationStatus() : base("Code") { }

		public string Code { get { return Get<string>("Code"); } set { Set("Code", value); } }
		public string Description { get { return Get<string>("Description"); } set { Set("Description", value); } }
		public string NextStatus { get { return Get<string>("NextStatus"); } set { Set("NextStatus", value); } }
	}

	/// <summary>
	/// A group of planning applications of a product family.
	/// </summary>
	public class ApplicationGroup : BusinessObject
	{
		public ApplicationGroup() : base("ApplicationGroupKey") { }

		public int ApplicationGroupKey { get { return Get<int>("ApplicationGroupKey"); } set { Set("ApplicationGroupKey", value); } }
		public string ApplicationGroupName { get { return Get<string>("ApplicationGroupName"); } set { Set("ApplicationGroupName", value); } }
		public string ProductFamily { get { return Get<string>("ProductFamily"); } set { Set("ProductFamily", value); } }
	}

	public interface IApplicationDetail : IServerLogical
	{
		ApplicationDetailType ApplicationDetailType { get; }
		IPlanningApplication PlanningApplication { get; }

		Result AddApplicationDetail();
	}

	/// <summary>
	/// A detail of a planning application, of an application detail type.
	/// </summary>
	public class ApplicationDetail : BusinessObject, IApplicationDetail
	{
		public ApplicationDetail() : base("ApplicationDetailKey") { }

		public int ApplicationDetailKey { get { return Get<int>("ApplicationDetailKey"); } set { Set("ApplicationDetailKey", value); } }
		public string Comments { get { return Get<string>("Comments"); } set { Set("Comments", value); } }
		public ApplicationDetailType ApplicationDetailType { get { return Ref<ApplicationDetailType>("ApplicationDetailType"); } }
		public IPlanningApplication PlanningApplication { get { return Ref<PlanningApplication>("PlanningApplication"); } }

		public Result AddApplicationDetail()
		{
			return Update();
		}
	}

	public class ApplicationDetailCollection : BusinessCollection<ApplicationDetail> { }

	/// <summary>
	/// A type of application detail of an application type.
	/// </summary>
	public class ApplicationDetailType : BusinessObject
	{
		public ApplicationDetailType() : base("ApplicationDetailTypeKey") { }

		public int ApplicationDetailTypeKey { get { return Get<int>("ApplicationDetailTypeKey"); } set { Set("ApplicationDetailTypeKey", value); } }
		public string Description { get { return Get<string>("Description"); } set { Set("Description", value); } }
		public string ClassName { get { return Get<string>("ClassName"); } set { Set("ClassName", value); } }
		public IApplicationType ApplicationType { get { return Ref<ApplicationType>("ApplicationType"); } }
	}
}
