/*
 * Produces the enabled dictionary items for the S0 dictionary types. Each item is linked to its
 * type by taking type ids from a fresh S0DictTypeSeedData list rather than repeating the numbers.
 * Every item is built through the D helper with one shared fixed creation time and an id drawn
 * from one running counter, so each item gets the same id on every run.
 */
using Admin.NET.Core;

namespace Admin.NET.Plugin.DradaVo;

/// <summary>
/// S0 字典项种子数据
/// 覆盖物料类型 / 计划类别 / 库存类型 / 特殊需求 / 物料属性 / 客户类型 / 币种 / 禁用状态 / 单据状态 / 支付方式 / 税类型
/// </summary>
[IncreSeed]
public class S0DictDataSeedData : ISqlSugarEntitySeedData<SysDictData>
{
    public IEnumerable<SysDictData> HasData()
    {
        var ct = DateTime.Parse("2022-02-10 00:00:00");
        // Types are read by position, so the index mapping below depends on the order of the type
        // array; inserting or reordering a type there would attach items to the wrong type. Index
        // 11, the supply category type, is not read and gets no items here.
        var types = new S0DictTypeSeedData().HasData().ToList();
        var tMatType = types[0].Id;
        var tPlCat = types[1].Id;
        var tStockType = types[2].Id;
        var tSpecReq = types[3].Id;
        var tMatAttr = types[4].Id;
        var tCustType = types[5].Id;
        var tCurrency = types[6].Id;
        var tForbidStatus = types[7].Id;
        var tDocStatus = types[8].Id;
        var tCrTerms = types[9].Id;
        var tTaxClass = types[10].Id;

        // Postfix increment hands out the current value and then advances it, so the first item
        // gets 1329900100001 and the 44 items run through 1329900100044; adding an item in the
        // middle shifts the id of every later item.
        var seed = 1329900100001L;
        // Order numbers restart at 100 within each type. The same value string, such as purchase,
        // can appear under different types because each item is tied to its own type id.
        return new[]
        {
            // 物料类型
            D(seed++, tMatType, "原材料", "raw", 100, ct),
            D(seed++, tMatType, "半成品", "semi", 101, ct),
            D(seed++, tMatType, "成品", "finished", 102, ct),
            D(seed++, tMatType, "辅料", "aux", 103, ct),
            D(seed++, tMatType, "工装夹具", "fixture", 104, ct),
            D(seed++, tMatType, "包装件", "packaging", 105, ct),
            // 计划类别
            D(seed++, tPlCat, "采购件", "purchase", 100, ct),
            D(seed++, tPlCat, "自制件", "manufacture", 101, ct),
            D(seed++, tPlCat, "委外件", "outsource", 102, ct),
            // 库存类型
            D(seed++, tStockType, "正常库存", "normal", 100, ct),
            D(seed++, tStockType, "待检库存", "inspection", 101, ct),
            D(seed++, tStockType, "寄售库存", "consigned", 102, ct),
            D(seed++, tStockType, "安全库存", "safety", 103, ct),
            // 特殊需求
            D(seed++, tSpecReq, "常规", "common", 100, ct),
            D(seed++, tSpecReq, "加急", "urgent", 101, ct),
            D(seed++, tSpecReq, "出口", "export", 102, ct),
            D(seed++, tSpecReq, "定制", "custom", 103, ct),
            // 物料属性
            D(seed++, tMatAttr, "标准件", "standard", 100, ct),
            D(seed++, tMatAttr, "采购件", "purchase", 101, ct),
            D(seed++, tMatAttr, "自制件", "manufacture", 102, ct),
            D(seed++, tMatAttr, "委外件", "outsource", 103, ct),
            // 客户类型
            D(seed++, tCustType, "内销", "domestic", 100, ct),
            D(seed++, tCustType, "外销", "overseas", 101, ct),
            D(seed++, tCustType, "经销", "dealer", 102, ct),
            // 币种
            D(seed++, tCurrency, "CNY", "CNY", 100, ct),
            D(seed++, tCurrency, "USD", "USD", 101, ct),
            D(seed++, tCurrency, "EUR", "EUR", 102, ct),
            D(seed++, tCurrency, "JPY", "JPY", 103, ct),
            D(seed++, tCurrency, "HKD", "HKD", 104, ct),
            // 禁用状态
            D(seed++, tForbidStatus, "正常", "normal", 100, ct),
            D(seed++, tForbidStatus, "禁用", "forbidden", 101, ct),
            // 文档状态
            D(seed++, tDocStatus, "草稿", "draft", 100, ct),
            D(seed++, tDocStatus, "已发布", "released", 101, ct),
            D(seed++, tDocStatus, "已作废", "obsolete", 102, ct),
            // 支付方式
            D(seed++, tCrTerms, "现金", "CASH", 100, ct),
            D(seed++, tCrTerms, "款到发货", "PREPAID", 101, ct),
            D(seed++, tCrTerms, "月结 15 天", "NET15", 102, ct),
            D(seed++, tCrTerms, "月结 30 天", "NET30", 103, ct),
            D(seed++, tCrTerms, "月结 60 天", "NET60", 104, ct),
            // 税类型
            D(seed++, tTaxClass, "增值税专票 13%", "vat_13", 100, ct),
            D(seed++, tTaxClass, "增值税专票 9%", "vat_9", 101, ct),
            D(seed++, tTaxClass, "增值税专票 6%", "vat_6", 102, ct),
            D(seed++, tTaxClass, "增值税普票", "vat_normal", 103, ct),
            D(seed++, tTaxClass, "免税", "exempt", 104, ct),
        };
    }

    /// <summary>
    /// Builds one item as enabled with the given creation time and leaves every other field at its
    /// default.
    /// </summary>
    private static SysDictData D(long id, long typeId, string label, string value, int order, DateTime ct)
    {
        return new SysDictData
        {
            Id = id,
            DictTypeId = typeId,
            Label = label,
            Value = value,
            OrderNo = order,
            Status = StatusEnum.Enable,
            CreateTime = ct,
        };
    }
}
