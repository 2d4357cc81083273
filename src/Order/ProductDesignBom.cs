/*
 * Maps ado_product_design_bom, one row per material line in a product design's bill of materials;
 * each line is tied to its ProductDesign by ProductDesignId and nested under another line through
 * ParentBomId.
 */
using Admin.NET.Core;
using SqlSugar;

namespace Admin.NET.Plugin.DradaVo.Order
{
    /// <summary>
    /// 产品设计BOM明细
    /// </summary>
    [SugarTable("ado_product_design_bom", "产品设计BOM明细")]
    public class ProductDesignBom
    {
        /// <summary>
        /// Like ProductDesign.Id, this key is not generated by the database, so a parent line's Id
        /// is known in the application and can be copied into the ParentBomId of its child lines.
        /// </summary>
        [SugarColumn(ColumnName = "Id", IsPrimaryKey = true, IsIdentity = false)]
        public long Id { get; set; }

        [SugarColumn(ColumnName = "ProductDesignId")]
        public long ProductDesignId { get; set; }

        /// <summary>
        /// 父物料ID（0=顶层）
        /// </summary>
        [SugarColumn(ColumnName = "ParentBomId", IsNullable = true)]
        public long? ParentBomId { get; set; }

        [SugarColumn(ColumnName = "Seq", IsNullable = true)]
        public int? Seq { get; set; }

        [SugarColumn(ColumnName = "ItemNum", Length = 64, IsNullable = true)]
        public string ItemNum { get; set; }

        [SugarColumn(ColumnName = "ItemName", Length = 256, IsNullable = true)]
        public string ItemName { get; set; }

        [SugarColumn(ColumnName = "ProcessCode", Length = 64, IsNullable = true)]
        public string ProcessCode { get; set; }

        [SugarColumn(ColumnName = "Qty", IsNullable = true)]
        public decimal? Qty { get; set; }

        /// <summary>
        /// FixedLossQty is kept as its own nullable decimal next to Qty; this class does not
        /// combine the two.
        /// </summary>
        [SugarColumn(ColumnName = "FixedLossQty", IsNullable = true)]
        public decimal? FixedLossQty { get; set; }

        /// <summary>
        /// 批号组
        /// </summary>
        [SugarColumn(ColumnName = "BatchNo", Length = 64, IsNullable = true)]
        public string BatchNo { get; set; }
    }
}
