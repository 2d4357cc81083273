/*
 * Serves an HTTP API over records that tie a part and operation to a work center and production
 * line. The list endpoint filters active rows, counts and pages them, and then makes two batched
 * lookups in the line and work-center master tables. It does those lookups only for the codes on
 * the current page and merges the descriptions into anonymous result objects. The get, create,
 * update and delete endpoints read or write the detail table through the same repository, copying
 * each DTO field onto the entity.
 */
namespace Admin.NET.Plugin.DradaVo.Controllers.S0.Manufacturing;

[ApiController]
[Route("api/s0/manufacturing/line-materials")]
[NonUnify]
public class AdoS0MfgLineMaterialsController : ControllerBase
{
    /// <summary>
    /// The detail table, and the only repository that the write endpoints touch.
    /// </summary>
    private readonly SqlSugarRepository<AdoS0ProdLineDetail> _rep;
    /// <summary>
    /// The work-center and line master repositories are read only, to add descriptions in the
    /// listing.
    /// </summary>
    private readonly SqlSugarRepository<AdoS0WorkCtrMaster> _workCtrRep;
    private readonly SqlSugarRepository<AdoS0LineMaster> _lineMasterRep;

    /// <summary>
    /// 基础数据-生产线与物料对应（标准）
    /// </summary>
    public AdoS0MfgLineMaterialsController(
        SqlSugarRepository<AdoS0ProdLineDetail> rep,
        SqlSugarRepository<AdoS0WorkCtrMaster> workCtrRep,
        SqlSugarRepository<AdoS0LineMaster> lineMasterRep)
    {
        _rep = rep;
        _workCtrRep = workCtrRep;
        _lineMasterRep = lineMasterRep;
    }

    [HttpGet]
    public async Task<IActionResult> GetPagedAsync([FromQuery] AdoS0ProdLineDetailQueryDto q)
    {
        // The normalized page and size feed the Skip and Take below, with 200 passed as the limit
        // argument.
        var (page, pageSize) = PagingGuard.Normalize(q.EffectivePage, q.PageSize, 200);
        // Only active rows are listed, and each non-blank filter adds one condition. Domain must
        // match exactly, while the other filters match substrings. Rows whose Op, Site or Line is
        // null never match a filter on that field. Keyword matches if any of Part, Op, Site, Line
        // or SkillNo contains it.
        var query = _rep.AsQueryable()
            .Where(x => x.IsActive)
            .WhereIF(!string.IsNullOrWhiteSpace(q.Domain), x => x.Domain == q.Domain)
            .WhereIF(!string.IsNullOrWhiteSpace(q.Part), x => x.Part.Contains(q.Part!))
            .WhereIF(!string.IsNullOrWhiteSpace(q.Op), x => x.Op != null && x.Op.Contains(q.Op!))
            .WhereIF(!string.IsNullOrWhiteSpace(q.Site), x => x.Site != null && x.Site.Contains(q.Site!))
            .WhereIF(!string.IsNullOrWhiteSpace(q.Line), x => x.Line != null && x.Line.Contains(q.Line!))
            .WhereIF(!string.IsNullOrWhiteSpace(q.Keyword), x =>
                x.Part.Contains(q.Keyword!)
                || (x.Op != null && x.Op.Contains(q.Keyword!))
                || (x.Site != null && x.Site.Contains(q.Keyword!))
                || (x.Line != null && x.Line.Contains(q.Keyword!))
                || (x.SkillNo != null && x.SkillNo.Contains(q.Keyword!)));

        // The count runs before paging, so total covers every match and not just this page.
        var total = await query.CountAsync();
        // Rows updated or created most recently come first. For example, page 3 with size 20 skips
        // 40 rows.
        var list = await query.OrderByDescending(x => x.UpdateTime ?? x.CreateTime)
            .Skip((page - 1) * pageSize)
            .Take(pageSize)
            .ToListAsync();

        // Descriptions are looked up only when the request names a domain. Without one, both maps
        // stay empty and every description comes back blank.
        var domain = q.Domain?.Trim();
        // Only distinct, non-blank codes from this page go into the IN lists, so each list holds
        // at most pageSize codes.
        var lineCodes = list.Select(x => x.Line).Where(x => !string.IsNullOrWhiteSpace(x)).Cast<string>().Distinct().ToList();
        var workCtrCodes = list.Select(x => x.Site).Where(x => !string.IsNullOrWhiteSpace(x)).Cast<string>().Distinct().ToList();

        var lineDescribeMap = new Dictionary<string, string>();
        if (!string.IsNullOrWhiteSpace(domain) && lineCodes.Count > 0)
        {
            // ToDictionary throws if two master rows in the domain share a Line code. A null
            // Describe becomes an empty string.
            var lines = await _lineMasterRep.AsQueryable()
                .Where(x => x.Domain == domain && lineCodes.Contains(x.Line))
                .ToListAsync();
            lineDescribeMap = lines.ToDictionary(x => x.Line, x => x.Describe ?? string.Empty);
        }

        var workCtrDescrMap = new Dictionary<string, string>();
        if (!string.IsNullOrWhiteSpace(domain) && workCtrCodes.Count > 0)
        {
            // Each detail row's Site value is matched against WorkCtr codes in the work-center
            // master.
            var workCtrs = await _workCtrRep.AsQueryable()
                .Where(x => x.Domain == domain && workCtrCodes.Contains(x.WorkCtr))
                .ToListAsync();
            workCtrDescrMap = workCtrs.ToDictionary(x => x.WorkCtr, x => x.Descr ?? string.Empty);
        }

        var enrichedList = list.Select(x =>
        {
            var lineCode = x.Line ?? string.Empty;
            var siteCode = x.Site ?? string.Empty;
            // A blank code, or one with no master row, gives an empty description.
            var lineDesc = !string.IsNullOrWhiteSpace(lineCode) && lineDescribeMap.TryGetValue(lineCode, out var ld) ? ld : string.Empty;
            var workCtrDesc = !string.IsNullOrWhiteSpace(siteCode) && workCtrDescrMap.TryGetValue(siteCode, out var wd) ? wd : string.Empty;
            // SetupTime is multiplied by 60, so 1.5 gives 90 and null gives 0.
            var setupTimeMinutes = x.SetupTime.GetValueOrDefault() * 60m;
            return new
            {
                x.Id,
                x.Part,
                x.Op,
                x.Site,
                SiteDesc = (siteCode + " " + workCtrDesc).Trim(),
                x.Line,
                LineDesc = lineDesc,
                x.Rate,
                x.SetupTime,
                x.SkillNo,
                x.InternalEquipmentTypeCode,
                x.MoldTypeCode,
                x.StandardStaffCount,
                x.Start,
                x.IsActive,
                x.IsConfirm,
                x.Domain,
                x.CreateUser,
                x.CreateTime,
                x.UpdateUser,
                x.UpdateTime,
                SetupTimeMinutes = setupTimeMinutes,
                OpNo = x.Op == null ? "" : x.Op
            };
        }).ToList();
        
        // The response returns the normalized page and size, which may differ from what was
        // requested.
        return Ok(new { total, page, pageSize, list = enrichedList });
    }

