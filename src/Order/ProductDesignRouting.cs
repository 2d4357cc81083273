/*
 * Maps ado_product_design_routing, one row per operation in a product design's process route; each
 * row is linked to its design by ProductDesignId and ordered by Seq.
 */
using Admin.NET.Core;
using SqlSugar;

namespace Admin.NET.Plugin.DradaVo.Order
{
    /// <summary>
    /// 产品设计工艺路线
    /// </summary>
    [SugarTable("ado_product_design_routing", "产品设计工艺路线")]
    public class ProductDesignRouting
    {
        [SugarColumn(ColumnName = "Id", IsPrimaryKey = true, IsIdentity = false)]
        public long Id { get; set; }

        /// <summary>
        /// ProductDesignId is non-nullable, so every operation row carries a design reference, and
        /// a value left unset is stored as 0.
        /// </summary>
        [SugarColumn(ColumnName = "ProductDesignId")]
        public long ProductDesignId { get; set; }

        /// <summary>
        /// Seq is nullable, so when ordering by it, rows with no sequence sort first or last
        /// depending on the database.
        /// </summary>
        [SugarColumn(ColumnName = "Seq", IsNullable = true)]
        public int? Seq { get; set; }

        [SugarColumn(ColumnName = "OpName", Length = 128, IsNullable = true)]
        public string OpName { get; set; }

        [SugarColumn(ColumnName = "OpCode", Length = 64, IsNullable = true)]
        public string OpCode { get; set; }

        /// <summary>
        /// 对应首行UDF01/UDF02
        /// </summary>
        [SugarColumn(ColumnName = "ParentOpCode", Length = 64, IsNullable = true)]
        public string ParentOpCode { get; set; }

        /// <summary>
        /// 是否关键工序 1=是
        /// </summary>
        [SugarColumn(ColumnName = "IsKeyProcess", IsNullable = true)]
        public int? IsKeyProcess { get; set; }

        [SugarColumn(ColumnName = "ProductionLine", Length = 128, IsNullable = true)]
        public string ProductionLine { get; set; }

        /// <summary>
        /// 关键工序报告：1=是，0或空=否
        /// </summary>
        [SugarColumn(ColumnName = "IsReport", IsNullable = true)]
        public int? IsReport { get; set; }

        [SugarColumn(ColumnName = "RouteCode", Length = 64, IsNullable = true)]
        public string RouteCode { get; set; }
    }
}
