/*
 * Writes one order operation record into the shared SysLogOp table through the SqlSugar
 * repository. Account, name and tenant come from the current UserManager, and the before/after
 * JSON is packed into RequestParam. Any exception is swallowed, so a logging failure never breaks
 * the calling business operation.
 */
using System.Text.Json;

namespace Admin.NET.Plugin.DradaVo.Order;

/// <summary>
/// 订单相关的操作日志(写入主项目统一的 SysLogOp 表,报表中心「日志 → 操作日志」可见)。
/// </summary>
public class SeOrderOperationLogService : ITransient, IPrivateDependency
{
    private readonly SqlSugarRepository<SysLogOp> _logOpRep;
    private readonly UserManager _userManager;

    public SeOrderOperationLogService(SqlSugarRepository<SysLogOp> logOpRep, UserManager userManager)
    {
        _logOpRep = logOpRep;
        _userManager = userManager;
    }

    /// <summary>写一条订单操作日志（失败静默，不影响业务）。</summary>
    public async Task WriteAsync(SeOrderOperationLogDto dto)
    {
        try
        {
            // A dto UserId of zero or less falls back to the current user's id. Account, real name
            // and tenant always come from the current user.
            var userId = dto.UserId > 0 ? dto.UserId : _userManager.UserId;
            // 写 ServiceParam 供日志中心「参数」列解析变动前/变动后；message 为可读修改说明
            string? extraJson = null;
            // The parameter JSON is written only when at least one snapshot is non-empty;
            // otherwise RequestParam stays null.
            if (!string.IsNullOrEmpty(dto.BeforeJson) || !string.IsNullOrEmpty(dto.AfterJson))
            {
                // Null options mean default serializer settings, so non-ASCII text, including the
                // embedded snapshot strings, is escaped here, unlike the helper's relaxed output.
                extraJson = JsonSerializer.Serialize(new
                {
                    表名 = dto.TableName,
                    业务ID = dto.KeyValue,
                    BeforeJson = dto.BeforeJson,
                    AfterJson = dto.AfterJson
                }, options: null);
            }

            // The timestamp is local server time, and the status is fixed at "200" with
            // Information level whatever the action.
            await _logOpRep.InsertAsync(new SysLogOp
            {
                Id = YitIdHelper.NextId(),
                DisplayTitle = dto.Action,
                ControllerName = dto.TableName,
                ActionName = dto.Action,
                Message = dto.Content,
                RequestParam = extraJson,
                LogDateTime = DateTime.Now,
                Account = _userManager.Account,
                RealName = _userManager.RealName,
                CreateUserId = userId,
                TenantId = _userManager.TenantId,
                Status = "200",
                LogLevel = Microsoft.Extensions.Logging.LogLevel.Information,
            });
        }
        catch
        {
            // 日志写失败不影响业务
        }
    }
}
