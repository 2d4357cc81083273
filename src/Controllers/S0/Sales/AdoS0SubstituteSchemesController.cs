/*
 * Returns a read-only, paged list of substitute records. Company and factory are exact filters and
 * code is a substring match, all optional. Rows with IsDeleted set to a non-zero value are
 * excluded. Every response starts with a synthetic blank row carrying a fixed sentinel id.
 */
using Admin.NET.Core;
using Admin.NET.Plugin.DradaVo.Dto.S0.Sales;
using Admin.NET.Plugin.DradaVo.Entity.S0.Sales;
using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Mvc;

namespace Admin.NET.Plugin.DradaVo.Controllers.S0.Sales;

/// <summary>
/// 分布分型（替代方案）只读列表（按公司、工厂过滤）。
/// </summary>
[ApiController]
[Route("api/s0/sales/substitute-schemes")]
[NonUnify]
public class AdoS0SubstituteSchemesController : ControllerBase
{
    /// <summary>空白行哨兵主键。</summary>
    private const long BlankRowId = 1_000_000_000_000_000_001L;

    private readonly SqlSugarRepository<IcSubstitute> _rep;

    public AdoS0SubstituteSchemesController(SqlSugarRepository<IcSubstitute> rep) => _rep = rep;

    /// <summary>查询分布分型列表（按 CompanyId + FactoryId + SubstituteCode 模糊）。</summary>
    [HttpGet]
    public async Task<IActionResult> GetPagedAsync([FromQuery] AdoS0SubstituteSchemeQueryDto q)
    {
        (q.Page, q.PageSize) = PagingGuard.Normalize(q.Page, q.PageSize);
        // Rows where IsDeleted is null count as not deleted, the same as 0.
        var query = _rep.AsQueryable()
            .WhereIF(q.CompanyId.HasValue, x => x.CompanyId == q.CompanyId!.Value)
            .WhereIF(q.FactoryId.HasValue, x => x.FactoryId == q.FactoryId!.Value)
            .WhereIF(!string.IsNullOrWhiteSpace(q.SubstituteCode), x => x.SubstituteCode != null && x.SubstituteCode.Contains(q.SubstituteCode!))
            .Where(x => x.IsDeleted == null || x.IsDeleted == 0);
        // This count is taken before the blank row is added.
        var total = await query.CountAsync();
        // Newest rows by CreateTime come first. The normalized page and size were written back
        // into q, so the response echoes them.
        var items = await query.OrderByDescending(x => x.CreateTime)
            .Skip((q.Page - 1) * q.PageSize).Take(q.PageSize).ToListAsync();
        // 合成空白行作为列表首行哨兵（纯展示）
        items.Insert(0, new IcSubstitute
        {
            Id = BlankRowId,
            SubstituteCode = string.Empty, SubstituteStrategy = null, SubstituteMode = null,
            CreateTime = null, CompanyId = q.CompanyId, FactoryId = q.FactoryId, IsDeleted = 0
        });
        // The blank row is inserted on every page, not only the first, and total is raised by one
        // to match. A page size of 20 can therefore return 21 items.
        return Ok(new { total = total + 1, page = q.Page, pageSize = q.PageSize, items });
    }
}
