/*
 * Maps one document-number type row to ado_s0_wh_nbr_type_master through SqlSugar, giving each
 * type code a department, class and description within a domain. The unique index on DomainCode
 * and NbrType uses the same key that AdoS0NbrControl indexes. Each domain and type pair therefore
 * has at most one row in each table, and the two can be matched one to one on those columns.
 * DomainCode and NbrType default to empty strings, so a second row saved without setting either
 * collides with the first in the same domain. IsActive starts as true, and CreateTime takes the
 * clock time when the object is constructed, not when it is saved.
 */
using SqlSugar;

namespace Admin.NET.Plugin.DradaVo.Entity.S0.Warehouse;

/// <summary>
/// 单号类型主数据（复刻 NbrTypeMaster）
/// </summary>
[SugarTable("ado_s0_wh_nbr_type_master", "单号类型主数据（复刻 NbrTypeMaster）")]
[SugarIndex("uk_ado_s0_wh_nbt_domain_nbrtype", nameof(DomainCode), OrderByType.Asc, nameof(NbrType), OrderByType.Asc, IsUnique = true)]
public class AdoS0NbrTypeMaster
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
    [SugarColumn(ColumnName = "domain_code", ColumnDescription = "工厂域编码", Length = 50)]
    public string DomainCode { get; set; } = string.Empty;

    /// <summary>
    /// 单号类型编码
    /// </summary>
    [SugarColumn(ColumnName = "nbr_type", ColumnDescription = "单号类型编码", Length = 100)]
    public string NbrType { get; set; } = string.Empty;

    /// <summary>
    /// 部门编码
    /// </summary>
    [SugarColumn(ColumnName = "dept", ColumnDescription = "部门编码", Length = 100, IsNullable = true)]
    public string? Dept { get; set; }

    /// <summary>
    /// 单号分类
    /// </summary>
    [SugarColumn(ColumnName = "nbr_class", ColumnDescription = "单号分类", Length = 50, IsNullable = true)]
    public string? NbrClass { get; set; }

    /// <summary>
    /// 类型描述
    /// </summary>
    [SugarColumn(ColumnName = "descr1", ColumnDescription = "类型描述", Length = 255, IsNullable = true)]
    public string? Descr1 { get; set; }

    /// <summary>
    /// 是否启用
    /// </summary>
    [SugarColumn(ColumnName = "is_active", ColumnDescription = "是否启用", ColumnDataType = "boolean")]
    public bool IsActive { get; set; } = true;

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

    /// <summary>
    /// This property is unmapped. Dept stores only the department code, so SqlSugar leaves this
    /// description null and the caller must fill it after loading.
    /// </summary>
    [SugarColumn(IsIgnore = true)]
    public string? DeptDescr { get; set; }
}
