/*
 * Provides HTTP endpoints to list, read, create, update, toggle and delete customer master
 * records, each going through one injected SqlSugar repository. Listing builds a filtered query,
 * counts it, then fetches one page ordered newest first. Create and update both reject a customer
 * code that already exists within the same factory, and return a conflict result before anything
 * is written. Writes take the server's local clock for timestamps and return the entity object as
 * it stands after the write.
 */
using Admin.NET.Core;
using Admin.NET.Plugin.DradaVo.Dto.S0.Sales;
using Admin.NET.Plugin.DradaVo.Entity.S0.Sales;
using Admin.NET.Plugin.DradaVo.Infrastructure;
using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Mvc;

namespace Admin.NET.Plugin.DradaVo.Controllers.S0.Sales;

[ApiController]
[Route("api/s0/sales/customers")]
[NonUnify]
public class AdoS0CustomersController : ControllerBase
{
    /// <summary>
    /// The single data access point for customer records; every action reads and writes through it.
    /// </summary>
    private readonly SqlSugarRepository<AdoS0CustMaster> _rep;

    public AdoS0CustomersController(SqlSugarRepository<AdoS0CustMaster> rep) => _rep = rep;

    [HttpGet]
    public async Task<IActionResult> GetPagedAsync([FromQuery] AdoS0CustMasterQueryDto q)
    {
        (q.Page, q.PageSize) = PagingGuard.Normalize(q.Page, q.PageSize);
        // Each WhereIF adds its condition only when the query value is present. Company, factory,
        // domain and the two flags must match exactly, while the text fields are substring
        // matches. The nullable columns are null-checked before Contains. Keyword matches if
        // either Cust or SortName contains it.
        var query = _rep.AsQueryable()
            .WhereIF(q.CompanyRefId.HasValue, x => x.CompanyRefId == q.CompanyRefId!.Value)
            .WhereIF(q.FactoryRefId.HasValue, x => x.FactoryRefId == q.FactoryRefId!.Value)
            .WhereIF(!string.IsNullOrWhiteSpace(q.DomainCode), x => x.DomainCode == q.DomainCode)
            .WhereIF(!string.IsNullOrWhiteSpace(q.Cust), x => x.Cust.Contains(q.Cust!))
            .WhereIF(!string.IsNullOrWhiteSpace(q.SortName), x => x.SortName != null && x.SortName.Contains(q.SortName!))
            .WhereIF(!string.IsNullOrWhiteSpace(q.Curr), x => x.Curr != null && x.Curr.Contains(q.Curr!))
            .WhereIF(!string.IsNullOrWhiteSpace(q.Slspsn1), x => x.Slspsn1 != null && x.Slspsn1.Contains(q.Slspsn1!))
            .WhereIF(!string.IsNullOrWhiteSpace(q.ShipTo), x => x.ShipTo != null && x.ShipTo.Contains(q.ShipTo!))
            .WhereIF(q.IsActive.HasValue, x => x.IsActive == q.IsActive!.Value)
            .WhereIF(q.IsConfirm.HasValue, x => x.IsConfirm == q.IsConfirm!.Value)
            .WhereIF(!string.IsNullOrWhiteSpace(q.Keyword), x =>
                x.Cust.Contains(q.Keyword!) || (x.SortName != null && x.SortName.Contains(q.Keyword!)));

        // The count runs on the filtered query before paging, so Total is the number of all
        // matching rows, not just the rows on this page.
        var total = await query.CountAsync();
        // The offset comes from the normalized values; for example, Page 3 with PageSize 20 skips
        // 40 rows and takes rows 41 to 60 of the newest-first order.
        var data = await query
            .OrderByDescending(x => x.CreateTime)
            .Skip((q.Page - 1) * q.PageSize)
            .Take(q.PageSize)
            .ToListAsync();

        // Page and PageSize are echoed back after normalization, so they may differ from what the
        // client sent.
        return Ok(new { Total = total, q.Page, q.PageSize, Data = data });
    }

    [HttpGet("{id:long}")]
    public async Task<IActionResult> GetAsync(long id) =>
        await _rep.GetByIdAsync(id) is { } d ? Ok(d) : NotFound();

