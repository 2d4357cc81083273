/*
 * Reads and saves the work-order control settings record for a domain, with one record expected
 * per domain. The GET action returns the lowest-Id record whose Domain equals the trimmed query
 * value. Upsert finds an existing record by Id or by domain, then either inserts a new one or
 * overwrites its settings fields. Both actions trim the domain in the same way, so a value saved
 * by upsert can be found again by GET.
 */
using System;
using System.Linq;
using System.Threading.Tasks;
using Admin.NET.Core;
using Admin.NET.Plugin.DradaVo.Dto.S0.Manufacturing;
using Admin.NET.Plugin.DradaVo.Entity.S0.Manufacturing;
using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Mvc;
using Yitter.IdGenerator;

namespace Admin.NET.Plugin.DradaVo.Controllers.S0.Manufacturing;

[ApiController]
[Route("api/s0/manufacturing/work-ord-control")]
[NonUnify]
public class AdoS0WorkOrdControlController : ControllerBase
{
    private readonly SqlSugarRepository<AdoS0WorkOrdControl> _rep;

    public AdoS0WorkOrdControlController(SqlSugarRepository<AdoS0WorkOrdControl> rep)
    {
        _rep = rep;
    }

    [HttpGet]
    public async Task<IActionResult> GetOneAsync([FromQuery] AdoS0WorkOrdControlGetDto q)
    {
        // The stored Domain is trimmed by upsert, so the query value is trimmed too; otherwise "
        // A1" would not match "A1".
        var domain = q.Domain.Trim();
        var e = await _rep.AsQueryable()
            .Where(x => x.Domain == domain)
            .OrderBy(x => x.Id)
            .FirstAsync();
        return Ok(e);
    }

    [HttpPost("upsert")]
    public async Task<IActionResult> UpsertAsync(
        [FromBody] AdoS0WorkOrdControlUpsertDto dto)
    {
        var now = DateTime.Now;
        var domain = dto.Domain.Trim();
        AdoS0WorkOrdControl? entity = null;
        // The pattern is false for a null Id and for zero or a negative Id. In those cases the
        // record is found by domain alone. An Id that matches no row also falls through to the
        // domain lookup below.
        if (dto.Id is > 0)
            entity = await _rep.GetByIdAsync(dto.Id.Value);
        entity ??= await _rep.AsQueryable()
            .Where(x => x.Domain == domain)
            .OrderBy(x => x.Id)
            .FirstAsync();

        if (entity is null)
        {
            // On insert, each creation field falls back to the matching update field. For example,
            // if only UpdateTime is sent, CreateTime and UpdateTime get the same value. If neither
            // time is sent, both get the server's local time.
            entity = new AdoS0WorkOrdControl
            {
                Domain = domain,
                EnteringPer = dto.EnteringPer,
                PaintingPer = dto.PaintingPer,
                IssuedInterval = dto.IssuedInterval,
                PostVarsatSFC = dto.PostVarsatSFC,
                IsIssued = dto.IsIssued,
                IsPrintRejectBarcode = dto.IsPrintRejectBarcode,
                IsPrintScrapBarcode = dto.IsPrintScrapBarcode,
                IsQualityConfirm = dto.IsQualityConfirm,
                IsActive = dto.IsActive,
                IsConfirm = dto.IsConfirm,
                CreateUser = dto.CreateUser ?? dto.UpdateUser,
                CreateTime = dto.CreateTime ?? dto.UpdateTime ?? now,
                UpdateUser = dto.UpdateUser,
                UpdateTime = dto.UpdateTime ?? now
            };
            await _rep.AsInsertable(entity).ExecuteReturnEntityAsync();
            return Ok(entity);
        }

        // Updating by Id can move a record to a different domain. CreateUser and CreateTime are
        // left as stored, while every settings flag is overwritten from the dto.
        entity.Domain = domain;
        entity.EnteringPer = dto.EnteringPer;
        entity.PaintingPer = dto.PaintingPer;
        entity.IssuedInterval = dto.IssuedInterval;
        entity.PostVarsatSFC = dto.PostVarsatSFC;
        entity.IsIssued = dto.IsIssued;
        entity.IsPrintRejectBarcode = dto.IsPrintRejectBarcode;
        entity.IsPrintScrapBarcode = dto.IsPrintScrapBarcode;
        entity.IsQualityConfirm = dto.IsQualityConfirm;
        entity.IsActive = dto.IsActive;
        entity.IsConfirm = dto.IsConfirm;
        entity.UpdateUser = dto.UpdateUser;
        entity.UpdateTime = dto.UpdateTime ?? now;
        await _rep.AsUpdateable(entity).ExecuteCommandAsync();
        return Ok(entity);
    }
}
