/*
 * Maps one row of the ShippingPlanDetail table onto a SqlSugar entity, binding each property to
 * its column through an explicit ColumnName. RecID is the only non-nullable member; every other
 * column allows null, so a missing database value reads back as null rather than a default.
 */
using Admin.NET.Core;
using SqlSugar;

namespace Admin.NET.Plugin.DradaVo.Order
{
    [IgnoreTable]
    [SugarTable("ShippingPlanDetail", "出货计划明细表")]
    public class ShippingPlanDetail
    {
        /// <summary>
        /// RecID is the sole primary key, so SqlSugar matches updates and deletes on it; no
        /// IsIdentity flag is set, so an insert writes whatever the property holds, 0 if never
        /// assigned.
        /// </summary>
        [SugarColumn(ColumnName = "RecID", IsPrimaryKey = true)]
        public int RecID { get; set; }

        [SugarColumn(ColumnName = "Domain", Length = 64, IsNullable = true)]
        public string? Domain { get; set; }

        /// <summary>
        /// Column names mix snake_case (plan_id, bill_no, seorder_id, sentry_id) with PascalCase;
        /// queries use the ColumnName string, so renaming a property is harmless but editing
        /// ColumnName points it at a different column.
        /// </summary>
        [SugarColumn(ColumnName = "plan_id", IsNullable = true)]
        public int? PlanId { get; set; }

        [SugarColumn(ColumnName = "OrdNbr", Length = 64, IsNullable = true)]
        public string? OrdNbr { get; set; }

        [SugarColumn(ColumnName = "bill_no", Length = 64, IsNullable = true)]
        public string? BillNo { get; set; }

        [SugarColumn(ColumnName = "ItemNum", Length = 64, IsNullable = true)]
        public string? ItemNum { get; set; }

        [SugarColumn(ColumnName = "ItemName", Length = 128, IsNullable = true)]
        public string? ItemName { get; set; }

        [SugarColumn(ColumnName = "Specification", Length = 256, IsNullable = true)]
        public string? Specification { get; set; }

        /// <summary>
        /// Qty, Weight and Volume set no precision or scale, so SqlSugar falls back to its
        /// defaults.
        /// </summary>
        [SugarColumn(ColumnName = "Qty", IsNullable = true)]
        public decimal? Qty { get; set; }

        [SugarColumn(ColumnName = "Packaging", Length = 256, IsNullable = true)]
        public string? Packaging { get; set; }

        [SugarColumn(ColumnName = "Weight", IsNullable = true)]
        public decimal? Weight { get; set; }

        [SugarColumn(ColumnName = "Volume", IsNullable = true)]
        public decimal? Volume { get; set; }

        [SugarColumn(ColumnName = "OrdDate", IsNullable = true)]
        public DateTime? OrdDate { get; set; }

        [SugarColumn(ColumnName = "Country", Length = 64, IsNullable = true)]
        public string? Country { get; set; }

        [SugarColumn(ColumnName = "CustomNo", Length = 64, IsNullable = true)]
        public string? CustomNo { get; set; }

        [SugarColumn(ColumnName = "CustomName", Length = 128, IsNullable = true)]
        public string? CustomName { get; set; }

        [SugarColumn(ColumnName = "seorder_id", IsNullable = true)]
        public int? SeOrderId { get; set; }

        /// <summary>
        /// SentryId is a long while SeOrderId is an int, so the two ids have different ranges.
        /// </summary>
        [SugarColumn(ColumnName = "sentry_id", IsNullable = true)]
        public long? SentryId { get; set; }

        [SugarColumn(ColumnName = "Remark", Length = 512, IsNullable = true)]
        public string? Remark { get; set; }

        [SugarColumn(ColumnName = "Status", Length = 32, IsNullable = true)]
        public string? Status { get; set; }

        [SugarColumn(ColumnName = "CreateUser", Length = 64, IsNullable = true)]
        public string? CreateUser { get; set; }

        [SugarColumn(ColumnName = "UpdateUser", Length = 64, IsNullable = true)]
        public string? UpdateUser { get; set; }

        [SugarColumn(ColumnName = "CreateTime", IsNullable = true)]
        public DateTime? CreateTime { get; set; }

        [SugarColumn(ColumnName = "UpdateTime", IsNullable = true)]
        public DateTime? UpdateTime { get; set; }

        /// <summary>
        /// IsActive and IsConfirm are nullable ints rather than bools, so nothing here limits them
        /// to 0 and 1.
        /// </summary>
        [SugarColumn(ColumnName = "IsActive", IsNullable = true)]
        public int? IsActive { get; set; }

        [SugarColumn(ColumnName = "IsConfirm", IsNullable = true)]
        public int? IsConfirm { get; set; }
    }
}