    [HttpGet("{id:long}")]
    public async Task<IActionResult> GetAsync(long id)
    {
        var entity = await _rep.GetByIdAsync(id);
        // Returns the raw entity with no descriptions, and does not check IsActive.
        return entity == null ? NotFound() : Ok(entity);
    }

    [HttpPost]
    public async Task<IActionResult> CreateAsync([FromBody] AdoS0ProdLineDetailUpsertDto dto)
    {
        // Part and Domain are trimmed. A missing CreateUser falls back to UpdateUser, and a
        // missing CreateTime falls back to UpdateTime and then to the current time. UpdateTime
        // itself stays as sent, even when null.
        var now = DateTime.Now;
        var entity = new AdoS0ProdLineDetail
        {
            Part = dto.Part.Trim(),
            Op = dto.Op,
            Site = dto.Site,
            Line = dto.Line,
            Rate = dto.Rate,
            SetupTime = dto.SetupTime,
            SkillNo = dto.SkillNo,
            InternalEquipmentTypeCode = dto.InternalEquipmentTypeCode,
            MoldTypeCode = dto.MoldTypeCode,
            StandardStaffCount = dto.StandardStaffCount,
            Start = dto.Start,
            IsActive = dto.IsActive,
            IsConfirm = dto.IsConfirm,
            Domain = dto.Domain.Trim(),
            CreateUser = dto.CreateUser ?? dto.UpdateUser,
            CreateTime = dto.CreateTime ?? dto.UpdateTime ?? now,
            UpdateUser = dto.UpdateUser,
            UpdateTime = dto.UpdateTime
        };
        await _rep.AsInsertable(entity).ExecuteReturnEntityAsync();
        return Ok(entity);
    }

    [HttpPut("{id:long}")]
    public async Task<IActionResult> UpdateAsync(long id, [FromBody] AdoS0ProdLineDetailUpsertDto dto)
    {
        var entity = await _rep.GetByIdAsync(id);
        if (entity == null)
        {
            return NotFound();
        }

        // Every editable field is overwritten, so a null in the DTO clears the stored value.
        // CreateUser and CreateTime are kept, and UpdateTime defaults to now.
        entity.Part = dto.Part.Trim();
        entity.Op = dto.Op;
        entity.Site = dto.Site;
        entity.Line = dto.Line;
        entity.Rate = dto.Rate;
        entity.SetupTime = dto.SetupTime;
        entity.SkillNo = dto.SkillNo;
        entity.InternalEquipmentTypeCode = dto.InternalEquipmentTypeCode;
        entity.MoldTypeCode = dto.MoldTypeCode;
        entity.StandardStaffCount = dto.StandardStaffCount;
        entity.Start = dto.Start;
        entity.IsActive = dto.IsActive;
        entity.IsConfirm = dto.IsConfirm;
        entity.Domain = dto.Domain.Trim();
        entity.UpdateUser = dto.UpdateUser;
        entity.UpdateTime = dto.UpdateTime ?? DateTime.Now;

        await _rep.AsUpdateable(entity).ExecuteCommandAsync();
        return Ok(entity);
    }

    [HttpDelete("{id:long}")]
    public async Task<IActionResult> DeleteAsync(long id)
    {
        var entity = await _rep.GetByIdAsync(id);
        if (entity == null)
        {
            return NotFound();
        }

        // Deletion goes through the repository rather than clearing IsActive, which is the flag
        // the listing filters on.
        await _rep.DeleteAsync(entity);
        return Ok(new { message = "删除成功" });
    }
}
