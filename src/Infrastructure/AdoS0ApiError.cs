/*
 * Turns failures on /api/s0/ routes into a uniform body of Code and Message plus an HTTP status.
 * The result filter rewrites 404 and 400 results produced during the request into that body. The
 * exception filter maps unhandled exceptions: duplicate-key database errors become 409 with a code
 * chosen by request path prefix, and any other exception becomes 500. Both filters check the path
 * first, so responses on other routes are left untouched. A result already carrying
 * AdoS0ApiErrorResponse passes through unchanged, so codes built with the helpers here keep their
 * values.
 */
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

/// <summary>
/// This is the error body sent to clients. Code holds one of the AdoS0ErrorCodes values and Message
/// holds the text to show.
/// </summary>
public sealed class AdoS0ApiErrorResponse
{
    public string Code { get; init; } = string.Empty;

    public string Message { get; init; } = string.Empty;
}

public static class AdoS0ApiErrors
{
    /// <summary>
    /// Entries are tested in array order and the first case-insensitive prefix match wins. Matching
    /// is by raw string prefix, so "/api/s0/sales/customers/5" also matches the customers entry.
    /// Any path that matches no entry gets the generic DuplicateCode.
    /// </summary>
    private static readonly (string Prefix, string Code, string Message)[] DuplicateCodeMappings =
    {
        ("/api/s0/sales/customers", AdoS0ErrorCodes.CustomerCodeExists, "客户编码已存在"),
        ("/api/s0/sales/materials", AdoS0ErrorCodes.MaterialCodeExists, "物料编码已存在"),
        ("/api/s0/supply/suppliers", AdoS0ErrorCodes.SupplierCodeExists, "供应商编码已存在"),
        ("/api/s0/manufacturing/standard-operations", AdoS0ErrorCodes.DuplicateCode, "标准工序名称已存在"),
        ("/api/s0/manufacturing/production-lines", AdoS0ErrorCodes.DuplicateCode, "生产线编码已存在"),
        ("/api/s0/manufacturing/routings", AdoS0ErrorCodes.DuplicateCode, "工艺路线编码已存在"),
        ("/api/s0/manufacturing/work-order-controls", AdoS0ErrorCodes.DuplicateCode, "工单控制参数编码已存在"),
        ("/api/s0/manufacturing/person-skills", AdoS0ErrorCodes.DuplicateCode, "人员技能编码已存在"),
        ("/api/s0/manufacturing/line-posts", AdoS0ErrorCodes.DuplicateCode, "线体岗位编码已存在"),
        ("/api/s0/manufacturing/work-centers", AdoS0ErrorCodes.DuplicateCode, "工作中心编码已存在"),
        ("/api/s0/manufacturing/preprocess-elements", AdoS0ErrorCodes.DuplicateCode, "前处理要素编码已存在"),
        ("/api/s0/manufacturing/sop-file-types", AdoS0ErrorCodes.DuplicateCode, "SOP 文件类型编码已存在"),
        ("/api/s0/manufacturing/sop-documents", AdoS0ErrorCodes.DuplicateCode, "SOP 文档编码已存在"),
        ("/api/s0/warehouse/departments", AdoS0ErrorCodes.DepartmentCodeExists, "部门编码已存在"),
        ("/api/s0/warehouse/employees", AdoS0ErrorCodes.EmployeeCodeExists, "员工编码已存在"),
        ("/api/s0/warehouse/cost-centers", AdoS0ErrorCodes.CostCtrCodeExists, "成本中心编码已存在"),
        ("/api/s0/warehouse/locations", AdoS0ErrorCodes.LocationCodeExists, "库位编码已存在"),
        ("/api/s0/warehouse/location-shelves", AdoS0ErrorCodes.LocationShelfCodeExists, "货架编码已存在"),
        ("/api/s0/warehouse/barcode-rules", AdoS0ErrorCodes.BarcodeRuleCodeExists, "条码规则已存在"),
        ("/api/s0/warehouse/label-types", AdoS0ErrorCodes.LabelTypeCodeExists, "标签类型编码已存在"),
        ("/api/s0/warehouse/nbr-types", AdoS0ErrorCodes.NbrTypeCodeExists, "单号类型编码已存在"),
        ("/api/s0/warehouse/nbr-controls", AdoS0ErrorCodes.NbrControlCodeExists, "单号规则编码已存在"),
        ("/api/s0/warehouse/item-packs", AdoS0ErrorCodes.ItemPackCodeExists, "物料包装规格已存在"),
        ("/api/s0/warehouse/emp-work-duties", AdoS0ErrorCodes.DuplicateCode, "物料职责记录已存在"),
        ("/api/s0/warehouse/task-assignments", AdoS0ErrorCodes.TaskAssignmentCodeExists, "任务指派记录已存在"),
    };

