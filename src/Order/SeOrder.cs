/*
 * Maps the crm_seorder table, the header of a sales order: type, customer, dates, urgency,
 * country, flow state and audit fields, with snake_case column names behind PascalCase properties.
 * It carries IgnoreTable, so Admin.NET's code-first setup leaves this table alone and it has to
 * exist already. Order lines in SeOrderEntry and change requests in SeOrderChange point back to Id
 * through their SeOrderId.
 */
using Admin.NET.Core;
using SqlSugar;
using System;

namespace Admin.NET.Plugin.DradaVo.Order
{
    /// <summary>
    /// 销售订单主表
    /// </summary>
    [IgnoreTable]
    [SugarTable("crm_seorder", "销售订单表")]
    public class SeOrder
    {
        /// <summary>
        /// Id is a long key without identity, so the value comes from the application; the child
        /// tables store it as SeOrderId.
        /// </summary>
        [SugarColumn(ColumnName = "Id", IsPrimaryKey = true, IsIdentity = false)]
        public long Id { get; set; }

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

        [SugarColumn(ColumnName = "flowstate", Length = 64)]
        public string FlowState { get; set; }

        [SugarColumn(ColumnName = "Reason", Length = 256)]
        public string Reason { get; set; }

        /// <summary>
        /// IsDeleted is a plain int, not int?, so a newly built order is saved with 0 unless it is
        /// set.
        /// </summary>
        [SugarColumn(ColumnName = "IsDeleted")]
        public int IsDeleted { get; set; }

        [SugarColumn(ColumnName = "create_by_name", Length = 64)]
        public string CreateByName { get; set; }

        [SugarColumn(ColumnName = "create_time")]
        public DateTime? CreateTime { get; set; }

        [SugarColumn(ColumnName = "update_by_name", Length = 64)]
        public string UpdateByName { get; set; }

        [SugarColumn(ColumnName = "update_time")]
        public DateTime? UpdateTime { get; set; }

        /// <summary>
        /// TenantId and FactoryId are nullable longs that this class does not fill, so rows saved
        /// without them hold NULL in both columns.
        /// </summary>
        [SugarColumn(ColumnName = "tenant_id")]
        public long? TenantId { get; set; }

        [SugarColumn(ColumnName = "factory_id")]
        public long? FactoryId { get; set; }
    }
}
