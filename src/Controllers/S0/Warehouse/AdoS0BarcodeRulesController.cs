/*
 * Provides create, read, update and delete endpoints for barcode numbering rules, each with up to
 * twelve fixed-string segments plus numbering settings. Reads attach a supplier short name found
 * by matching the rule's Customer code and factory against the supplier master. Create and update
 * both copy the segment fields through one shared helper, so a new segment slot needs only that
 * helper changed.
 */
using Admin.NET.Plugin.DradaVo.Dto.S0.Warehouse;
using Admin.NET.Plugin.DradaVo.Entity.S0.Supply;
using Admin.NET.Plugin.DradaVo.Entity.S0.Warehouse;
using Admin.NET.Plugin.DradaVo.Infrastructure;

namespace Admin.NET.Plugin.DradaVo.Controllers.S0.Warehouse;

[ApiController]
[Route("api/s0/warehouse/barcode-rules")]
[NonUnify]
public class AdoS0BarcodeRulesController : ControllerBase
{
    /// <summary>
    /// Rules repository plus the supplier-master repository, which is used only to look up display
    /// names.
    /// </summary>
    private readonly SqlSugarRepository<AdoS0BarCodeNbr> _rep;
    private readonly SqlSugarRepository<AdoS0SuppMaster> _suppRep;

    public AdoS0BarcodeRulesController(
        SqlSugarRepository<AdoS0BarCodeNbr> rep,
        SqlSugarRepository<AdoS0SuppMaster> suppRep)
    {
        _rep = rep;
        _suppRep = suppRep;
    }

    [HttpGet]
    public async Task<IActionResult> GetPagedAsync([FromQuery] AdoS0BarcodeRuleQueryDto q)
    {
        (q.Page, q.PageSize) = PagingGuard.Normalize(q.Page, q.PageSize, 200);
        // Each filter applies only when its value is supplied. Customer and Type use substring
        // matching, while DomainCode must match exactly. The keyword matches when it appears in
        // either Customer or Type, since && binds tighter than ||.
        var query = _rep.AsQueryable()
            .WhereIF(q.CompanyRefId.HasValue, x => x.CompanyRefId == q.CompanyRefId!.Value)
            .WhereIF(q.FactoryRefId.HasValue, x => x.FactoryRefId == q.FactoryRefId!.Value)
            .WhereIF(!string.IsNullOrWhiteSpace(q.DomainCode), x => x.DomainCode == q.DomainCode)
            .WhereIF(!string.IsNullOrWhiteSpace(q.Customer), x => x.Customer != null && x.Customer.Contains(q.Customer!))
            .WhereIF(!string.IsNullOrWhiteSpace(q.Type), x => x.Type != null && x.Type.Contains(q.Type!))
            .WhereIF(!string.IsNullOrWhiteSpace(q.Keyword), x => x.Customer != null && x.Customer.Contains(q.Keyword!) || x.Type != null && x.Type.Contains(q.Keyword!));

        // The count runs on the filtered query before paging, so total covers every match. For
        // example, page 3 with size 20 skips 40 rows and returns up to 20.
        var total = await query.CountAsync();
        var list = await query
            .OrderByDescending(x => x.CreateTime)
            .Skip((q.Page - 1) * q.PageSize)
            .Take(q.PageSize)
            .ToListAsync();

        // Only the current page is enriched, which keeps the supplier lookup to one query per
        // request.
        await ApplySuppNameAsync(list);

        return Ok(new { total, page = q.Page, pageSize = q.PageSize, items = list });
    }

    /// <summary>
    /// Looks up a single rule by id and returns 404 when it is missing; otherwise the rule is
    /// returned with its supplier name filled in.
    /// </summary>
    [HttpGet("{id:long}")]
    public async Task<IActionResult> GetAsync(long id)
    {
        var item = await _rep.GetByIdAsync(id);
        if (item == null)
            return NotFound();
        await ApplySuppNameAsync(new List<AdoS0BarCodeNbr> { item });
        return Ok(item);
    }

    /// <summary>
    /// Sets the creation time on the server; the caller supplies CreateUser in the DTO.
    /// </summary>
    [HttpPost]
    public async Task<IActionResult> CreateAsync([FromBody] AdoS0BarcodeRuleUpsertDto dto)
    {
        var entity = MapToEntity(dto);
        entity.CreateTime = DateTime.Now;
        await _rep.AsInsertable(entity).ExecuteReturnEntityAsync();
        return Ok(entity);
    }

    /// <summary>
    /// Overwrites every editable field from the DTO, so a null in the DTO clears that field, except
    /// DomainCode, which becomes an empty string. CreateTime and CreateUser keep their loaded
    /// values.
    /// </summary>
    [HttpPut("{id:long}")]
    public async Task<IActionResult> UpdateAsync(long id, [FromBody] AdoS0BarcodeRuleUpsertDto dto)
    {
        var entity = await _rep.GetByIdAsync(id);
        if (entity == null)
            return NotFound();

        entity.CompanyRefId = dto.CompanyRefId;
        entity.FactoryRefId = dto.FactoryRefId;
        entity.DomainCode = dto.DomainCode ?? string.Empty;
        entity.Customer = dto.Customer;
        entity.Type = dto.Type;
        entity.WaterRules = dto.WaterRules;
        entity.WaterLen = dto.WaterLen;
        entity.Separator = dto.Separator;
        entity.FirmLength = dto.FirmLength;
        CopyFirmStrings(dto, entity);
        entity.UpdateUser = dto.UpdateUser;
        entity.UpdateTime = DateTime.Now;
        await _rep.AsUpdateable(entity).ExecuteCommandAsync();
        return Ok(entity);
    }