    public static bool IsS0Request(PathString path)
    {
        // A null path returns false. The trailing slash means "/api/s0" by itself does not count
        // as an S0 request.
        return path.Value?.StartsWith("/api/s0/", StringComparison.OrdinalIgnoreCase) == true;
    }

    public static ObjectResult InvalidRequest(string message)
    {
        // A null or blank message is replaced by a default text, so the body never has an empty
        // Message.
        return Create(StatusCodes.Status400BadRequest, AdoS0ErrorCodes.InvalidRequest, string.IsNullOrWhiteSpace(message) ? "请求参数非法" : message);
    }

    public static ObjectResult InvalidReference(string code, string message)
    {
        return Create(StatusCodes.Status400BadRequest, code, message);
    }

    public static ObjectResult Conflict(string code, string message)
    {
        return Create(StatusCodes.Status409Conflict, code, message);
    }

    public static ObjectResult NotFound(string message = "记录不存在")
    {
        return Create(StatusCodes.Status404NotFound, AdoS0ErrorCodes.RecordNotFound, message);
    }

    public static ObjectResult InternalServerError(string message = "系统繁忙，请稍后再试")
    {
        return Create(StatusCodes.Status500InternalServerError, AdoS0ErrorCodes.InternalServerError, message);
    }

    /// <summary>
    /// A bare NotFoundResult has no body, so it gets the default message. NotFoundObjectResult
    /// keeps any message found in its value. Both 400 forms are normalized into error codes, and
    /// results with other types or statuses, such as 200, are returned unchanged.
    /// </summary>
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
            ObjectResult objectResult when objectResult.StatusCode == StatusCodes.Status400BadRequest => WrapBadRequest(objectResult),
            _ => result
        };
    }

    /// <summary>
    /// This returns false only for non-S0 paths. For any S0 path it returns true with a 409 or 500
    /// result, so the caller treats every S0 exception as handled.
    /// </summary>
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
        // If no message can be extracted from the value, the default text is used.
        // ResolveBadRequest then always receives a non-null string.
        var message = ExtractMessage(result.Value) ?? "请求参数非法";
        var (code, normalizedMessage) = ResolveBadRequest(message);
        return Create(StatusCodes.Status400BadRequest, code, normalizedMessage);
    }

    /// <summary>
    /// The trimmed message is compared to a fixed set of exact texts, each with its own code. Any
    /// other text containing "引用无效" maps to the generic InvalidReference code, and the rest map to
    /// InvalidRequest. For example, " 物料主数据引用无效 " gives MaterialReferenceInvalid with the trimmed
    /// text. A message flattened from several validation errors matches none of the exact texts.
    /// </summary>
    private static (string Code, string Message) ResolveBadRequest(string message)
    {
        var normalized = message.Trim();
        return normalized switch
        {
            "BOM 至少包含一行子项" => (AdoS0ErrorCodes.BomItemRequired, normalized),
            "同一 BOM 下子项物料不能重复" => (AdoS0ErrorCodes.BomItemDuplicate, normalized),
            "父项物料不能同时作为本子项出现" => (AdoS0ErrorCodes.BomParentConflict, normalized),
            "数量分母不能为 0" => (AdoS0ErrorCodes.BomQtyDenominatorZero, normalized),
            "工艺路线至少包含一道工序" => (AdoS0ErrorCodes.RoutingOperationRequired, normalized),
            "存在无效的标准工序引用" => (AdoS0ErrorCodes.StandardOperationReferenceInvalid, normalized),
            "物料主数据引用无效" => (AdoS0ErrorCodes.MaterialReferenceInvalid, normalized),
            "前处理要素引用无效" => (AdoS0ErrorCodes.PreprocessElementReferenceInvalid, normalized),
            "生产要素参数引用无效" => (AdoS0ErrorCodes.ElementParamReferenceInvalid, normalized),
            "存在无效的生产要素参数引用" => (AdoS0ErrorCodes.ElementParamReferenceInvalid, normalized),
            "存在无效的人员技能主数据引用" => (AdoS0ErrorCodes.PersonSkillReferenceInvalid, normalized),
            _ when normalized.Contains("引用无效", StringComparison.Ordinal) => (AdoS0ErrorCodes.InvalidReference, normalized),
            _ => (AdoS0ErrorCodes.InvalidRequest, normalized)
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

        return (AdoS0ErrorCodes.DuplicateCode, "编码已存在");
    }

    /// <summary>
    /// The type checks run in order. ValidationProblemDetails is tested before ProblemDetails
    /// because it derives from it, and the more general check would otherwise hide its Errors. Last
    /// comes a case-insensitive public "message" property found by reflection, which covers
    /// anonymous objects such as new { message = "..." }. If nothing matches, the method returns
    /// null and callers supply their own default.
    /// </summary>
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

    /// <summary>
    /// Each message is prefixed with its key unless the key is blank. Blank messages are dropped,
    /// and the rest are joined with a full-width semicolon. For example, {"Qty": ["a"], "": ["b"]}
    /// gives "Qty: a；b", and an empty dictionary gives the default text.
    /// </summary>
    private static string FlattenErrors(IDictionary<string, string[]> errors)
    {
        var messages = errors
            .SelectMany(pair => pair.Value.Select(message =>
                string.IsNullOrWhiteSpace(pair.Key) ? message : $"{pair.Key}: {message}"))
            .Where(message => !string.IsNullOrWhiteSpace(message))
            .ToList();

        return messages.Count > 0 ? string.Join("；", messages) : "请求参数非法";
    }

    /// <summary>
    /// The whole InnerException chain is searched, because the database error is usually wrapped by
    /// ORM exceptions. Only two duplicate-key message texts are recognized, matched
    /// case-insensitively.
    /// </summary>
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

/// <summary>
/// As an always-run result filter, it also sees results from short-circuiting filters, such as
/// automatic model-validation 400s and the exception filter's result. The replacement must happen
/// before next(), because next() executes the result.
/// </summary>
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

    /// <summary>
    /// Exceptions on non-S0 paths are left unhandled, so other handlers still see them. Duplicate
    /// conflicts are logged as warnings and all other exceptions as errors.
    /// </summary>
    public Task OnExceptionAsync(ExceptionContext context)
    {
        if (!AdoS0ApiErrors.TryMapUnhandledException(context.HttpContext.Request.Path, context.Exception, out var result) || result is null)
        {
            return Task.CompletedTask;
        }

        if (result.StatusCode == StatusCodes.Status409Conflict)
        {
            _logger.LogWarning(context.Exception, "S0 duplicate conflict: {Path}", context.HttpContext.Request.Path);
        }
        else
        {
            _logger.LogError(context.Exception, "S0 unhandled exception: {Path}", context.HttpContext.Request.Path);
        }

        context.Result = result;
        // Marking the exception handled stops it from propagating, so the mapped result becomes
        // the response.
        context.ExceptionHandled = true;
        return Task.CompletedTask;
    }
}
