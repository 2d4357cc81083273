/*
 * Maps the ado_contract_review table, with one row per contract review: customer, project,
 * responsible person, planned dates, current stage and the overall approval state. It has no
 * IgnoreTable, so Admin.NET's code-first setup can create the table from these attributes. The
 * per-stage approval rows live in ContractReviewFlow. Each of those rows points back here through
 * both RecID, stored as ReviewRecID, and BillNo, stored as ReviewBillNo, so the two keys have to
 * match between the tables.
 */
using Admin.NET.Core;
using SqlSugar;
using System;

namespace Admin.NET.Plugin.DradaVo.Order
{
    /// <summary>
    /// 合同评审主表
    /// </summary>
    [SugarTable("ado_contract_review", "合同评审主表")]
    public class ContractReview
    {
        /// <summary>
        /// This identity key is generated by the database, and ContractReviewFlow.ReviewRecID
        /// stores it, so flow rows can only be linked after the insert has returned the value.
        /// </summary>
        [SugarColumn(ColumnName = "RecID", IsPrimaryKey = true, IsIdentity = true)]
        public int RecID { get; set; }

        /// <summary>
        /// BillNo has no IsNullable, so a table built code-first gets a NOT NULL column; the
        /// string.Empty default lets a new instance be inserted without setting it.
        /// </summary>
        [SugarColumn(ColumnName = "BillNo", Length = 64)]
        public string BillNo { get; set; } = string.Empty;

        [SugarColumn(ColumnName = "Title", Length = 256, IsNullable = true)]
        public string Title { get; set; }

        [SugarColumn(ColumnName = "CustomerName", Length = 128, IsNullable = true)]
        public string CustomerName { get; set; }

        [SugarColumn(ColumnName = "CustomerNo", Length = 64, IsNullable = true)]
        public string CustomerNo { get; set; }

        [SugarColumn(ColumnName = "SalesCompany", Length = 64, IsNullable = true)]
        public string SalesCompany { get; set; }

        [SugarColumn(ColumnName = "SalesArea", Length = 64, IsNullable = true)]
        public string SalesArea { get; set; }

        [SugarColumn(ColumnName = "ProjectCode", Length = 64, IsNullable = true)]
        public string ProjectCode { get; set; }

        [SugarColumn(ColumnName = "CrmNo", Length = 64, IsNullable = true)]
        public string CrmNo { get; set; }

        [SugarColumn(ColumnName = "ResponsibleAccount", Length = 64, IsNullable = true)]
        public string ResponsibleAccount { get; set; }

        [SugarColumn(ColumnName = "ResponsibleName", Length = 64, IsNullable = true)]
        public string ResponsibleName { get; set; }

        [SugarColumn(ColumnName = "ProjectStartDate", IsNullable = true)]
        public DateTime? ProjectStartDate { get; set; }

        [SugarColumn(ColumnName = "CurrentStage", IsNullable = true)]
        public int? CurrentStage { get; set; }

        [SugarColumn(ColumnName = "CurrentDept", Length = 64, IsNullable = true)]
        public string CurrentDept { get; set; }

        [SugarColumn(ColumnName = "ProjectStatus", Length = 64, IsNullable = true)]
        public string ProjectStatus { get; set; }

        /// <summary>
        /// WinRate is stored as text of up to 32 characters, not as a number, so comparing or
        /// sorting on it works on strings.
        /// </summary>
        [SugarColumn(ColumnName = "WinRate", Length = 32, IsNullable = true)]
        public string WinRate { get; set; }

        [SugarColumn(ColumnName = "ExpectedOrderMonth", IsNullable = true)]
        public DateTime? ExpectedOrderMonth { get; set; }

        [SugarColumn(ColumnName = "ExpectedDeliveryDate", IsNullable = true)]
        public DateTime? ExpectedDeliveryDate { get; set; }

        [SugarColumn(ColumnName = "ProjectRequirement", Length = 1024, IsNullable = true)]
        public string ProjectRequirement { get; set; }

        [SugarColumn(ColumnName = "Remark", Length = 512, IsNullable = true)]
        public string Remark { get; set; }

        /// <summary>
        /// FlowStatus is free text of up to 32 characters; nothing in the type limits it to the
        /// values in the trailing comment.
        /// </summary>
        [SugarColumn(ColumnName = "FlowStatus", Length = 32, IsNullable = true)]
        public string FlowStatus { get; set; }  // 审批中/已通过/驳回

        [SugarColumn(ColumnName = "CreateUser", Length = 64, IsNullable = true)]
        public string CreateUser { get; set; }

        [SugarColumn(ColumnName = "CreateTime", IsNullable = true)]
        public DateTime? CreateTime { get; set; }

        [SugarColumn(ColumnName = "UpdateUser", Length = 64, IsNullable = true)]
        public string UpdateUser { get; set; }

        [SugarColumn(ColumnName = "UpdateTime", IsNullable = true)]
        public DateTime? UpdateTime { get; set; }

        [SugarColumn(ColumnName = "IsActive", IsNullable = true)]
        public int? IsActive { get; set; }
    }
}