    /// <summary>
    /// Loads the rule first so a missing id returns 404 instead of a silent no-op.
    /// </summary>
    [HttpDelete("{id:long}")]
    public async Task<IActionResult> DeleteAsync(long id)
    {
        var entity = await _rep.GetByIdAsync(id);
        if (entity == null)
            return NotFound();
        await _rep.DeleteAsync(entity);
        return Ok(new { message = "删除成功" });
    }

    /// <summary>
    /// Maps a DTO onto a new entity without a creation time; CreateAsync sets that afterwards.
    /// </summary>
    private static AdoS0BarCodeNbr MapToEntity(AdoS0BarcodeRuleUpsertDto dto)
    {
        var e = new AdoS0BarCodeNbr
        {
            CompanyRefId = dto.CompanyRefId,
            FactoryRefId = dto.FactoryRefId,
            DomainCode = dto.DomainCode ?? string.Empty,
            Customer = dto.Customer,
            Type = dto.Type,
            WaterRules = dto.WaterRules,
            WaterLen = dto.WaterLen,
            Separator = dto.Separator,
            FirmLength = dto.FirmLength,
            CreateUser = dto.CreateUser
        };
        CopyFirmStrings(dto, e);
        return e;
    }

    /// <summary>
    /// Copies all twelve segment groups (value, length and note for each) and is shared by create
    /// and update.
    /// </summary>
    private static void CopyFirmStrings(AdoS0BarcodeRuleUpsertDto dto, AdoS0BarCodeNbr e)
    {
        e.FirmString1 = dto.FirmString1;
        e.FirmStringLen1 = dto.FirmStringLen1;
        e.FirmString1Note = dto.FirmString1Note;
        e.FirmString2 = dto.FirmString2;
        e.FirmStringLen2 = dto.FirmStringLen2;
        e.FirmString2Note = dto.FirmString2Note;
        e.FirmString3 = dto.FirmString3;
        e.FirmStringLen3 = dto.FirmStringLen3;
        e.FirmString3Note = dto.FirmString3Note;
        e.FirmString4 = dto.FirmString4;
        e.FirmStringLen4 = dto.FirmStringLen4;
        e.FirmString4Note = dto.FirmString4Note;
        e.FirmString5 = dto.FirmString5;
        e.FirmStringLen5 = dto.FirmStringLen5;
        e.FirmString5Note = dto.FirmString5Note;
        e.FirmString6 = dto.FirmString6;
        e.FirmStringLen6 = dto.FirmStringLen6;
        e.FirmString6Note = dto.FirmString6Note;
        e.FirmString7 = dto.FirmString7;
        e.FirmStringLen7 = dto.FirmStringLen7;
        e.FirmString7Note = dto.FirmString7Note;
        e.FirmString8 = dto.FirmString8;
        e.FirmStringLen8 = dto.FirmStringLen8;
        e.FirmString8Note = dto.FirmString8Note;
        e.FirmString9 = dto.FirmString9;
        e.FirmStringLen9 = dto.FirmStringLen9;
        e.FirmString9Note = dto.FirmString9Note;
        e.FirmString10 = dto.FirmString10;
        e.FirmStringLen10 = dto.FirmStringLen10;
        e.FirmString10Note = dto.FirmString10Note;
        e.FirmString11 = dto.FirmString11;
        e.FirmStringLen11 = dto.FirmStringLen11;
        e.FirmString11Note = dto.FirmString11Note;
        e.FirmString12 = dto.FirmString12;
        e.FirmStringLen12 = dto.FirmStringLen12;
        e.FirmString12Note = dto.FirmString12Note;
    }

    /// <summary>
    /// Fills SuppName on each rule. A rule with no matching supplier gets null, and a blank
    /// Customer leaves SuppName untouched.
    /// </summary>
    private async Task ApplySuppNameAsync(List<AdoS0BarCodeNbr> rules)
    {
        if (rules.Count == 0) return;
        // Distinct non-blank customer codes let one IN-style query fetch every candidate supplier
        // at once.
        var customerCodes = rules.Select(r => r.Customer).Where(c => !string.IsNullOrWhiteSpace(c)).Distinct().ToList();
        if (customerCodes.Count == 0) return;
        var suppList = await _suppRep.AsQueryable()
            .Where(s => customerCodes.Contains(s.Supp))
            .ToListAsync();
        foreach (var rule in rules)
        {
            if (string.IsNullOrWhiteSpace(rule.Customer)) continue;
            // The in-memory match also requires the same factory and ignores case. For example, a
            // Customer value "abc" finds a supplier coded "ABC" in the same factory, provided the
            // database query returned that supplier.
            var supp = suppList.Find(s => s.FactoryRefId == rule.FactoryRefId && string.Equals(s.Supp, rule.Customer, StringComparison.OrdinalIgnoreCase));
            rule.SuppName = supp?.SortName;
        }
    }
}
