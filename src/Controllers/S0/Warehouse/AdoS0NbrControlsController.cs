/*
 * Serves REST endpoints to list, read, create, update and delete number control records for each
 * factory. Create and update return a conflict when another row has the same factory and number
 * type. The list filters by company, factory, domain and keyword, and it pages the results ordered
 * by number type. Reads and writes return the stored entity with no extra lookups.
 */
using Admin.NET.Core;
using Admin.NET.Plugin.DradaVo.Dto.S0.Warehouse;
using Admin.NET.Plugin.DradaVo.Entity.S0.Warehouse;
using Admin.NET.Plugin.DradaVo.Infrastructure;
using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Mvc;

namespace Admin.NET.Plugin.DradaVo.Controllers.S0.Warehouse;

/// <summary>单号编号控制档（上架作业区域参数维护）。</summary>
[NonUnify]
[ApiController]
[Route("api/s0/warehouse/nbr-controls")]
public class AdoS0NbrControlsController : ControllerBase
{
	private readonly SqlSugarRepository<AdoS0NbrControl> _rep;

	public AdoS0NbrControlsController(SqlSugarRepository<AdoS0NbrControl> rep) => _rep = rep;

	[HttpGet]
	public async Task<IActionResult> GetPagedAsync([FromQuery] AdoS0NbrControlQueryDto q)
	{
		(q.Page, q.PageSize) = PagingGuard.Normalize(q.Page, q.PageSize);
		// Keyword matches a substring of the number type or of a description. The null check keeps
		// rows without a description out of the Contains test.
		var query = _rep.AsQueryable()
			.WhereIF(q.CompanyRefId.HasValue, x => x.CompanyRefId == q.CompanyRefId!.Value)
			.WhereIF(q.FactoryRefId.HasValue, x => x.FactoryRefId == q.FactoryRefId!.Value)
			.WhereIF(!string.IsNullOrWhiteSpace(q.DomainCode), x => x.DomainCode == q.DomainCode)
			.WhereIF(!string.IsNullOrWhiteSpace(q.Keyword), x => x.NbrType.Contains(q.Keyword!) || (x.Description != null && x.Description.Contains(q.Keyword!)));
		// total counts every filtered row before paging. Page 2 with size 50 skips 50 rows.
		var total = await query.CountAsync();
		var list = await query.OrderBy(x => x.NbrType)
			.Skip((q.Page - 1) * q.PageSize).Take(q.PageSize).ToListAsync();
		return Ok(new { total, page = q.Page, pageSize = q.PageSize, items = list });
	}

	[HttpGet("{id:long}")]
	public async Task<IActionResult> GetAsync(long id)
	{
		var item = await _rep.GetByIdAsync(id);
		// A missing id gives 404, and otherwise the record is returned as stored.
		return item == null ? NotFound() : Ok(item);
	}

	[HttpPost]
	public async Task<IActionResult> CreateAsync([FromBody] AdoS0NbrControlUpsertDto dto)
	{
		// The number type is unique within a factory, whatever the company and domain code.
		var exists = await _rep.IsAnyAsync(x => x.FactoryRefId == dto.FactoryRefId && x.NbrType == dto.NbrType);
		if (exists)
			return AdoS0ApiErrors.Conflict(AdoS0ErrorCodes.NbrControlCodeExists, "单号类型编码已存在");
		// The prefixes, value range, allow flags and date settings are copied from the body as
		// given. DomainCode is stored as empty instead of null, and the create user comes from the
		// body.
		var entity = new AdoS0NbrControl
		{
			CompanyRefId  = dto.CompanyRefId,
			FactoryRefId  = dto.FactoryRefId,
			DomainCode    = dto.DomainCode ?? string.Empty,
			NbrType       = dto.NbrType,
			Description   = dto.Description,
			NbrPre1       = dto.NbrPre1,
			NbrPre2       = dto.NbrPre2,
			NbrPre3       = dto.NbrPre3,
			IniValue      = dto.IniValue,
			MinValue      = dto.MinValue,
			MaxValue      = dto.MaxValue,
			AllowReset    = dto.AllowReset,
			AllowSkip     = dto.AllowSkip,
			AllowManual   = dto.AllowManual,
			DateType      = dto.DateType,
			IsDateType    = dto.IsDateType,
			CreateUser    = dto.CreateUser,
			CreateTime    = DateTime.Now
		};
		await _rep.AsInsertable(entity).ExecuteReturnEntityAsync();
		return Ok(entity);
	}

	[HttpPut("{id:long}")]
	public async Task<IActionResult> UpdateAsync(long id, [FromBody] AdoS0NbrControlUpsertDto dto)
	{
		var entity = await _rep.GetByIdAsync(id);
		if (entity == null) return NotFound();
		// Excluding the record's own Id lets it keep its number type without a conflict.
		var dup = await _rep.IsAnyAsync(x => x.Id != id && x.FactoryRefId == dto.FactoryRefId && x.NbrType == dto.NbrType);
		if (dup)
			return AdoS0ApiErrors.Conflict(AdoS0ErrorCodes.NbrControlCodeExists, "单号类型编码已存在");
		// All parameters are replaced from the body, so a client must send every field, or the
		// stored value is overwritten with whatever the DTO carries.
		entity.CompanyRefId  = dto.CompanyRefId;
		entity.FactoryRefId  = dto.FactoryRefId;
		entity.DomainCode    = dto.DomainCode ?? string.Empty;
		entity.NbrType       = dto.NbrType;
		entity.Description   = dto.Description;
		entity.NbrPre1       = dto.NbrPre1;
		entity.NbrPre2       = dto.NbrPre2;
		entity.NbrPre3       = dto.NbrPre3;
		entity.IniValue      = dto.IniValue;
		entity.MinValue      = dto.MinValue;
		entity.MaxValue      = dto.MaxValue;
		entity.AllowReset    = dto.AllowReset;
		entity.AllowSkip     = dto.AllowSkip;
		entity.AllowManual   = dto.AllowManual;
		entity.DateType      = dto.DateType;
		entity.IsDateType    = dto.IsDateType;
		entity.UpdateUser    = dto.UpdateUser;
		// UpdateTime uses local server time, the same as CreateTime on insert.
		entity.UpdateTime    = DateTime.Now;
		await _rep.AsUpdateable(entity).ExecuteCommandAsync();
		return Ok(entity);
	}

	[HttpDelete("{id:long}")]
	public async Task<IActionResult> DeleteAsync(long id)
	{
		// Loading first lets a missing id return 404.
		var e = await _rep.GetByIdAsync(id);
		if (e == null) return NotFound();
		await _rep.DeleteAsync(e);
		return Ok(new { message = "删除成功" });
	}
}
