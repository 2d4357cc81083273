namespace Admin.NET.Plugin.DradaVo.Infrastructure;

/// <summary>
/// 列表分页防护：统一将调用方传入的 (page, pageSize) 收敛到安全区间，
/// 避免 0/负数/超大 PageSize 触发 OOM 或 Skip 越界。
/// </summary>
public static class PagingGuard
{
    /// <param name="page">1 起的页码</param>
    /// <param name="pageSize">每页大小</param>
    /// <param name="maxPageSize">上限，超过截断（默认 200）</param>
    public static (int Page, int PageSize) Normalize(int page, int pageSize, int maxPageSize = 200)
    {
        // Example: (0, 0) becomes (1, 10) and (3, 500) becomes (3, 200).
        if (page < 1) page = 1;
        // A pageSize below 1 falls back to 10, not to maxPageSize.
        if (pageSize < 1) pageSize = 10;
        if (pageSize > maxPageSize) pageSize = maxPageSize;
        return (page, pageSize);
    }
}
