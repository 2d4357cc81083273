/*
 * Serves HTTP endpoints for item operation condition records whose CodeType is "Prod", scoped by
 * domain. The paged list filters by domain and optional substring fields, counts all matches,
 * takes one page, then adds item descriptions from the item master and operation descriptions from
 * routing operation details. Create and update trim the domain and item number and write CodeType
 * "Prod", so these rows match the list filter. Single get, update and delete look records up by id
 * alone.
 */
using Admin.NET.Plugin.DradaVo.Dto.S0.Manufacturing;
using Admin.NET.Plugin.DradaVo.Entity.S0.Manufacturing;
using Admin.NET.Plugin.DradaVo.Entity.S0.Sales;
using Admin.NET.Plugin.DradaVo.Infrastructure;
using Admin.NET.Core;
using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Mvc;
using SqlSugar;

namespace Admin.NET.Plugin.DradaVo.Controllers.S0.Manufacturing;

/// <summary>
/// 物料制程元素维护 — CodeType 固定 Prod。
/// </summary>
[ApiController]
[Route("api/s0/manufacturing/material-process-elements")]
[NonUnify]
public class AdoS0MfgMaterialProcessElementsController(
    SqlSugarRepository<AdoS0ItemOpCondition> rep) : ControllerBase
{
    [HttpGet]
    public async Task<IActionResult> GetPagedAsync([FromQuery] AdoS0ItemOpConditionQueryDto q)
    {
        var (page, pageSize) = PagingGuard.Normalize(q.Page, q.PageSize, 200);
        // The domain is trimmed here just as create and update trim it before saving, so stored
        // values compare equal.
        var domain = q.Domain.Trim();
        // Keyword matches any of five columns, while each field filter is added only when
        // non-blank and all of them combine with AND; nullable columns are null-checked before
        // Contains.
        var baseQ = rep.AsQueryable()
            .Where(x => x.Domain == domain && x.CodeType == "Prod")
            .WhereIF(!string.IsNullOrWhiteSpace(q.Keyword), x =>
                x.ItemNum.Contains(q.Keyword!) ||
                (x.ItemCode != null && x.ItemCode.Contains(q.Keyword!)) ||
                (x.Descr != null && x.Descr.Contains(q.Keyword!)) ||
                (x.Op != null && x.Op.Contains(q.Keyword!)) ||
                (x.Typed != null && x.Typed.Contains(q.Keyword!)))
            .WhereIF(!string.IsNullOrWhiteSpace(q.ItemNum), x => x.ItemNum.Contains(q.ItemNum!))
            .WhereIF(!string.IsNullOrWhiteSpace(q.Op), x => x.Op != null && x.Op.Contains(q.Op!))
            .WhereIF(!string.IsNullOrWhiteSpace(q.Line), x => x.Line != null && x.Line.Contains(q.Line!))
            .WhereIF(!string.IsNullOrWhiteSpace(q.Typed), x => x.Typed != null && x.Typed.Contains(q.Typed!))
            .WhereIF(!string.IsNullOrWhiteSpace(q.ItemCode), x => x.ItemCode != null && x.ItemCode.Contains(q.ItemCode!));

        // The count runs on the unpaged query, so total covers every match, not just this page.
        var total = await baseQ.CountAsync();
        // Rows that were never updated sort by CreateTime; for example, page 3 with pageSize 20
        // skips 40 rows and returns rows 41–60.
        var rows = await baseQ
            .OrderByDescending(x => x.UpdateTime ?? x.CreateTime)
            .Skip((page - 1) * pageSize)
            .Take(pageSize)
            .ToListAsync();

        // 从物料主数据获取额外字段
        var itemNums = rows.Select(x => x.ItemNum).Distinct().ToList();
        // One query fetches descriptions only for item numbers on the current page, and only the
        // two needed columns.
        var allItemsMaster = await rep.Context.Queryable<AdoS0ItemMaster>().Where(m => m.DomainCode == domain && itemNums.Contains(m.ItemNum)).Select(m => new { m.ItemNum, m.Descr }).ToListAsync();
        var itemDescrMap = allItemsMaster.ToDictionary(x => x.ItemNum, x => x.Descr);
        // 从路线工序明细获取工序描述（JOIN via ItemNum + OpCode）
        var opPairs = rows.Where(x => !string.IsNullOrWhiteSpace(x.Op))
            .Select(x => new { x.ItemNum, Op = x.Op }).Distinct().ToList();
        // Keys take the form "ItemNum::Op", the same format built for lookup in the projection
        // below.
        var opDescrMap = new Dictionary<string, string>();
        // When no row on the page has an operation, the routing query is skipped.
        if (opPairs.Count > 0)
        {
            // All routing details for the page's items load in one query and are matched in
            // memory.
            var routingDetails = await rep.Context.Queryable<AdoS0MfgRoutingOpDetail>()
                .Where(x => x.MaterialCode != null && itemNums.Contains(x.MaterialCode))
                .ToListAsync();
            foreach (var pair in opPairs)
            {
                // Both material and operation code must match; when several details share that
                // pair, the first one in the loaded list supplies the description.
                var d = routingDetails.FirstOrDefault(x => x.MaterialCode == pair.ItemNum && x.OperationCode == pair.Op);
                if (d != null) opDescrMap[pair.ItemNum + "::" + pair.Op] = d.OperationDescription;
            }
        }

        // Missing item or operation descriptions become empty strings, and col11TargetType is
        // always empty.
        var list = rows.Select(x => new
        {
            id = x.Id,
            itemNum = x.ItemNum,
            itemDescr = itemDescrMap.TryGetValue(x.ItemNum, out var d) ? d : "",
            op = x.Op,
            opDescr = x.Op != null && opDescrMap.TryGetValue($"{x.ItemNum}::{x.Op}", out var od) ? od : "",
            line = x.Line,
            typed = x.Typed,
            col11TargetType = "",
            itemCode = x.ItemCode,
            descr = x.Descr,
            isMain = x.IsMain,
            codeType = x.CodeType,
            domain = x.Domain,
            createUser = x.CreateUser,
            createTime = x.CreateTime,
            updateUser = x.UpdateUser,
            updateTime = x.UpdateTime
        }).ToList();

        return Ok(new { total, page, pageSize, list });
    }

    [HttpGet("{id:long}")]
    public async Task<IActionResult> GetAsync(long id)
    {
        // The entity is returned as stored, with no domain or CodeType filter.
        var m = await rep.GetByIdAsync(id);
        return m == null ? NotFound() : Ok(m);
    }

    [HttpPost]
    public async Task<IActionResult> CreateAsync([FromBody] AdoS0ItemOpConditionUpsertDto dto)
    {
        var now = DateTime.Now;
        // CreateUser falls back to UpdateUser; CreateTime takes the DTO's CreateTime, else its
        // UpdateTime, else the current local time.
        var entity = new AdoS0ItemOpCondition
        {
            Domain = dto.Domain.Trim(),
            CodeType = "Prod",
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
        await rep.AsInsertable(entity).ExecuteReturnEntityAsync();
        return Ok(entity);
    }

    [HttpPut("{id:long}")]
    public async Task<IActionResult> UpdateAsync(long id, [FromBody] AdoS0ItemOpConditionUpsertDto dto)
    {
        var entity = await rep.GetByIdAsync(id);
        if (entity == null)
        {
            return NotFound();
        }
        // Every editable field is overwritten from the DTO, nulls included, while CreateUser and
        // CreateTime keep their stored values.
        entity.Domain = dto.Domain.Trim();
        entity.CodeType = "Prod";
        entity.ItemNum = dto.ItemNum.Trim();
        entity.Op = dto.Op;
        entity.Line = dto.Line;
        entity.Typed = dto.Typed;
        entity.ItemCode = dto.ItemCode;
        entity.Descr = dto.Descr;
        entity.IsMain = dto.IsMain;
        entity.UpdateUser = dto.UpdateUser;
        // An omitted UpdateTime becomes the current local time.
        entity.UpdateTime = dto.UpdateTime ?? DateTime.Now;
        await rep.AsUpdateable(entity).ExecuteCommandAsync();
        return Ok(entity);
    }

    [HttpDelete("{id:long}")]
    public async Task<IActionResult> DeleteAsync(long id)
    {
        // The record is loaded first so that an unknown id gives 404 instead of a silent no-op.
        var entity = await rep.GetByIdAsync(id);
        if (entity == null)
        {
            return NotFound();
        }
        await rep.DeleteAsync(entity);
        return Ok(new { message = "删除成功" });
    }
}
