/*
 * Maps ado_product_design, the header of a product design: contract and drawing references, the
 * design lead, planned and actual drawing dates, and the ordered product with its quantities and
 * required date, plus audit fields. Its BOM lines live in ProductDesignBom and its routing steps
 * in ProductDesignRouting. Both point back to this class's long Id through their ProductDesignId.
 * No IgnoreTable is set, so the framework's code-first setup may create this table from the
 * attributes.
 */
using Admin.NET.Core;
using SqlSugar;
using System;

namespace Admin.NET.Plugin.DradaVo.Order
{
    /// <summary>
    /// 产品设计主表
    /// </summary>
    [SugarTable("ado_product_design", "产品设计主表")]
    public class ProductDesign
    {
        /// <summary>
        /// Id is the primary key but not an identity column, so the database does not generate it
        /// and the value comes from the application. BOM and routing rows store it, so it has to be
        /// known before those child rows are written.
        /// </summary>
        [SugarColumn(ColumnName = "Id", IsPrimaryKey = true, IsIdentity = false)]
        public long Id { get; set; }

        /// <summary>
        /// 产品设计单号 = ContractNo-001
        /// </summary>
        [SugarColumn(ColumnName = "BillNo", Length = 64)]
        public string BillNo { get; set; } = string.Empty;

        /// <summary>
        /// 合同号
        /// </summary>
        [SugarColumn(ColumnName = "ContractNo", Length = 128, IsNullable = true)]
        public string ContractNo { get; set; }

        /// <summary>
        /// 产品类型：1=成品 2=半成品
        /// </summary>
        [SugarColumn(ColumnName = "ProductKind")]
        public int ProductKind { get; set; } = 1;

        /// <summary>
        /// 设计主导人账号
        /// </summary>
        [SugarColumn(ColumnName = "DesignLeadAccount", Length = 64, IsNullable = true)]
        public string DesignLeadAccount { get; set; }

        /// <summary>
        /// 设计主导人姓名
        /// </summary>
        [SugarColumn(ColumnName = "DesignLeadName", Length = 64, IsNullable = true)]
        public string DesignLeadName { get; set; }

        /// <summary>
        /// 图号
        /// </summary>
        [SugarColumn(ColumnName = "DrawingNo", Length = 128, IsNullable = true)]
        public string DrawingNo { get; set; }

        /// <summary>
        /// 绘图计划-开始时间
        /// </summary>
        [SugarColumn(ColumnName = "DrawingPlanStart", IsNullable = true)]
        public DateTime? DrawingPlanStart { get; set; }

        /// <summary>
        /// 绘图计划-结束时间
        /// </summary>
        [SugarColumn(ColumnName = "DrawingPlanEnd", IsNullable = true)]
        public DateTime? DrawingPlanEnd { get; set; }

        /// <summary>
        /// 绘图实际-开始时间
        /// </summary>
        [SugarColumn(ColumnName = "DrawingActualStart", IsNullable = true)]
        public DateTime? DrawingActualStart { get; set; }

        /// <summary>
        /// 绘图实际-结束时间
        /// </summary>
        [SugarColumn(ColumnName = "DrawingActualEnd", IsNullable = true)]
        public DateTime? DrawingActualEnd { get; set; }

        /// <summary>
        /// 申请人
        /// </summary>
        [SugarColumn(ColumnName = "Applicant", Length = 64, IsNullable = true)]
        public string Applicant { get; set; }

        /// <summary>
        /// 申请日期
        /// </summary>
        [SugarColumn(ColumnName = "ApplyDate", IsNullable = true)]
        public DateTime? ApplyDate { get; set; }

        /// <summary>
        /// 产品型号
        /// </summary>
        [SugarColumn(ColumnName = "ProductModel", Length = 128, IsNullable = true)]
        public string ProductModel { get; set; }

        /// <summary>
        /// 物料代码
        /// </summary>
        [SugarColumn(ColumnName = "ItemNum", Length = 64, IsNullable = true)]
        public string ItemNum { get; set; }

        /// <summary>
        /// 语言
        /// </summary>
        [SugarColumn(ColumnName = "Language", Length = 16, IsNullable = true)]
        public string Language { get; set; }

        /// <summary>
        /// 订单数量
        /// </summary>
        [SugarColumn(ColumnName = "Qty", IsNullable = true)]
        public decimal? Qty { get; set; }

        /// <summary>
        /// 需用日期
        /// </summary>
        [SugarColumn(ColumnName = "RequirementDate", IsNullable = true)]
        public DateTime? RequirementDate { get; set; }

        /// <summary>
        /// 样品数量
        /// </summary>
        [SugarColumn(ColumnName = "SampleQty", IsNullable = true)]
        public decimal? SampleQty { get; set; }

        /// <summary>
        /// 行备注
        /// </summary>
        [SugarColumn(ColumnName = "LineRemark", Length = 512, IsNullable = true)]
        public string LineRemark { get; set; }

        /// <summary>
        /// The audit and state columns below carry no doc comments; all are nullable, so a row can
        /// be saved before they are filled.
        /// </summary>
        [SugarColumn(ColumnName = "CreateUser", Length = 64, IsNullable = true)]
        public string CreateUser { get; set; }

        /// <summary>
        /// CreateTime and UpdateTime are nullable DateTime values that nothing in this class sets;
        /// they stay null unless the caller or a save hook fills them.
        /// </summary>
        [SugarColumn(ColumnName = "CreateTime", IsNullable = true)]
        public DateTime? CreateTime { get; set; }

        [SugarColumn(ColumnName = "UpdateUser", Length = 64, IsNullable = true)]
        public string UpdateUser { get; set; }

        [SugarColumn(ColumnName = "UpdateTime", IsNullable = true)]
        public DateTime? UpdateTime { get; set; }

        /// <summary>
        /// IsActive is an int? rather than a bool, so it can hold NULL as well as 0 or 1, and a
        /// query filtering on it has to decide how NULL counts.
        /// </summary>
        [SugarColumn(ColumnName = "IsActive", IsNullable = true)]
        public int? IsActive { get; set; }
    }
}
