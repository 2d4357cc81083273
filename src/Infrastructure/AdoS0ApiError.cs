using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Threading.Tasks;
using Microsoft.AspNetCore.Http;
using Microsoft.AspNetCore.Mvc;
using Microsoft.AspNetCore.Mvc.Filters;
using Microsoft.Extensions.Logging;

namespace Admin.NET.Plugin.DradaVo.Infrastructure;

public sealed class AdoS0ApiErrorResponse
{
    public string Code { get; init; } = string.Empty;

    public string Message { get; init; } = string.Empty;
}

public static class AdoS0ApiErrors
{
    private static readonly (string Prefix, string Code, string Message)[] DuplicateCodeMappings =
    {
        ("/api/s0/sales/customers", "S02001", "客户编码已存在"),
        ("/api/s0/sales/materials", "S02002", "物料编码已存在"),
        ("/api/s0/supply/suppliers", "S02004", "供应商编码已存在"),
        ("/api/s0/manufacturing/standard-operations", "S01004", "标准工序名称已存在"),
        ("/api/s0/manufacturing/production-lines", "S01004", "生产线编码已存在"),
        ("/api/s0/manufacturing/routings", "S01004", "工艺路线编码已存在"),
        ("/api/s0/manufacturing/work-order-controls", "S01004", "工单控制参数编码已存在"),
        ("/api/s0/manufacturing/person-skills", "S01004", "人员技能编码已存在"),
        ("/api/s0/manufacturing/line-posts", "S01004", "线体岗位编码已存在"),
        ("/api/s0/manufacturing/work-centers", "S01004", "工作中心编码已存在"),
        ("/api/s0/manufacturing/preprocess-elements", "S01004", "前处理要素编码已存在"),
        ("/api/s0/manufacturing/sop-file-types", "S01004", "SOP 文件类型编码已存在"),
        ("/api/s0/manufacturing/sop-documents", "S01004", "SOP 文档编码已存在"),
        ("/api/s0/warehouse/departments", "S04001", "部门编码已存在"),
        ("/api/s0/warehouse/employees", "S04002", "员工编码已存在"),
        ("/api/s0/warehouse/cost-centers", "S04003", "成本中心编码已存在"),
        ("/api/s0/warehouse/locations", "S04004", "库位编码已存在"),
        ("/api/s0/warehouse/location-shelves", "S04005", "货架编码已存在"),
        ("/api/s0/warehouse/barcode-rules", "S04006", "条码规则已存在"),
        ("/api/s0/warehouse/label-types", "S04007", "标签类型编码已存在"),
        ("/api/s0/warehouse/nbr-types", "S04008", "单号类型编码已存在"),
        ("/api/s0/warehouse/nbr-controls", "S04009", "单号规则编码已存在"),
        ("/api/s0/warehouse/item-packs", "S04010", "物料包装规格已存在"),
        ("/api/s0/warehouse/emp-work-duties", "S01004", "物料职责记录已存在"),
        ("/api/s0/warehouse/task-assignments", "S04011", "任务指派记录已存在"),
    };

    public static bool IsS0Request(PathString path)
    {
        return path.Value?.StartsWith("/api/s0/", StringComparison.OrdinalIgnoreCase) == true;
    }

    public static ObjectResult InvalidRequest(string message)
    {
        return Create(400, "S01002", string.IsNullOrWhiteSpace(message) ? "请求参数非法" : message);
    }

    public static ObjectResult InvalidReference(string code, string message)
    {
        return Create(400, code, message);
    }

    public static ObjectResult Conflict(string code, string message)
    {
        return Create(409, code, message);
    }

    public static ObjectResult NotFound(string message = "记录不存在")
    {
        return Create(404, "S01001", message);
    }

    public static ObjectResult InternalServerError(string message = "系统繁忙，请稍后再试")
    {
        return Create(500, "S01999", message);
    }

    public static IActionResult WrapResult(IActionResult result)
    {
        if (result is ObjectResult { Value: AdoS0ApiErrorResponse })
        {
            return result;
        }

        return result switch
        {
            NotFoundResult => NotFound("记录不存在"),
            NotFoundObjectResult notFoundObjectResult => NotFound(ExtractMessage(notFoundObjectResult.Value) ?? "记录不存在"),
            BadRequestObjectResult badRequestObjectResult => WrapBadRequest(badRequestObjectResult),
            ObjectResult objectResult when objectResult.StatusCode == 400 => WrapBadRequest(objectResult),
            _ => result
        };
    }

    public static bool TryMapUnhandledException(PathString path, Exception exception, out ObjectResult? result)
    {
        result = null;
        if (!IsS0Request(path))
        {
            return false;
        }

        if (ContainsDuplicateKey(exception))
        {
            var (code, message) = ResolveDuplicateCode(path);
            result = Conflict(code, message);
            return true;
        }

        result = InternalServerError("系统繁忙，请稍后再试");
        return true;
    }

    private static ObjectResult WrapBadRequest(ObjectResult result)
    {
        var message = ExtractMessage(result.Value) ?? "请求参数非法";
        var (code, normalizedMessage) = ResolveBadRequest(message);
        return Create(400, code, normalizedMessage);
    }

