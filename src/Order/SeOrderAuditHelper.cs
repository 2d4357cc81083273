/*
 * Turns an order header and its entry rows into flat label-to-text dictionaries, serialises them
 * as JSON snapshots, and compares a before and after state into a readable change summary.
 * BuildUpdateDiff builds both combined snapshots. It then walks the header dictionaries label by
 * label and matches entry rows by Id to report added, deleted and changed rows. All values pass
 * through OrderToFlat and EntryToFlat first, so equality is decided on the formatted strings, not
 * on the raw field values.
 */
using System.Text;
using System.Text.Encodings.Web;
using System.Text.Json;

namespace Admin.NET.Plugin.DradaVo.Order;

/// <summary>
/// 订单修改审计:生成可读 diff + 前后快照(监察追溯用)。
/// </summary>
internal static class SeOrderAuditHelper
{
    private static readonly JsonSerializerOptions JsonOpt = new()
    {
        WriteIndented = false,
        Encoder = JavaScriptEncoder.UnsafeRelaxedJsonEscaping,
    };

    // ------- 快照（扁平 key/value） -------

    public static string SnapshotOrderJson(SeOrder o)
    {
        return JsonSerializer.Serialize(OrderToFlat(o), JsonOpt);
    }

    public static string SnapshotEntriesJson(IEnumerable<SeOrderEntry> entries)
    {
        // Rows with a null EntrySeq sort as 0, so they come before row 1. OrderBy is stable, so
        // tied rows keep their input order.
        var list = entries.OrderBy(e => e.EntrySeq ?? 0).Select(EntryToFlat).ToList();
        return JsonSerializer.Serialize(list, JsonOpt);
    }

    /// <summary>订单主字段 + 明细为 JSON 对象（供 BeforeJson/AfterJson，便于日志中心解析查看）。</summary>
    public static string BuildCombinedSnapshotJson(SeOrder? order, List<SeOrderEntry> entries)
    {
        // The header becomes JSON null when no order is given, but entries must be non-null. The
        // anonymous property names become the JSON keys.
        var payload = new
        {
            主表 = order == null ? null : OrderToFlat(order),
            明细 = entries.OrderBy(e => e.EntrySeq ?? 0).Select(EntryToFlat).ToList()
        };
        return JsonSerializer.Serialize(payload, JsonOpt);
    }

    // ------- diff 文本 -------

