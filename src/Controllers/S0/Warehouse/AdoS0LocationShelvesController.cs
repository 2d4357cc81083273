/*
 * Serves REST endpoints to list, read, create, update and delete shelf records that belong to a
 * location. Create and update return a conflict when another row has the same factory, location
 * and shelf code. Both read endpoints pass their results through ApplyLocationDescrAsync, which
 * adds the location description from the location master and builds the combined location:shelf
 * code. Create and update return the saved entity without that enrichment.
 */
using Admin.NET.Core;
using Admin.NET.Plugin.DradaVo.Dto.S0.Warehouse;
using Admin.NET.Plugin.DradaVo.Entity.S0.Warehouse;
using Admin.NET.Plugin.DradaVo.Infrastructure;
using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Mvc;

namespace Admin.NET.Plugin.DradaVo.Controllers.S0.Warehouse;

/// <summary>库位层/货架主档（库位-货架变更）。</summary>
[NonUnify]
[ApiController]
[Route("api/s0/warehouse/location-shelves")]
public class AdoS0LocationShelvesController : ControllerBase
{
	private readonly SqlSugarRepository<AdoS0LocationShelfMaster> _rep;
	/// <summary>
	/// Location master, used only to look up descriptions for shelves.
	/// </summary>
	private readonly SqlSugarRepository<AdoS0LocationMaster> _locRep;

	public AdoS0LocationShelvesController(
		SqlSugarRepository<AdoS0LocationShelfMaster> rep,
		SqlSugarRepository<AdoS0LocationMaster> locRep)
	{
		_rep = rep;
		_locRep = locRep;
	}

	[HttpGet]
	public async Task<IActionResult> GetPagedAsync([FromQuery] AdoS0LocationShelfQueryDto q)
	{
		(q.Page, q.PageSize) = PagingGuard.Normalize(q.Page, q.PageSize);
		// Each filter applies only when its query value is present, and Keyword matches a
		// substring of either the shelf code or the location code.
		var query = _rep.AsQueryable()
			.WhereIF(q.CompanyRefId.HasValue, x => x.CompanyRefId == q.CompanyRefId!.Value)
			.WhereIF(q.FactoryRefId.HasValue, x => x.FactoryRefId == q.FactoryRefId!.Value)
			.WhereIF(!string.IsNullOrWhiteSpace(q.DomainCode), x => x.DomainCode == q.DomainCode)
			.WhereIF(!string.IsNullOrWhiteSpace(q.Location), x => x.Location == q.Location)
			.WhereIF(!string.IsNullOrWhiteSpace(q.Keyword), x => x.InvShelf.Contains(q.Keyword!) || x.Location.Contains(q.Keyword!));
		// Counting before Skip/Take makes total the number of all filtered rows. For page 3 with
		// page size 20, the list skips 40 rows and takes the next 20.
		var total = await query.CountAsync();
		var list = await query.OrderBy(x => x.Location).OrderBy(x => x.InvShelf)
			.Skip((q.Page - 1) * q.PageSize).Take(q.PageSize).ToListAsync();

		await ApplyLocationDescrAsync(list);

		return Ok(new { total, page = q.Page, pageSize = q.PageSize, items = list });
	}

	[HttpGet("{id:long}")]
	public async Task<IActionResult> GetAsync(long id)
	{
		var item = await _rep.GetByIdAsync(id);
		if (item == null) return NotFound();
		// The single record is wrapped in a list so it gets the same enrichment as the paged list.
		await ApplyLocationDescrAsync(new List<AdoS0LocationShelfMaster> { item });
		return Ok(item);
	}

	[HttpPost]
	public async Task<IActionResult> CreateAsync([FromBody] AdoS0LocationShelfUpsertDto dto)
	{
		// A shelf code is unique within one factory and location, so the same shelf code may
		// appear under another location.
		var exists = await _rep.IsAnyAsync(x => x.FactoryRefId == dto.FactoryRefId
			&& x.Location == dto.Location && x.InvShelf == dto.InvShelf);
		if (exists)
			return AdoS0ApiErrors.Conflict(AdoS0ErrorCodes.LocationShelfCodeExists, "货架编码已存在");
		var entity = new AdoS0LocationShelfMaster
		{
			CompanyRefId   = dto.CompanyRefId,
			FactoryRefId   = dto.FactoryRefId,
			DomainCode     = dto.DomainCode ?? string.Empty,
			Location       = dto.Location,
			InvShelf       = dto.InvShelf,
			Descr          = dto.Descr,
			Area           = dto.Area,
			CreateUser     = dto.CreateUser,
			CreateTime     = DateTime.Now
		};
		await _rep.AsInsertable(entity).ExecuteReturnEntityAsync();
		return Ok(entity);
	}

	[HttpPut("{id:long}")]
	public async Task<IActionResult> UpdateAsync(long id, [FromBody] AdoS0LocationShelfUpsertDto dto)
	{
		var entity = await _rep.GetByIdAsync(id);
		if (entity == null) return NotFound();
		// The record's own Id is excluded, so saving it with an unchanged factory, location and
		// shelf code does not conflict.
		var dup = await _rep.IsAnyAsync(x => x.Id != id && x.FactoryRefId == dto.FactoryRefId
			&& x.Location == dto.Location && x.InvShelf == dto.InvShelf);
		if (dup)
			return AdoS0ApiErrors.Conflict(AdoS0ErrorCodes.LocationShelfCodeExists, "货架编码已存在");
		// Every editable field is replaced from the body, so a value left out of the request
		// overwrites the stored one.
		entity.CompanyRefId = dto.CompanyRefId;
		entity.FactoryRefId = dto.FactoryRefId;
		entity.DomainCode   = dto.DomainCode ?? string.Empty;
		entity.Location     = dto.Location;
		entity.InvShelf     = dto.InvShelf;
		entity.Descr        = dto.Descr;
		entity.Area         = dto.Area;
		entity.UpdateUser   = dto.UpdateUser;
		entity.UpdateTime   = DateTime.Now;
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

	/// <summary>注入库位名称及老系统兼容 KWHJ 组合码。</summary>
	private async Task ApplyLocationDescrAsync(List<AdoS0LocationShelfMaster> shelves)
	{
		if (shelves.Count == 0) return;
		// The locations for the page's domain codes are loaded in one query and then matched in
		// memory.
		var domainCodes = shelves.Select(s => s.DomainCode).Distinct().ToList();
		var locations   = await _locRep.AsQueryable()
			.Where(l => domainCodes.Contains(l.DomainCode))
			.ToListAsync();
		foreach (var shelf in shelves)
		{
			// Matching ignores case. With no match, LocationDescr is null, and if several rows
			// match, the first one loaded wins.
			var loc = locations.FirstOrDefault(l =>
				string.Equals(l.DomainCode, shelf.DomainCode, StringComparison.OrdinalIgnoreCase)
				&& string.Equals(l.Location,   shelf.Location,  StringComparison.OrdinalIgnoreCase));
			shelf.LocationDescr = loc?.Descr;
			// The code joins location and shelf with a colon, so location A01 and shelf 03 give
			// A01:03. It is set even when no location matched.
			shelf.KwhjName      = $"{shelf.Location}:{shelf.InvShelf}";
		}
	}
}
