/*
 * Exposes HTTP endpoints to list, read, create, update and delete item-operation condition rows
 * whose code type is PrevProcess. Listing filters and pages the rows of one domain, then adds item
 * descriptions from the item master and operation names from the generalized code master, looking
 * up only the values on the current page. Create and update always set the code type to
 * PrevProcess. Read, update and delete find a row by id alone, without checking its domain or code
 * type.
 */
using Admin.NET.Core;
using Admin.NET.Plugin.DradaVo.Dto.S0.Manufacturing;
using Admin.NET.Plugin.DradaVo.Entity.S0.Manufacturing;
using Admin.NET.Plugin.DradaVo.Entity.S0.Sales;
using Admin.NET.Plugin.DradaVo.Infrastructure;
using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Mvc;
using SqlSugar;

namespace Admin.NET.Plugin.DradaVo.Controllers.S0.Manufacturing;

/// <summary>S0 生产 — 预制件元素（CodeType=PrevProcess）。</summary>
[ApiController]
[Route("api/s0/manufacturing/preprocess-elements")]
[NonUnify]
public class AdoS0MfgPreprocessElementsController : ControllerBase
{
    private readonly SqlSugarRepository<AdoS0ItemOpCondition> _rep;
    private readonly SqlSugarRepository<AdoS0ItemMaster> _itemRep;
    private readonly SqlSugarRepository<AdoS0GeneralizedCodeMaster> _codeRep;

    public AdoS0MfgPreprocessElementsController(
        SqlSugarRepository<AdoS0ItemOpCondition> rep,
        SqlSugarRepository<AdoS0ItemMaster> itemRep,
        SqlSugarRepository<AdoS0GeneralizedCodeMaster> codeRep)
    {
        _rep = rep;
        _itemRep = itemRep;
        _codeRep = codeRep;
    }

    [HttpGet]
    public async Task<IActionResult> GetPagedAsync([FromQuery] AdoS0MfgPreprocessElementQueryDto q)
    {
        var (pageIndex, pageSize) = PagingGuard.Normalize(q.EffectivePage, q.PageSize);
        // The domain comes from FactoryRefId, but a non-blank "domain" query parameter overrides
        // it; for example, FactoryRefId=5 with ?domain=A gives "A".
        var domain = (q.FactoryRefId?.ToString() ?? "").Trim();
        if (HttpContext.Request.Query.TryGetValue("domain", out var queryDomain) && !string.IsNullOrWhiteSpace(queryDomain))
            domain = queryDomain.ToString().Trim();
        // With no domain, an empty page is returned and no query runs, so rows are never read
        // without a domain filter.
        if (string.IsNullOrWhiteSpace(domain))
            return Ok(new { total = 0, pageIndex, pageSize, items = Array.Empty<object>() });

        var mainNums = new List<string>();
        if (!string.IsNullOrWhiteSpace(q.MaterialCode))
            mainNums.Add(q.MaterialCode.Trim());

        // Every text filter is a substring match, and the nullable columns are null-checked before
        // Contains.
        var query = _rep.AsQueryable()
            .Where(x => x.Domain == domain && x.CodeType == "PrevProcess")
            .WhereIF(!string.IsNullOrWhiteSpace(q.MaterialCode), x => x.ItemNum.Contains(q.MaterialCode!))
            .WhereIF(!string.IsNullOrWhiteSpace(q.ElementCode), x => (x.ItemCode != null && x.ItemCode.Contains(q.ElementCode!)))
            .WhereIF(!string.IsNullOrWhiteSpace(q.Keyword), x =>
                x.ItemNum.Contains(q.Keyword!)
                || (x.Op != null && x.Op.Contains(q.Keyword!))
                || (x.ItemCode != null && x.ItemCode.Contains(q.Keyword!))
                || (x.Descr != null && x.Descr.Contains(q.Keyword!)));

        // The total is counted with the same filters before paging is applied.
        var total = await query.CountAsync();
        // Rows are sorted by last update, falling back to creation time. The page index is
        // 1-based, so page 3 with size 20 skips 40 rows.
        var items = await query
            .OrderByDescending(x => x.UpdateTime ?? x.CreateTime)
            .Skip((pageIndex - 1) * pageSize)
            .Take(pageSize)
            .ToListAsync();

        // Item descriptions are fetched only for the distinct item numbers on this page, in a
        // single query.
        var distinctItemNums = items.Select(x => x.ItemNum).Distinct().ToList();
        var itemRows = await _itemRep.AsQueryable()
            .Where(m => m.DomainCode == domain && distinctItemNums.Contains(m.ItemNum))
            .Select(m => new { m.ItemNum, m.Descr })
            .ToListAsync();
        var itemDescrMap = itemRows.ToDictionary(x => x.ItemNum, x => x.Descr);

        // Blank operation codes are dropped before the lookup, so Cast<string> sees no nulls.
        var opVals = items.Select(x => x.Op).Where(x => !string.IsNullOrWhiteSpace(x)).Distinct().Cast<string>().ToList();
        var opRows = await _codeRep.AsQueryable()
            .Where(x => x.Domain == domain && x.FldName == "PrevProcessOp" && opVals.Contains(x.Val))
            .Select(x => new { x.Val, x.Comments })
            .ToListAsync();
        // A null comment becomes an empty operation name.
        var opDescrMap = opRows.ToDictionary(x => x.Val, x => x.Comments ?? "");

        var resultItems = items.Select(x =>
        {
            // A row with no matching item or operation gets an empty name instead of failing.
            var hasItem = itemDescrMap.TryGetValue(x.ItemNum, out var itemDescr);
            opDescrMap.TryGetValue(x.Op ?? "", out var opDescr);
            return new
            {
                id = x.Id,
                materialCode = x.ItemNum,
                materialName = hasItem ? itemDescr : "",
                opCode = x.Op,
                opName = opDescr ?? "",
                elementCode = x.ItemCode,
                descr = x.Descr,
                isMain = x.IsMain,
                codeType = x.CodeType,
                domain = x.Domain,
                createUser = x.CreateUser,
                createTime = x.CreateTime,
                updateUser = x.UpdateUser,
                updateTime = x.UpdateTime
            };
        }).ToList();

        return Ok(new
        {
            total,
            pageIndex,
            pageSize,
            items = resultItems
        });
    }

