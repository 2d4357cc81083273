/*
 * Serves read-only data for a kanban dashboard: a day-level KPI summary per module, the latest
 * alerts, a drill-down for one module, and the choice lists for a filter panel. The first three
 * endpoints run raw SQL through the client's Ado API and map the selected column aliases onto the
 * private DTOs at the end of the class. The filter-options endpoint uses typed Queryable reads
 * over order, work-order and plan entities instead. The endpoints share only the injected client
 * and can be called in any order; tenant and factory both default to 1 when not supplied.
 */
using System.Threading.Tasks;
using Admin.NET.Plugin.DradaVo.Entity;

namespace Admin.NET.Plugin.DradaVo.Controllers;

[ApiController]
[Route("api/[controller]")]
[AllowAnonymous]
[NonUnify]
public class DradavoKanbanController : ControllerBase
{
    /// <summary>
    /// Shared database client used for both raw SQL and typed queries; every call in this
    /// controller only reads.
    /// </summary>
    private readonly ISqlSugarClient _db;

    public DradavoKanbanController(ISqlSugarClient db)
    {
        _db = db;
    }

    /// <summary>
    /// Returns every non-deleted level-1 KPI row for the tenant and factory, ordered by module
    /// code, with no paging or limit.
    /// </summary>
    [HttpGet("home-l1")]
    public async Task<IActionResult> GetHomeL1([FromQuery] long tenantId = 1, [FromQuery] long factoryId = 1)
    {
        // Each alias must match a HomeL1Dto property name, because the alias is what lets the row
        // mapping fill that property.
        var sql = @"SELECT module_code AS ModuleCode, metric_code AS MetricCode, metric_value AS MetricValue,
       target_value AS TargetValue, status_color AS StatusColor, trend_flag AS TrendFlag
FROM ado_s9_kpi_value_l1_day
WHERE tenant_id=@tenantId AND factory_id=@factoryId AND is_deleted=0
ORDER BY module_code";
        var data = await _db.Ado.SqlQueryAsync<HomeL1Dto>(sql, new { tenantId, factoryId });
        return Ok(data);
    }

    [HttpGet("s8-alerts")]
    public async Task<IActionResult> GetS8Alerts([FromQuery] long tenantId = 1, [FromQuery] long factoryId = 1)
    {
        // Takes the six newest alerts. The time is cut to hours and minutes, and the module is the
        // text before the first underscore of metric_code, so "S3_TEMP" gives "S3". When
        // metric_code is null the module becomes "S8", and null message or level columns get fixed
        // default values.
        var sql = @"SELECT DATE_FORMAT(alert_time, '%H:%i') AS Time,
       IFNULL(SUBSTRING_INDEX(metric_code, '_', 1), 'S8') AS Module,
       IFNULL(message, '异常告警') AS Message,
       IFNULL(level_code, 'medium') AS LevelCode
FROM ado_s8_alert_record
WHERE tenant_id=@tenantId AND factory_id=@factoryId AND is_deleted=0
ORDER BY alert_time DESC
LIMIT 6";
        var data = await _db.Ado.SqlQueryAsync<S8AlertDto>(sql, new { tenantId, factoryId });

        // Adds a display label next to the raw level code. Since SQL already turns a null level
        // into "medium", only unknown codes such as "low" reach the default arm.
        var result = data.Select(x => new
        {
            x.Time,
            x.Module,
            x.Message,
            x.LevelCode,
            Level = x.LevelCode switch
            {
                "critical" => "严重",
                "high" => "高",
                "medium" => "中",
                _ => "一般"
            }
        });

        return Ok(result);
    }

