/*
 * Maps one shelf row to ado_s0_wh_location_shelf_master through SqlSugar, placing a shelf code
 * under a location code within a domain. The unique index covers DomainCode, Location and
 * InvShelf, so shelf A1 can exist under two locations in the same domain but only once under each.
 * The shelf refers to its location by code string rather than by ID. Because AdoS0LocationMaster
 * is unique on DomainCode and Location, that pair here matches at most one location row. Unlike
 * that class, this one has no IsActive column.
 */
using SqlSugar;

namespace Admin.NET.Plugin.DradaVo.Entity.S0.Warehouse;

/// <summary>
/// 货架主数据（复刻 LocationShelfMaster）
/// </summary>
[SugarTable("ado_s0_wh_location_shelf_master", "货架主数据（复刻 LocationShelfMaster）")]
[SugarIndex("uk_ado_s0_wh_shelf_domain_loc_shelf", nameof(DomainCode), OrderByType.Asc, nameof(Location), OrderByType.Asc, nameof(InvShelf), OrderByType.Asc, IsUnique = true)]
public class AdoS0LocationShelfMaster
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
    /// 所属库位编码
    /// </summary>
    [SugarColumn(ColumnName = "location", ColumnDescription = "所属库位编码", Length = 100)]
    public string Location { get; set; } = string.Empty;

    /// <summary>
    /// 货架编码
    /// </summary>
    [SugarColumn(ColumnName = "inv_shelf", ColumnDescription = "货架编码", Length = 100)]
    public string InvShelf { get; set; } = string.Empty;

    /// <summary>
    /// 货架说明
    /// </summary>
    [SugarColumn(ColumnName = "descr", ColumnDescription = "货架说明", Length = 255, IsNullable = true)]
    public string? Descr { get; set; }

    /// <summary>
    /// 区域
    /// </summary>
    [SugarColumn(ColumnName = "area", ColumnDescription = "区域", Length = 100, IsNullable = true)]
    public string? Area { get; set; }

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
    /// This property is unmapped. The stored Location holds only the code, so a description for it
    /// has to be fetched from the location table and set here by the caller.
    /// </summary>
    [SugarColumn(IsIgnore = true)]
    public string? LocationDescr { get; set; }

    /// <summary>
    /// This property is also unmapped, so SqlSugar neither writes nor reads it, and it stays null
    /// unless assigned after the query.
    /// </summary>
    [SugarColumn(IsIgnore = true)]
    public string? KwhjName { get; set; }
}
