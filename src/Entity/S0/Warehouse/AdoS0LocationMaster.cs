using SqlSugar;

namespace Admin.NET.Plugin.DradaVo.Entity.S0.Warehouse;

/// <summary>
/// 库位主数据（复刻 LocationMaster）
/// </summary>
[SugarTable("ado_s0_warehouse_location_master", "库位主数据（复刻 LocationMaster）")]
[SugarIndex("uk_ado_s0_wh_loc_domain_location", nameof(DomainCode), OrderByType.Asc, nameof(Location), OrderByType.Asc, IsUnique = true)]
public class AdoS0LocationMaster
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
    /// 库位编码
    /// </summary>
    [SugarColumn(ColumnName = "location", ColumnDescription = "库位编码", Length = 100)]
    public string Location { get; set; } = string.Empty;

    /// <summary>
    /// 库位说明
    /// </summary>
    [SugarColumn(ColumnName = "descr", ColumnDescription = "库位说明", Length = 255, IsNullable = true)]
    public string? Descr { get; set; }

    /// <summary>
    /// 货主/保管方
    /// </summary>
    [SugarColumn(ColumnName = "storer", ColumnDescription = "货主/保管方", Length = 100, IsNullable = true)]
    public string? Storer { get; set; }

    /// <summary>
    /// 库位类型
    /// </summary>
    [SugarColumn(ColumnName = "typed", ColumnDescription = "库位类型", Length = 50, IsNullable = true)]
    public string? Typed { get; set; }

    /// <summary>
    /// 物理地址
    /// </summary>
    [SugarColumn(ColumnName = "physical_address", ColumnDescription = "物理地址", Length = 500, IsNullable = true)]
    public string? PhysicalAddress { get; set; }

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
}