    [HttpGet("module-detail")]
    public async Task<IActionResult> GetModuleDetail([FromQuery] string moduleCode = "S1", [FromQuery] long tenantId = 1, [FromQuery] long factoryId = 1)
    {
        // A blank code falls back to "S1" and any other code is upper-cased, so "s3" becomes "S3".
        // The alert query compares against upper-cased columns, which is why this matters there.
        moduleCode = string.IsNullOrWhiteSpace(moduleCode) ? "S1" : moduleCode.ToUpperInvariant();

        var l2 = new List<KpiDetailDto>();
        var l3 = new List<KpiDetailDto>();
        var alerts = new List<S8AlertDto>();

        // If the module-filtered level-2 query throws, the catch runs a second query with no
        // module filter and a blank ModuleCode. That query returns the 30 rows with the highest id
        // across all modules. An error in the retry itself is not caught and fails the request.
        try
        {
            var l2Sql = @"SELECT module_code AS ModuleCode, metric_code AS MetricCode, metric_code AS MetricName, metric_value AS MetricValue,
       target_value AS TargetValue, status_color AS StatusColor, trend_flag AS TrendFlag, NULL AS StatDate
FROM ado_s9_kpi_value_l2_day
WHERE tenant_id=@tenantId AND factory_id=@factoryId AND is_deleted=0 AND module_code=@moduleCode
ORDER BY id DESC, metric_code
LIMIT 30";
            l2 = await _db.Ado.SqlQueryAsync<KpiDetailDto>(l2Sql, new { moduleCode, tenantId, factoryId });
        }
        catch
        {
            var l2FallbackSql = @"SELECT '' AS ModuleCode, metric_code AS MetricCode, metric_code AS MetricName, metric_value AS MetricValue,
       target_value AS TargetValue, status_color AS StatusColor, trend_flag AS TrendFlag, NULL AS StatDate
FROM ado_s9_kpi_value_l2_day
WHERE tenant_id=@tenantId AND factory_id=@factoryId AND is_deleted=0
ORDER BY id DESC
LIMIT 30";
            l2 = await _db.Ado.SqlQueryAsync<KpiDetailDto>(l2FallbackSql, new { tenantId, factoryId });
        }

        // Same two-step pattern for level-3 indicators, with a limit of 60 rows instead of 30.
        try
        {
            var l3Sql = @"SELECT module_code AS ModuleCode, metric_code AS MetricCode, metric_code AS MetricName, metric_value AS MetricValue,
       target_value AS TargetValue, status_color AS StatusColor, trend_flag AS TrendFlag, NULL AS StatDate
FROM ado_s9_kpi_value_l3_day
WHERE tenant_id=@tenantId AND factory_id=@factoryId AND is_deleted=0 AND module_code=@moduleCode
ORDER BY id DESC, metric_code
LIMIT 60";
            l3 = await _db.Ado.SqlQueryAsync<KpiDetailDto>(l3Sql, new { moduleCode, tenantId, factoryId });
        }
        catch
        {
            var l3FallbackSql = @"SELECT '' AS ModuleCode, metric_code AS MetricCode, metric_code AS MetricName, metric_value AS MetricValue,
       target_value AS TargetValue, status_color AS StatusColor, trend_flag AS TrendFlag, NULL AS StatDate
FROM ado_s9_kpi_value_l3_day
WHERE tenant_id=@tenantId AND factory_id=@factoryId AND is_deleted=0
ORDER BY id DESC
LIMIT 60";
            l3 = await _db.Ado.SqlQueryAsync<KpiDetailDto>(l3FallbackSql, new { tenantId, factoryId });
        }

        try
        {
            // An alert belongs to the module when either its module_code or the prefix of
            // metric_code before the first underscore matches once upper-cased. This query also
            // keeps seconds in the time and leaves S8AlertDto.Module unset.
            var alertSql = @"SELECT DATE_FORMAT(alert_time, '%H:%i:%s') AS Time,
       IFNULL(level_code, 'medium') AS LevelCode,
       IFNULL(message, '异常告警') AS Message
FROM ado_s8_alert_record
WHERE tenant_id=@tenantId AND factory_id=@factoryId AND is_deleted=0
  AND (UPPER(IFNULL(module_code,''))=@moduleCode OR UPPER(IFNULL(SUBSTRING_INDEX(metric_code, '_', 1), ''))=@moduleCode)
ORDER BY alert_time DESC
LIMIT 20";
            alerts = await _db.Ado.SqlQueryAsync<S8AlertDto>(alertSql, new { moduleCode, tenantId, factoryId });
        }
        catch
        {
            // An alert failure is not fatal: the response is still sent, with an empty timeline.
            alerts = new List<S8AlertDto>();
        }

        // The timeline items rename the alert fields to time, event_name and event_type. The KPI
        // lists are returned as mapped.
        return Ok(new
        {
            moduleCode,
            subKpis = l2,
            indicators = l3,
            timeline = alerts.Select(x => new
            {
                time = x.Time,
                event_name = x.Message,
                event_type = x.LevelCode
            })
        });
    }