    [HttpGet("{id:long}")]
    public async Task<IActionResult> GetAsync(long id)
    {
        // The stored entity is returned as is, without the names that the list adds.
        var row = await _rep.GetByIdAsync(id);
        return row == null ? NotFound() : Ok(row);
    }

    [HttpPost]
    public async Task<IActionResult> CreateAsync([FromBody] AdoS0ItemOpConditionUpsertDto dto)
    {
        // CreateUser falls back to UpdateUser, and CreateTime falls back to UpdateTime and then to
        // the current time.
        var now = DateTime.Now;
        var entity = new AdoS0ItemOpCondition
        {
            Domain = dto.Domain.Trim(),
            CodeType = "PrevProcess",
            ItemNum = dto.ItemNum.Trim(),
            Op = dto.Op,
            Line = dto.Line,
            Typed = dto.Typed,
            ItemCode = dto.ItemCode,
            Descr = dto.Descr,
            IsMain = dto.IsMain,
            CreateUser = dto.CreateUser ?? dto.UpdateUser,
            CreateTime = dto.CreateTime ?? dto.UpdateTime ?? now,
            UpdateUser = dto.UpdateUser,
            UpdateTime = dto.UpdateTime
        };
        // The response is the local entity after the insert.
        await _rep.AsInsertable(entity).ExecuteReturnEntityAsync();
        return Ok(entity);
    }

    [HttpPut("{id:long}")]
    public async Task<IActionResult> UpdateAsync(long id, [FromBody] AdoS0ItemOpConditionUpsertDto dto)
    {
        var entity = await _rep.GetByIdAsync(id);
        if (entity == null) return NotFound();

        // Update replaces every editable field from the body but leaves CreateUser and CreateTime
        // unchanged, and UpdateTime defaults to now.
        entity.Domain = dto.Domain.Trim();
        entity.CodeType = "PrevProcess";
        entity.ItemNum = dto.ItemNum.Trim();
        entity.Op = dto.Op;
        entity.Line = dto.Line;
        entity.Typed = dto.Typed;
        entity.ItemCode = dto.ItemCode;
        entity.Descr = dto.Descr;
        entity.IsMain = dto.IsMain;
        entity.UpdateUser = dto.UpdateUser;
        entity.UpdateTime = dto.UpdateTime ?? DateTime.Now;
        await _rep.AsUpdateable(entity).ExecuteCommandAsync();
        return Ok(entity);
    }

    [HttpDelete("{id:long}")]
    public async Task<IActionResult> DeleteAsync(long id)
    {
        // The row is loaded first so that a missing id returns 404 instead of deleting nothing.
        var entity = await _rep.GetByIdAsync(id);
        if (entity == null) return NotFound();
        await _rep.DeleteAsync(entity);
        return Ok(new { message = "删除成功" });
    }
}
