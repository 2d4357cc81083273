/*
 * Maps crm_seorder_change, a record of a change requested to a sales order. It repeats the order's
 * header fields (type, customer, dates, urgency, country) and adds the reason, type and content of
 * the change, plus a flow state of its own. SeOrderId ties each change to the SeOrder it alters,
 * and nothing here makes that column unique, so several changes can share one order. IgnoreTable
 * keeps the framework's code-first setup from creating the table.
 */
using Admin.NET.Core;
using SqlSugar;
using System;

namespace Admin.NET.Plugin.DradaVo.Order
{
    [IgnoreTable]
    [SugarTable("crm_seorder_change", "销售订单变更表")]
    public class SeOrderChange
    {
        [SugarColumn(ColumnName = "Id", IsPrimaryKey = true, IsIdentity = false)]
        public long Id { get; set; }

        /// <summary>
        /// SeOrderId is non-nullable, so a change row saved without it refers to order 0.
        /// </summary>
        [SugarColumn(ColumnName = "seorder_id")]
        public long SeOrderId { get; set; }

        [SugarColumn(ColumnName = "bill_no", Length = 64)]
        public string BillNo { get; set; }

        [SugarColumn(ColumnName = "order_type")]
        public int? OrderType { get; set; }

        [SugarColumn(ColumnName = "custom_id")]
        public long? CustomId { get; set; }

        [SugarColumn(ColumnName = "custom_no", Length = 64)]
        public string CustomNo { get; set; }

        [SugarColumn(ColumnName = "custom_name", Length = 128)]
        public string CustomName { get; set; }

        /// <summary>
        /// 接单日期
        /// </summary>
        [SugarColumn(ColumnName = "date")]
        public DateTime? Date { get; set; }

        [SugarColumn(ColumnName = "custom_level")]
        public int? CustomLevel { get; set; }

        [SugarColumn(ColumnName = "urgent")]
        public int? Urgent { get; set; }

        [SugarColumn(ColumnName = "bill_from", Length = 128)]
        public string BillFrom { get; set; }

        [SugarColumn(ColumnName = "country", Length = 64)]
        public string Country { get; set; }

        /// <summary>
        /// 客户需求日期
        /// </summary>
        [SugarColumn(ColumnName = "rdate")]
        public DateTime? RDate { get; set; }

        /// <summary>
        /// ChangeReason and ChangeType are limited to 64 characters while ChangeContent allows
        /// 1024, so longer explanations belong in ChangeContent.
        /// </summary>
        [SugarColumn(ColumnName = "change_Reason", Length = 64)]
        public string ChangeReason { get; set; }

        [SugarColumn(ColumnName = "change_Type", Length = 64)]
        public string ChangeType { get; set; }

        [SugarColumn(ColumnName = "change_content", Length = 1024)]
        public string ChangeContent { get; set; }

        
        [SugarColumn(ColumnName = "flowstate", Length = 64)]
        public string FlowState { get; set; }

        [SugarColumn(ColumnName = "IsDeleted")]
        public int IsDeleted { get; set; }

        [SugarColumn(ColumnName = "create_by_name", Length = 64)]
        public string CreateByName { get; set; }

        [SugarColumn(ColumnName = "create_time")]
        public DateTime? CreateTime { get; set; }

        /// <summary>
        /// Unlike SeOrder, this table has no update_by_name column, so only the time of an update
        /// to a change is recorded, not who made it.
        /// </summary>
        [SugarColumn(ColumnName = "update_time")]
        public DateTime? UpdateTime { get; set; }

        [SugarColumn(ColumnName = "tenant_id")]
        public long? TenantId { get; set; }

        [SugarColumn(ColumnName = "factory_id")]
        public long? FactoryId { get; set; }
    }
}