    /// <summary>
    /// Builds sorted, de-duplicated product, order-number and line lists. Product names come from
    /// orders, work orders and plans, and lines come from work-order work centers. The tenant and
    /// factory parameters do not filter any of these queries.
    /// </summary>
    [HttpGet("smart-ops-filter-options")]
    public async Task<IActionResult> GetSmartOpsFilterOptions(
        [FromQuery] long tenantId = 1,
        [FromQuery] long factoryId = 1)
    {
        _ = tenantId;
        _ = factoryId;

        // Ordinal sets de-duplicate after trimming, so " A" and "A" from different tables end up
        // as one entry, while "a" stays separate.
        var products = new HashSet<string>(StringComparer.Ordinal);
        var orderNos = new HashSet<string>(StringComparer.Ordinal);
        var lines = new HashSet<string>(StringComparer.Ordinal);

        try
        {
            var orderList = await _db.Queryable<AdoOrder>()
                .Where(x => x.Product != null && x.Product != "")
                .Select(x => x.Product)
                .Distinct()
                .ToListAsync();
            // The database filter drops only null and empty values; this also skips
            // whitespace-only strings before the trimmed value is added.
            foreach (var p in orderList.Where(s => !string.IsNullOrWhiteSpace(s)))
                products.Add(p!.Trim());
        }
        catch { }

        try
        {
            var orderNoList = await _db.Queryable<AdoOrder>()
                .Where(x => x.OrderNo != null && x.OrderNo != "")
                .Select(x => x.OrderNo)
                .Distinct()
                .ToListAsync();
            foreach (var n in orderNoList.Where(s => !string.IsNullOrWhiteSpace(s)))
                orderNos.Add(n!.Trim());
        }
        catch { }

        // The work-center query shares this try with the work-order product query, so if the first
        // one throws, the line list stays empty too.
        try
        {
            var workOrderProducts = await _db.Queryable<AdoWorkOrder>()
                .Where(x => x.Product != null && x.Product != "")
                .Select(x => x.Product)
                .Distinct()
                .ToListAsync();
            foreach (var p in workOrderProducts.Where(s => !string.IsNullOrWhiteSpace(s)))
                products.Add(p!.Trim());

            var workCenters = await _db.Queryable<AdoWorkOrder>()
                .Where(x => x.WorkCenter != null && x.WorkCenter != "")
                .Select(x => x.WorkCenter)
                .Distinct()
                .ToListAsync();
            foreach (var w in workCenters.Where(s => !string.IsNullOrWhiteSpace(s)))
                lines.Add(w!.Trim());
        }
        catch { }

        try
        {
            var planProducts = await _db.Queryable<AdoPlan>()
                .Where(x => x.ProductName != null && x.ProductName != "")
                .Select(x => x.ProductName)
                .Distinct()
                .ToListAsync();
            foreach (var p in planProducts.Where(s => !string.IsNullOrWhiteSpace(s)))
                products.Add(p!.Trim());
        }
        catch { }

        // Sources that failed simply contribute nothing, so each list may be empty. Ordinal
        // sorting puts uppercase before lowercase.
        return Ok(new
        {
            products = products.OrderBy(x => x, StringComparer.Ordinal).ToList(),
            orderNos = orderNos.OrderBy(x => x, StringComparer.Ordinal).ToList(),
            lines = lines.OrderBy(x => x, StringComparer.Ordinal).ToList()
        });
    }

    /// <summary>
    /// Row shape for the level-1 KPI query; the decimals are nullable so missing values map to
    /// null.
    /// </summary>
    private sealed class HomeL1Dto
    {
        public string ModuleCode { get; set; }
        public string MetricCode { get; set; }
        public decimal? MetricValue { get; set; }
        public decimal? TargetValue { get; set; }
        public string StatusColor { get; set; }
        public string TrendFlag { get; set; }
    }

    /// <summary>
    /// Alert row shape shared by both alert queries; Module is filled only by the s8-alerts query.
    /// </summary>
    private sealed class S8AlertDto
    {
        public string Time { get; set; }
        public string Module { get; set; }
        public string Message { get; set; }
        public string LevelCode { get; set; }
    }

    /// <summary>
    /// Row shape for level-2 and level-3 KPIs. MetricName repeats MetricCode, and StatDate is
    /// always null because the queries select NULL for it.
    /// </summary>
    private sealed class KpiDetailDto
    {
        public string ModuleCode { get; set; }
        public string MetricCode { get; set; }
        public string MetricName { get; set; }
        public decimal? MetricValue { get; set; }
        public decimal? TargetValue { get; set; }
        public string StatusColor { get; set; }
        public string TrendFlag { get; set; }
        public DateTime? StatDate { get; set; }
    }
}