    /// <summary>生成可读修改摘要|<paramref name="content"/> 中将列出"【字段】变动前：X → 变动后：Y"。</summary>
    public static (string content, string beforeJson, string afterJson) BuildUpdateDiff(
        SeOrder beforeOrder, List<SeOrderEntry> beforeEntries,
        SeOrder afterOrder, List<SeOrderEntry> afterEntries)
    {
        var beforeFull = BuildCombinedSnapshotJson(beforeOrder, beforeEntries);
        var afterFull = BuildCombinedSnapshotJson(afterOrder, afterEntries);

        var sb = new StringBuilder();
        // The bill number comes from the after-state, so a changed bill number shows its new value
        // in the title.
        sb.Append("修改订单，订单编号：").Append(afterOrder.BillNo ?? "—").Append('。').AppendLine();

        var beforeOrderFlat = OrderToFlat(beforeOrder);
        var afterOrderFlat = OrderToFlat(afterOrder);
        // Both dictionaries come from OrderToFlat with the same key set, so the union walks the
        // labels in declaration order. TryGetValue leaves null for a missing key.
        foreach (var key in beforeOrderFlat.Keys.Union(afterOrderFlat.Keys))
        {
            beforeOrderFlat.TryGetValue(key, out var oldVal);
            afterOrderFlat.TryGetValue(key, out var newVal);
            // string.Equals treats two nulls as equal, so a field that stays empty is not
            // reported.
            if (!string.Equals(oldVal, newVal))
            {
                sb.Append("  【").Append(key).Append("】")
                    .Append("变动前：「").Append(oldVal ?? "—").Append("」→ ")
                    .Append("变动后：「").Append(newVal ?? "—").AppendLine("」");
            }
        }

        // ToDictionary throws ArgumentException if either list holds two rows with the same Id.
        // Rows are matched by Id, not by line number, so renumbering a row shows up as a changed
        // line-number field.
        var beforeEntryDict = beforeEntries.ToDictionary(e => e.Id, e => e);
        var afterEntryDict = afterEntries.ToDictionary(e => e.Id, e => e);
        foreach (var id in beforeEntryDict.Keys.Union(afterEntryDict.Keys))
        {
            beforeEntryDict.TryGetValue(id, out var oldE);
            afterEntryDict.TryGetValue(id, out var newE);
            // A row present only in the after-state counts as an addition, and one present only in
            // the before-state as a deletion. Neither gets a field-by-field listing.
            if (oldE == null && newE != null)
            {
                sb.Append("  【新增明细】行").Append(newE.EntrySeq)
                    .Append(" 物料：").AppendLine(newE.ItemNumber ?? "—");
                continue;
            }
            if (oldE != null && newE == null)
            {
                sb.Append("  【删除明细】行").Append(oldE.EntrySeq)
                    .Append(" 物料：").AppendLine(oldE.ItemNumber ?? "—");
                continue;
            }
            // 两边都存在 → 比较字段
            if (oldE != null && newE != null)
            {
                var o = EntryToFlat(oldE);
                var n = EntryToFlat(newE);
                var changed = false;
                foreach (var key in o.Keys.Union(n.Keys))
                {
                    o.TryGetValue(key, out var oldVal);
                    n.TryGetValue(key, out var newVal);
                    if (!string.Equals(oldVal, newVal))
                    {
                        // The row header is printed once, before the row's first changed field,
                        // using the after-state line number and item. Rows with no differing field
                        // add no text.
                        if (!changed)
                        {
                            sb.Append("  【明细行").Append(newE.EntrySeq)
                                .Append("】物料 ").Append(newE.ItemNumber ?? "—").AppendLine();
                            changed = true;
                        }
                        sb.Append("    ").Append(key).Append("：")
                            .Append("变动前「").Append(oldVal ?? "—").Append("」→ ")
                            .Append("变动后「").Append(newVal ?? "—").AppendLine("」");
                    }
                }
            }
        }

        // If only the title line was written, there is no → and no add/delete marker, so the
        // content becomes the no-change message. For example, saving an unchanged order yields the
        // title followed by "（主表与明细字段无变化）".
        var content = sb.ToString().TrimEnd();
        if (content.IndexOf('→') < 0
            && content.IndexOf("【新增明细】", StringComparison.Ordinal) < 0
            && content.IndexOf("【删除明细】", StringComparison.Ordinal) < 0)
        {
            content = "修改订单，订单编号：" + (afterOrder.BillNo ?? "—") + "。（主表与明细字段无变化）";
        }

        return (content, beforeFull, afterFull);
    }

    // ------- 平展字典构建 -------

    private static Dictionary<string, string?> OrderToFlat(SeOrder o)
    {
        return new Dictionary<string, string?>
        {
            ["订单编号"] = o.BillNo,
            ["订单类型"] = o.OrderType == 1 ? "销售" : (o.OrderType == 2 ? "计划" : o.OrderType?.ToString()),
            ["客户编码"] = o.CustomNo,
            ["客户名称"] = o.CustomName,
            ["签订日期"] = o.Date?.ToString("yyyy-MM-dd"),
            ["客户级别"] = o.CustomLevel?.ToString(),
            ["加急"] = o.Urgent == 1 ? "加急" : "普通",
            ["客户订单号"] = o.BillFrom,
            ["国家"] = o.Country,
            ["客户下单日期"] = o.RDate?.ToString("yyyy-MM-dd"),
            ["流程状态"] = o.FlowState,
        };
    }

    private static Dictionary<string, string?> EntryToFlat(SeOrderEntry e)
    {
        return new Dictionary<string, string?>
        {
            ["明细Id"] = e.Id.ToString(),
            ["行号"] = e.EntrySeq?.ToString(),
            ["物料编码"] = e.ItemNumber,
            ["物料名称"] = e.ItemName,
            ["规格"] = e.Specification,
            ["单位"] = e.Unit,
            ["数量"] = e.Qty?.ToString("0.######"),
            ["客户要求交期"] = e.PlanDate?.ToString("yyyy-MM-dd"),
            ["最终交货日期"] = e.Date?.ToString("yyyy-MM-dd"),
            ["系统建议交期"] = e.SysCapacityDate?.ToString("yyyy-MM-dd"),
            ["备注"] = e.Remark,
            ["进度"] = e.Progress switch
            {
                0 => "再评审",
                1 => "新建",
                2 => "评审",
                3 => "确认",
                _ => e.Progress?.ToString(),
            },
            ["交付数量"] = e.DeliverCount?.ToString("0.######"),
        };
    }
}
