/*
 * Declares the twelve S0 dictionary types with fixed ids, codes and order numbers, all marked as
 * non-system and enabled, and all sharing one fixed creation time. S0DictDataSeedData calls this
 * HasData and reads the returned ids by array position, so the array order is part of the contract
 * between the two seeders.
 */
using Admin.NET.Core;

namespace Admin.NET.Plugin.DradaVo;

/// <summary>
/// S0 字典类型种子数据
/// 仅新增 S0 业务字典类型，不修改底座字典（IncreSeeder 零侵入）
/// </summary>
[IncreSeed]
public class S0DictTypeSeedData : ISqlSugarEntitySeedData<SysDictType>
{
    public IEnumerable<SysDictType> HasData()
    {
        // This is the same fixed timestamp the item and organization seeders parse, so every row
        // the three seeders produce carries one creation time.
        var ct = DateTime.Parse("2022-02-10 00:00:00");
        // Ids run from 1329900001001 to 1329900001012 and OrderNo from 500 to 511, both in step
        // with array position. A new type belongs at the end so that the item seeder's lookups at
        // positions 0 to 10 stay on their types. The last entry, s0_supply_category, has no items
        // in the item seeder.
        return new[]
        {
            new SysDictType { Id = 1329900001001L, Name = "S0-物料类型", Code = "s0_material_type", SysFlag = YesNoEnum.N, OrderNo = 500, Remark = "S0 物料类型（raw/semi/finished 等）", Status = StatusEnum.Enable, CreateTime = ct },
            new SysDictType { Id = 1329900001002L, Name = "S0-计划类别", Code = "s0_pl_category", SysFlag = YesNoEnum.N, OrderNo = 501, Remark = "S0 计划类别（采购/自制/委外）", Status = StatusEnum.Enable, CreateTime = ct },
            new SysDictType { Id = 1329900001003L, Name = "S0-库存类型", Code = "s0_stock_type", SysFlag = YesNoEnum.N, OrderNo = 502, Remark = "S0 库存类型", Status = StatusEnum.Enable, CreateTime = ct },
            new SysDictType { Id = 1329900001004L, Name = "S0-特殊需求类型", Code = "s0_special_req_type", SysFlag = YesNoEnum.N, OrderNo = 503, Remark = "S0 特殊需求类型", Status = StatusEnum.Enable, CreateTime = ct },
            new SysDictType { Id = 1329900001005L, Name = "S0-物料属性", Code = "s0_material_attribute", SysFlag = YesNoEnum.N, OrderNo = 504, Remark = "S0 物料属性", Status = StatusEnum.Enable, CreateTime = ct },
            new SysDictType { Id = 1329900001006L, Name = "S0-客户类型", Code = "s0_customer_type", SysFlag = YesNoEnum.N, OrderNo = 505, Remark = "S0 客户类型", Status = StatusEnum.Enable, CreateTime = ct },
            new SysDictType { Id = 1329900001007L, Name = "S0-币种", Code = "s0_currency", SysFlag = YesNoEnum.N, OrderNo = 506, Remark = "S0 币种", Status = StatusEnum.Enable, CreateTime = ct },
            new SysDictType { Id = 1329900001008L, Name = "S0-禁用状态", Code = "s0_forbid_status", SysFlag = YesNoEnum.N, OrderNo = 507, Remark = "S0 禁用状态", Status = StatusEnum.Enable, CreateTime = ct },
            new SysDictType { Id = 1329900001009L, Name = "S0-文档状态", Code = "s0_doc_status", SysFlag = YesNoEnum.N, OrderNo = 508, Remark = "S0 BOM/工艺/SOP 文档状态", Status = StatusEnum.Enable, CreateTime = ct },
            new SysDictType { Id = 1329900001010L, Name = "S0-支付方式", Code = "s0_cr_terms", SysFlag = YesNoEnum.N, OrderNo = 509, Remark = "S0 供应商/客户支付方式（CrTerms）", Status = StatusEnum.Enable, CreateTime = ct },
            new SysDictType { Id = 1329900001011L, Name = "S0-税类型", Code = "s0_tax_class", SysFlag = YesNoEnum.N, OrderNo = 510, Remark = "S0 税类型（TaxClass）", Status = StatusEnum.Enable, CreateTime = ct },
            new SysDictType { Id = 1329900001012L, Name = "S0-供应类别", Code = "s0_supply_category", SysFlag = YesNoEnum.N, OrderNo = 511, Remark = "S0 货源清单供应类别（SupplierType）", Status = StatusEnum.Enable, CreateTime = ct },
        };
    }
}