    [HttpPost]
    public async Task<IActionResult> CreateAsync([FromBody] AdoS0CustMasterUpsertDto dto)
    {
        // Customer codes must be unique per factory. The same Cust under a different FactoryRefId
        // passes this check.
        if (await _rep.IsAnyAsync(x => x.FactoryRefId == dto.FactoryRefId && x.Cust == dto.Cust))
        {
            return AdoS0ApiErrors.Conflict(AdoS0ErrorCodes.CustomerCodeExists, "客户编码已存在");
        }

        // CreateTime comes from server local time rather than the request, and UpdateTime starts
        // null until the first update.
        var now = DateTime.Now;
        var entity = new AdoS0CustMaster
        {
            CompanyRefId = dto.CompanyRefId,
            FactoryRefId = dto.FactoryRefId,
            DomainCode = dto.DomainCode,
            Cust = dto.Cust,
            SortName = dto.SortName,
            Curr = dto.Curr,
            Slspsn1 = dto.Slspsn1,
            Slspsn2 = dto.Slspsn2,
            ShipTo = dto.ShipTo,
            TaxClass = dto.TaxClass,
            TaxIn = dto.TaxIn,
            CustClass = dto.CustClass,
            Remarks = dto.Remarks,
            IsActive = dto.IsActive,
            IsConfirm = dto.IsConfirm,
            CreateUser = dto.CreateUser,
            CreateTime = now,
            UpdateUser = dto.UpdateUser,
            UpdateTime = null
        };

        // The response returns the locally built entity object, not the value returned by the
        // insert call.
        await _rep.AsInsertable(entity).ExecuteReturnEntityAsync();
        return Ok(entity);
    }

    [HttpPut("{id:long}")]
    public async Task<IActionResult> UpdateAsync(long id, [FromBody] AdoS0CustMasterUpsertDto dto)
    {
        var entity = await _rep.GetByIdAsync(id);
        if (entity == null)
        {
            return NotFound();
        }

        // The record being edited is excluded by Id, so saving it with its own unchanged code does
        // not count as a conflict.
        if (await _rep.IsAnyAsync(x => x.Id != id && x.FactoryRefId == dto.FactoryRefId && x.Cust == dto.Cust))
        {
            return AdoS0ApiErrors.Conflict(AdoS0ErrorCodes.CustomerCodeExists, "客户编码已存在");
        }

        // Every editable field is overwritten from the DTO, so a null optional value in the
        // request clears the stored one. CreateUser and CreateTime are left as loaded.
        entity.CompanyRefId = dto.CompanyRefId;
        entity.FactoryRefId = dto.FactoryRefId;
        entity.DomainCode = dto.DomainCode;
        entity.Cust = dto.Cust;
        entity.SortName = dto.SortName;
        entity.Curr = dto.Curr;
        entity.Slspsn1 = dto.Slspsn1;
        entity.Slspsn2 = dto.Slspsn2;
        entity.ShipTo = dto.ShipTo;
        entity.TaxClass = dto.TaxClass;
        entity.TaxIn = dto.TaxIn;
        entity.CustClass = dto.CustClass;
        entity.Remarks = dto.Remarks;
        entity.IsActive = dto.IsActive;
        entity.IsConfirm = dto.IsConfirm;
        entity.UpdateUser = dto.UpdateUser;
        entity.UpdateTime = DateTime.Now;

        await _rep.AsUpdateable(entity).ExecuteCommandAsync();
        return Ok(entity);
    }

    [HttpPatch("{id:long}/toggle-enabled")]
    public async Task<IActionResult> ToggleActiveAsync(long id, [FromBody] AdoS0CustMasterToggleActiveDto dto)
    {
        var entity = await _rep.GetByIdAsync(id);
        if (entity == null)
        {
            return NotFound();
        }

        // Only IsActive and UpdateTime change on the loaded object. UpdateUser keeps its previous
        // value.
        entity.IsActive = dto.IsActive;
        entity.UpdateTime = DateTime.Now;
        await _rep.AsUpdateable(entity).ExecuteCommandAsync();
        return Ok(entity);
    }

    [HttpDelete("{id:long}")]
    public async Task<IActionResult> DeleteAsync(long id)
    {
        // The record is loaded first so that a missing id yields 404 instead of a silent no-op
        // delete.
        if (await _rep.GetByIdAsync(id) is not { } d)
        {
            return NotFound();
        }

        await _rep.DeleteAsync(d);
        return Ok(new { Message = "删除成功" });
    }
}
