/*
 * Serves a paged, filterable and sortable list of item master records for a shared item picker.
 * Query-string input narrows rows by item number and description, picks one sort column, and
 * projects each row to a flat output before paging.
 */
using Admin.NET.Plugin.DradaVo.Entity.S0.Sales;
using Microsoft.AspNetCore.Authorization;

namespace Admin.NET.Plugin.DradaVo.Universal;

/// <summary>
/// 通用-物料选择服务(支持 WMS/MES 等前端复用的物料选择弹窗)
/// </summary>
[ApiDescriptionSettings(Order = 279, Description = "通用-物料选择")]
[Route("api/Universal")]
[AllowAnonymous]
[NonUnify]
public class UniversalItemService : IDynamicApiController, ITransient
{
    private readonly SqlSugarRepository<AdoS0ItemMaster> _itemRep;

    public UniversalItemService(SqlSugarRepository<AdoS0ItemMaster> itemRep)
    {
        _itemRep = itemRep;
    }

    [DisplayName("获取物料选择列表")]
    [HttpGet("item/page")]
    public async Task<object> GetItemPage([FromQuery] UniversalItemPageInput input)
    {
        // Each filter applies only when its input is non-blank; it does a substring match on the
        // trimmed value, and when both are given a row must match both.
        var query = _itemRep.AsQueryable()
            .WhereIF(!string.IsNullOrWhiteSpace(input.ItemNum), u => u.ItemNum.Contains(input.ItemNum.Trim()))
            .WhereIF(!string.IsNullOrWhiteSpace(input.Descr), u => u.Descr.Contains(input.Descr.Trim()));

        // Only "desc", in any case, sorts descending; null or any other value sorts ascending.
        var isDesc = string.Equals(input.SortOrder, "desc", StringComparison.OrdinalIgnoreCase);
        // A field name is matched after lowercasing, so "Descr" with "DESC" sorts by description
        // descending; a null or unknown field sorts by item number.
        query = (input.SortField?.ToLower() switch
        {
            "descr" => isDesc ? query.OrderByDescending(u => u.Descr) : query.OrderBy(u => u.Descr),
            "descr1" => isDesc ? query.OrderByDescending(u => u.Descr1) : query.OrderBy(u => u.Descr1),
            "um" => isDesc ? query.OrderByDescending(u => u.UM) : query.OrderBy(u => u.UM),
            "location" => isDesc ? query.OrderByDescending(u => u.Location) : query.OrderBy(u => u.Location),
            "rev" => isDesc ? query.OrderByDescending(u => u.Rev) : query.OrderBy(u => u.Rev),
            "drawing" => isDesc ? query.OrderByDescending(u => u.Drawing) : query.OrderBy(u => u.Drawing),
            _ => isDesc ? query.OrderByDescending(u => u.ItemNum) : query.OrderBy(u => u.ItemNum),
        });

        // The numeric Id is sent as a string; ToPagedListAsync returns one page and the total
        // count of matching rows.
        var result = await query.Select(u => new UniversalItemOutput
        {
            RecId = u.Id.ToString(),
            ItemNum = u.ItemNum,
            Descr = u.Descr,
            Descr1 = u.Descr1,
            Um = u.UM,
            Location = u.Location,
            Rev = u.Rev,
            Drawing = u.Drawing,
        }).ToPagedListAsync(input.Page, input.PageSize);

        // Page and PageSize are returned as the caller sent them.
        return new
        {
            Total = result.Total,
            Page = input.Page,
            PageSize = input.PageSize,
            Items = result.Items,
        };
    }
}
