/*
 * Maps one supplier master row to ado_s0_supply_supp_master through SqlSugar. It holds the
 * supplier code, short name, payment, currency and tax settings, and two pairs of reconciliation
 * day bounds. The unique index on FactoryRefId and Supp lets one supplier code appear in several
 * factories but only once per factory: code S01 may exist for factory 1 and for factory 2, but the
 * database rejects a second S01 row for factory 1. Supp defaults to an empty string, so two rows
 * saved for the same factory without a code collide on that index. The Id property maps to the
 * rec_id column.
 */
using SqlSugar;

namespace Admin.NET.Plugin.DradaVo.Entity.S0.Supply;

/// <summary>
/// 供应商主数据（复刻 SuppMaster）
/// </summary>
[SugarTable("ado_s0_supply_supp_master", "供应商主数据（复刻 SuppMaster）")]
[SugarIndex("uk_ado_s0_supply_supp_master_factory_supp", nameof(FactoryRefId), OrderByType.Asc, nameof(Supp), OrderByType.Asc, IsUnique = true)]
public class AdoS0SuppMaster
{
    /// <summary>
    /// 主键
    /// </summary>
    [SugarColumn(ColumnName = "rec_id", ColumnDescription = "主键", IsPrimaryKey = true, IsIdentity = true, ColumnDataType = "bigint")]
    public long Id { get; set; }

    /// <summary>
    /// 关联公司 ID
    /// </summary>
    [SugarColumn(ColumnName = "company_ref_id", ColumnDescription = "关联公司 ID", ColumnDataType = "bigint")]
    public long CompanyRefId { get; set; }

    /// <summary>
    /// 关联工厂 ID
    /// </summary>
    [SugarColumn(ColumnName = "factory_ref_id", ColumnDescription = "关联工厂 ID", ColumnDataType = "bigint")]
    public long FactoryRefId { get; set; }

    /// <summary>
    /// 工厂域编码
    /// </summary>
    [SugarColumn(ColumnName = "domain_code", ColumnDescription = "工厂域编码", Length = 50, IsNullable = true)]
    public string? DomainCode { get; set; }

    /// <summary>
    /// 供应商编码
    /// </summary>
    [SugarColumn(ColumnName = "supp", ColumnDescription = "供应商编码", Length = 100)]
    public string Supp { get; set; } = string.Empty;

    /// <summary>
    /// 简称
    /// </summary>
    [SugarColumn(ColumnName = "sort_name", ColumnDescription = "简称", Length = 200, IsNullable = true)]
    public string? SortName { get; set; }

    /// <summary>
    /// 供应商库位
    /// </summary>
    [SugarColumn(ColumnName = "pur_contact", ColumnDescription = "供应商库位", Length = 100, IsNullable = true)]
    public string? PurContact { get; set; }

    /// <summary>
    /// 支付方式
    /// </summary>
    [SugarColumn(ColumnName = "cr_terms", ColumnDescription = "支付方式", Length = 50, IsNullable = true)]
    public string? CrTerms { get; set; }

    /// <summary>
    /// 币别
    /// </summary>
    [SugarColumn(ColumnName = "curr", ColumnDescription = "币别", Length = 20, IsNullable = true)]
    public string? Curr { get; set; }

    /// <summary>
    /// 供应商类型
    /// </summary>
    [SugarColumn(ColumnName = "type", ColumnDescription = "供应商类型", Length = 50, IsNullable = true)]
    public string? Type { get; set; }

    /// <summary>
    /// 含税
    /// </summary>
    [SugarColumn(ColumnName = "tax_in", ColumnDescription = "含税", ColumnDataType = "boolean")]
    public bool TaxIn { get; set; } = true;

    /// <summary>
    /// 税类型
    /// </summary>
    [SugarColumn(ColumnName = "tax_class", ColumnDescription = "税类型", Length = 50, IsNullable = true)]
    public string? TaxClass { get; set; }

    /// <summary>
    /// 对账周期1开始
    /// </summary>
    [SugarColumn(ColumnName = "ap_start_day1", ColumnDescription = "对账周期1开始", IsNullable = true)]
    public int? APStartDay1 { get; set; }

    /// <summary>
    /// 对账周期1结束
    /// </summary>
    [SugarColumn(ColumnName = "ap_end_day1", ColumnDescription = "对账周期1结束", IsNullable = true)]
    public int? APEndDay1 { get; set; }

    /// <summary>
    /// 对账周期2开始
    /// </summary>
    [SugarColumn(ColumnName = "ap_start_day2", ColumnDescription = "对账周期2开始", IsNullable = true)]
    public int? APStartDay2 { get; set; }

    /// <summary>
    /// 对账周期2结束
    /// </summary>
    [SugarColumn(ColumnName = "ap_end_day2", ColumnDescription = "对账周期2结束", IsNullable = true)]
    public int? APEndDay2 { get; set; }

    /// <summary>
    /// 是否启用
    /// </summary>
    [SugarColumn(ColumnName = "is_active", ColumnDescription = "是否启用", ColumnDataType = "boolean")]
    public bool IsActive { get; set; } = true;

    /// <summary>
    /// 备注
    /// </summary>
    [SugarColumn(ColumnName = "remark", ColumnDescription = "备注", Length = 1000, IsNullable = true)]
    public string? Remark { get; set; }

    /// <summary>
    /// 创建时间
    /// </summary>
    [SugarColumn(ColumnName = "create_time", ColumnDescription = "创建时间")]
    public DateTime CreateTime { get; set; } = DateTime.Now;

    /// <summary>
    /// 创建人
    /// </summary>
    [SugarColumn(ColumnName = "create_user", ColumnDescription = "创建人", Length = 100, IsNullable = true)]
    public string? CreateUser { get; set; }

    /// <summary>
    /// 更新人
    /// </summary>
    [SugarColumn(ColumnName = "update_user", ColumnDescription = "更新人", Length = 100, IsNullable = true)]
    public string? UpdateUser { get; set; }

    /// <summary>
    /// 更新时间
    /// </summary>
    [SugarColumn(ColumnName = "update_time", ColumnDescription = "更新时间", IsNullable = true)]
    public DateTime? UpdateTime { get; set; }

    #region 列表/编辑展示用（非表列）

    /// <summary>
    /// This property is not mapped to any column, so it is null after every load and dropped on
    /// every save. The caller must set it after querying.
    /// </summary>
    [SugarColumn(IsIgnore = true)]
    public string? LocationName { get; set; }

    /// <summary>
    /// This text sits beside the nullable int APStartDay1, but nothing in the class converts
    /// between the two. Changing one leaves the other as it was, and only the int is saved.
    /// </summary>
    [SugarColumn(IsIgnore = true)]
    public string? APStartDay1Text { get; set; }

    /// <summary>
    /// The same pattern applies to APEndDay1: the int column is what gets stored. The class does
    /// not fill this text from it, whether the int is set or null.
    /// </summary>
    [SugarColumn(IsIgnore = true)]
    public string? APEndDay1Text { get; set; }

    /// <summary>
    /// This pairs with APStartDay2. As with the first period, the int is the stored value, and any
    /// text put here is lost once the record is saved and reloaded.
    /// </summary>
    [SugarColumn(IsIgnore = true)]
    public string? APStartDay2Text { get; set; }

    /// <summary>
    /// This is the last of the four unmapped text fields, and each matches one of the day columns
    /// by name only. SqlSugar ignores all four on insert, update and select.
    /// </summary>
    [SugarColumn(IsIgnore = true)]
    public string? APEndDay2Text { get; set; }

    #endregion
}
