/*
 * Maps crm_seorderentry, one row per line of a sales order: item, specification, unit, quantity,
 * several dates, delivered count, progress and audit fields. SeOrderId links a line to its
 * SeOrder, EntrySeq gives its position, and BillNo repeats the order's bill number on each line.
 * IgnoreTable keeps the framework from creating the table.
 */
using Admin.NET.Core;
using SqlSugar;
using System;

namespace Admin.NET.Plugin.DradaVo.Order
{
    [IgnoreTable]
    [SugarTable("crm_seorderentry", "销售订单明细表")]
    public class SeOrderEntry
    {
        [SugarColumn(ColumnName = "Id", IsPrimaryKey = true, IsIdentity = false)]
        public long Id { get; set; }

        [SugarColumn(ColumnName = "seorder_id")]
        public long SeOrderId { get; set; }

        [SugarColumn(ColumnName = "bill_no", Length = 64)]
        public string BillNo { get; set; }

        /// <summary>
        /// EntrySeq is nullable, so a line may have no position, and sorting by EntrySeq alone
        /// gives no fixed order among such lines.
        /// </summary>
        [SugarColumn(ColumnName = "entry_seq")]
        public int? EntrySeq { get; set; }

        [SugarColumn(ColumnName = "item_number", Length = 64)]
        public string ItemNumber { get; set; }

        [SugarColumn(ColumnName = "item_name", Length = 128)]
        public string ItemName { get; set; }

        [SugarColumn(ColumnName = "specification", Length = 256)]
        public string Specification { get; set; }

        [SugarColumn(ColumnName = "unit", Length = 32)]
        public string Unit { get; set; }

        [SugarColumn(ColumnName = "qty")]
        public decimal? Qty { get; set; }

        /// <summary>
        /// 回复客户交期
        /// </summary>
        [SugarColumn(ColumnName = "plan_date")]
        public DateTime? PlanDate { get; set; }

        /// <summary>
        /// BOM制作时间
        /// </summary>
        [SugarColumn(ColumnName = "date")]
        public DateTime? Date { get; set; }

        /// <summary>
        /// 系统预计齐备时间
        /// </summary>
        [SugarColumn(ColumnName = "sys_capacity_date")]
        public DateTime? SysCapacityDate { get; set; }

        [SugarColumn(ColumnName = "remark", Length = 512)]
        public string Remark { get; set; }

        /// <summary>
        /// DeliverCount is a decimal like Qty, so partial quantities can be recorded; the class
        /// does not check it against Qty.
        /// </summary>
        [SugarColumn(ColumnName = "deliver_count")]
        public decimal? DeliverCount { get; set; }

        [SugarColumn(ColumnName = "create_by")]
        public long? CreateBy { get; set; }

        [SugarColumn(ColumnName = "IsDeleted")]
        public int IsDeleted { get; set; }

        [SugarColumn(ColumnName = "create_time")]
        public DateTime? CreateTime { get; set; }

        [SugarColumn(ColumnName = "update_time")]
        public DateTime? UpdateTime { get; set; }
        /// <summary>
        /// Progress defaults to 1 on every new instance, so an insert that leaves it unset stores
        /// 1, not NULL.
        /// </summary>
        [SugarColumn(ColumnName = "progress")]
        public int? Progress { get; set; } =1;
    }
}