    private static (string Code, string Message) ResolveBadRequest(string message)
    {
        var normalized = message.Trim();
        return normalized switch
        {
            "BOM 至少包含一行子项" => ("S03001", normalized),
            "同一 BOM 下子项物料不能重复" => ("S03002", normalized),
            "父项物料不能同时作为本子项出现" => ("S03003", normalized),
            "数量分母不能为 0" => ("S03004", normalized),
            "工艺路线至少包含一道工序" => ("S03005", normalized),
            "存在无效的标准工序引用" => ("S03006", normalized),
            "物料主数据引用无效" => ("S03007", normalized),
            "前处理要素引用无效" => ("S03008", normalized),
            "生产要素参数引用无效" => ("S03009", normalized),
            "存在无效的生产要素参数引用" => ("S03009", normalized),
            "存在无效的人员技能主数据引用" => ("S03010", normalized),
            _ when normalized.Contains("引用无效", StringComparison.Ordinal) => ("S01003", normalized),
            _ => ("S01002", normalized)
        };
    }

    private static (string Code, string Message) ResolveDuplicateCode(PathString path)
    {
        var requestPath = path.Value ?? string.Empty;
        foreach (var (prefix, code, message) in DuplicateCodeMappings)
        {
            if (requestPath.StartsWith(prefix, StringComparison.OrdinalIgnoreCase))
            {
                return (code, message);
            }
        }

        return ("S01004", "编码已存在");
    }

    private static string? ExtractMessage(object? value)
    {
        if (value is null)
        {
            return null;
        }

        if (value is string text)
        {
            return text;
        }

        if (value is ValidationProblemDetails validationProblemDetails)
        {
            return FlattenErrors(validationProblemDetails.Errors);
        }

        if (value is ProblemDetails problemDetails)
        {
            return problemDetails.Detail ?? problemDetails.Title;
        }

        if (value is IDictionary<string, string[]> errors)
        {
            return FlattenErrors(errors);
        }

        if (value is IDictionary<string, object?> objectDictionary)
        {
            foreach (var pair in objectDictionary)
            {
                if (pair.Key.Equals("message", StringComparison.OrdinalIgnoreCase))
                {
                    return pair.Value?.ToString();
                }
            }
        }

        var messageProperty = value.GetType().GetProperty("message", BindingFlags.Instance | BindingFlags.Public | BindingFlags.IgnoreCase);
        return messageProperty?.GetValue(value)?.ToString();
    }

    private static string FlattenErrors(IDictionary<string, string[]> errors)
    {
        var messages = errors
            .SelectMany(pair => pair.Value.Select(message =>
                string.IsNullOrWhiteSpace(pair.Key) ? message : $"{pair.Key}: {message}"))
            .Where(message => !string.IsNullOrWhiteSpace(message))
            .ToList();

        return messages.Count > 0 ? string.Join("；", messages) : "请求参数非法";
    }

    private static bool ContainsDuplicateKey(Exception exception)
    {
        for (Exception? current = exception; current is not null; current = current.InnerException)
        {
            var message = current.Message;
            if (string.IsNullOrWhiteSpace(message))
            {
                continue;
            }

            if (message.Contains("Duplicate entry", StringComparison.OrdinalIgnoreCase)
                || message.Contains("UNIQUE constraint failed", StringComparison.OrdinalIgnoreCase))
            {
                return true;
            }
        }

        return false;
    }

    private static ObjectResult Create(int statusCode, string code, string message)
    {
        return new ObjectResult(new AdoS0ApiErrorResponse
        {
            Code = code,
            Message = message
        })
        {
            StatusCode = statusCode
        };
    }
}

public sealed class AdoS0ResultFilter : IAsyncAlwaysRunResultFilter
{
    public async Task OnResultExecutionAsync(ResultExecutingContext context, ResultExecutionDelegate next)
    {
        if (AdoS0ApiErrors.IsS0Request(context.HttpContext.Request.Path))
        {
            context.Result = AdoS0ApiErrors.WrapResult(context.Result);
        }

        await next();
    }
}

public sealed class AdoS0ExceptionFilter : IAsyncExceptionFilter
{
    private readonly ILogger<AdoS0ExceptionFilter> _logger;

    public AdoS0ExceptionFilter(ILogger<AdoS0ExceptionFilter> logger)
    {
        _logger = logger;
    }

    public Task OnExceptionAsync(ExceptionContext context)
    {
        if (!AdoS0ApiErrors.TryMapUnhandledException(context.HttpContext.Request.Path, context.Exception, out var result) || result is null)
        {
            return Task.CompletedTask;
        }

        if (result.StatusCode == 409)
        {
            _logger.LogWarning(context.Exception, "S0 duplicate conflict: {Path}", context.HttpContext.Request.Path);
        }
        else
        {
            _logger.LogError(context.Exception, "S0 unhandled exception: {Path}", context.HttpContext.Request.Path);
        }

        context.Result = result;
        context.ExceptionHandled = true;
        return Task.CompletedTask;
    }
}
