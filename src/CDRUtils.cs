using System;
using Welririx.Core;
using Welririx.Core.Business;
using Welririx.Core.Data;
using Welririx.Core.Data.Paging;

namespace Welririx.CDR
{
	public enum CDRProductFamily
	{
		CDR,
		Planning
	}

	/// <summary>
	/// Groups of filter codes; a code of a group belongs to a parent record, for example a hearing type.
	/// </summary>
	public enum CDRFilterCodeGroupType
	{
		PlanHearingResult
	}

	/// <summary>
	/// A code of a filter code group, valid for its parent record.
	/// </summary>
	public class FilterCode : BusinessObject
	{
		public FilterCode() : base("FilterCodeKey") { }

		public int FilterCodeKey { get { return Get<int>("FilterCodeKey"); } set { Set("FilterCodeKey", value); } }
		public string GroupType { get { return Get<string>("GroupType"); } set { Set("GroupType", value); } }
		public int ParentKey { get { return Get<int>("ParentKey"); } set { Set("ParentKey", value); } }
		public string Code { get { return Get<string>("Code"); } set { Set("Code", value); } }
		public string Description { get { return Get<string>("Description"); } set { Set("Description", value); } }
	}

	public static class CDRUtils
	{
		/// <summary>
		/// A code is valid when it is one of the filter codes of the group for the parent record.
		/// </summary>
		public static bool ValidateFilterCode(CDRProductFamily family, CDRFilterCodeGroupType groupType, int parentKey, string code, CurrentUser user)
		{
			SqlBuilder oSqlBuilder = new SqlBuilder(CurrentUser.Instance.GetProvider());
			DBOperativeCollection oWhere = new DBOperativeCollection();
			oWhere.Add(new IDOperativeByCommonID("CDR", "FilterCode.GroupType", ComparisonOperator.EqualsTo, groupType.ToString()));
			oWhere.Add(new IDOperativeByCommonID("CDR", "FilterCode.ParentKey", ComparisonOperator.EqualsTo, parentKey));
			oWhere.Add(new IDOperativeByCommonID("CDR", "FilterCode.Code", ComparisonOperator.EqualsTo, (code ?? "").Trim()));
			oSqlBuilder.SetAllWhereOperatives(oWhere);
			oSqlBuilder.AddSelectColumn("CDR", "FilterCode.FilterCodeKey");
			DataSetPager oPager;
			Result result = oSqlBuilder.ExecuteSql(out oPager);
			return result.IsSuccess && oPager.Tables[0].Rows.Count > 0;
		}
	}
}
