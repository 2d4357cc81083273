/*
 * Maps ado_contract_review_flow, where each row is one reviewer's node in the approval flow of a
 * contract review: stage, department, reviewer, opinion, timing and node status. A row belongs to
 * its ContractReview through ReviewRecID and ReviewBillNo, and StageNo together with Seq places
 * the node within the flow.
 */
using Admin.NET.Core;
using SqlSugar;
using System;

namespace Admin.NET.Plugin.DradaVo.Order
{
    /// <summary>
    /// 合同评审流程节点
    /// </summary>
    [SugarTable("ado_contract_review_flow", "合同评审流程节点")]
    public class ContractReviewFlow
    {
        [SugarColumn(ColumnName = "RecID", IsPrimaryKey = true, IsIdentity = true)]
        public int RecID { get; set; }

        [SugarColumn(ColumnName = "ReviewBillNo", Length = 64)]
        public string ReviewBillNo { get; set; } = string.Empty;

        /// <summary>
        /// ReviewRecID and StageNo are non-nullable ints, so a value left unset is stored as 0
        /// rather than NULL.
        /// </summary>
        [SugarColumn(ColumnName = "ReviewRecID")]
        public int ReviewRecID { get; set; }

        [SugarColumn(ColumnName = "StageNo")]
        public int StageNo { get; set; }

        [SugarColumn(ColumnName = "StageName", Length = 64, IsNullable = true)]
        public string StageName { get; set; }

        [SugarColumn(ColumnName = "Department", Length = 64, IsNullable = true)]
        public string Department { get; set; }

        [SugarColumn(ColumnName = "DeptNo", Length = 64, IsNullable = true)]
        public string DeptNo { get; set; }

        [SugarColumn(ColumnName = "Seq", IsNullable = true)]
        public int? Seq { get; set; }

        [SugarColumn(ColumnName = "ReviewerAccount", Length = 64, IsNullable = true)]
        public string ReviewerAccount { get; set; }

        [SugarColumn(ColumnName = "ReviewerName", Length = 64, IsNullable = true)]
        public string ReviewerName { get; set; }

        [SugarColumn(ColumnName = "Opinion", Length = 512, IsNullable = true)]
        public string Opinion { get; set; }

        [SugarColumn(ColumnName = "StartTime", IsNullable = true)]
        public DateTime? StartTime { get; set; }

        [SugarColumn(ColumnName = "CompleteTime", IsNullable = true)]
        public DateTime? CompleteTime { get; set; }

        /// <summary>
        /// ActualDays is a decimal, so fractional days can be recorded; this class only stores it
        /// and does not work it out from StartTime and CompleteTime.
        /// </summary>
        [SugarColumn(ColumnName = "ActualDays", IsNullable = true)]
        public decimal? ActualDays { get; set; }

        [SugarColumn(ColumnName = "NodeStatus", Length = 32, IsNullable = true)]
        public string NodeStatus { get; set; } // 待评审/已通过/驳回
    }
}
