/*
 * Serves the shipping plan endpoints: a filtered, paged list built as raw SQL over plans, their
 * detail rows and matching ASN shipper lines; one plan with its details; a save that creates or
 * edits a plan and reconciles its details; and a ship call that passes selected ids to a stored
 * procedure. Save holds a MySQL named lock, opens a transaction, writes the plan, then lets
 * SaveDetailsAsync insert, update and delete detail rows before commit, rolling back on any
 * exception. New ids in both tables come from MAX(RecID)+1, read while the lock is held.
 */
using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Mvc;
using System.ComponentModel;

namespace Admin.NET.Plugin.DradaVo.Order;

/// <summary>
/// 出货计划服务
/// </summary>
[ApiDescriptionSettings(Order = 290, Description = "出货计划")]
[Route("api/Order")]
[NonUnify]
public class ShippingPlanService : IDynamicApiController, ITransient
{
    /// <summary>
    /// The raw client runs the hand-written SQL, the lock and the transaction calls, while the two
    /// repositories do the entity reads and writes.
    /// </summary>
    private readonly ISqlSugarClient _db;
    private readonly SqlSugarRepository<ShippingPlan> _planRep;
    private readonly SqlSugarRepository<ShippingPlanDetail> _detailRep;
    private readonly UserManager _userManager;

    public ShippingPlanService(ISqlSugarClient db, SqlSugarRepository<ShippingPlan> planRep,
        SqlSugarRepository<ShippingPlanDetail> detailRep, UserManager userManager)
    {
        _db = db;
        _planRep = planRep;
        _detailRep = detailRep;
        _userManager = userManager;
    }

    /// <summary>
    /// 获取出货计划列表
    /// </summary>
    [DisplayName("获取出货计划列表")]
    [HttpGet("shippingplan/list")]
    public async Task<dynamic> GetShippingPlanList([FromQuery] ShippingPlanListInput input)
    {
        // 动态构建WHERE条件
        var wheres = new List<string>();
        // Each filter appends a clause and its named parameter together, and the same list feeds
        // both the count query and the page query.
        var pars = new List<SugarParameter>();

        if (!string.IsNullOrWhiteSpace(input.OrdNbr))
        {
            wheres.Add("b.OrdNbr LIKE @OrdNbr");
            // LIKE filters wrap the trimmed text in percent signs so it matches anywhere, e.g. "
            // A12 " becomes "%A12%".
            pars.Add(new SugarParameter("@OrdNbr", "%" + input.OrdNbr.Trim() + "%"));
        }
        if (!string.IsNullOrWhiteSpace(input.BillNo))
        {
            wheres.Add("b.bill_no LIKE @BillNo");
            pars.Add(new SugarParameter("@BillNo", "%" + input.BillNo.Trim() + "%"));
        }
        if (!string.IsNullOrWhiteSpace(input.Country))
        {
            // Country is an exact match, unlike the LIKE filters.
            wheres.Add("b.Country = @Country");
            pars.Add(new SugarParameter("@Country", input.Country.Trim()));
        }
        if (!string.IsNullOrWhiteSpace(input.ShippingDateFrom))
        {
            // Only a lower bound on the shipping date exists, and the value is passed as the raw
            // trimmed string.
            wheres.Add("a.ShippingDate >= @ShippingDateFrom");
            pars.Add(new SugarParameter("@ShippingDateFrom", input.ShippingDateFrom.Trim()));
        }
        if (!string.IsNullOrWhiteSpace(input.CustomNo))
        {
            wheres.Add("b.CustomNo LIKE @CustomNo");
            pars.Add(new SugarParameter("@CustomNo", "%" + input.CustomNo.Trim() + "%"));
        }
        if (!string.IsNullOrWhiteSpace(input.ItemNum))
        {
            wheres.Add("b.ItemNum LIKE @ItemNum");
            pars.Add(new SugarParameter("@ItemNum", "%" + input.ItemNum.Trim() + "%"));
        }

        // With no filters the clause is empty and the full join is returned.
        var whereClause = wheres.Count > 0 ? "WHERE " + string.Join(" AND ", wheres) : "";

        // The LEFT JOINs keep plans without details and details without an ASN line, and a detail
        // matching several ASN lines yields one row per line, so the total counts joined rows, not
        // plans.
        var baseSql = $@"SELECT
    a.ShippingSite,
    a.LotSerial,
    a.ShippingDate,
    a.ShippingAddress,
    a.Consignee,
    a.Telephone,
    a.RecID     AS Id,
    b.OrdNbr,
    b.bill_no   AS BillNo,
    b.OrdDate,
    b.Country,
    b.CustomNo,
    b.CustomName,
    b.ItemNum,
    b.ItemName,
    b.Specification,
    b.Qty,
    b.Packaging,
    CAST(c.RecID AS CHAR)     AS AsnRecID,
    CAST(b.RecID AS CHAR)     AS Sid,
    b.Volume,
    b.Weight
FROM ShippingPlan a
LEFT JOIN ShippingPlanDetail b ON a.RecID = b.plan_id
LEFT JOIN ASNBOLShipperDetail c ON b.ItemNum = c.ContainerItem
    AND b.bill_no = c.ordnbr
    AND c.shtype = 'SH'
    AND c.Typed <> 'S'
    AND c.IsActive = 1
{whereClause}";

        // For example, page 3 with page size 20 skips 40 rows.
        var offset = (input.Page - 1) * input.PageSize;

        // The count wraps the same SQL as a subquery, so its filters and joins match the page
        // query exactly.
        var total = await _db.Ado.GetIntAsync($"SELECT COUNT(*) FROM ({baseSql}) AS t", pars);
        // Newest plans come first, and the secondary keys keep a plan's rows in a fixed order
        // across pages; Sid and AsnRecID are CHAR here, so they sort as text.
        var items = await _db.Ado.SqlQueryAsync<ShippingPlanListRow>(
            $"SELECT * FROM ({baseSql}) AS t ORDER BY t.Id DESC, t.Sid, t.AsnRecID LIMIT {input.PageSize} OFFSET {offset}",
            pars);

        return new { total, page = input.Page, pageSize = input.PageSize, items };
    }

    /// <summary>
    /// 获取出货计划详情
    /// </summary>
    [DisplayName("获取出货计划详情")]
    [HttpGet("shippingplan/{id}")]
    public async Task<dynamic> GetShippingPlanDetail(int id)
    {
        // A missing plan throws through Oops.Oh instead of returning null.
        var plan = await _planRep.GetFirstAsync(u => u.RecID == id)
            ?? throw Oops.Oh("出货计划不存在");

        // A plan without details gives an empty list.
        var details = await _detailRep.GetListAsync(u => u.PlanId == id);

        // Dates are formatted as yyyy-MM-dd, and a null date stays null.
        return new
        {
            id = plan.RecID,
            plan.LotSerial,
            shippingDate = plan.ShippingDate?.ToString("yyyy-MM-dd"),
            plan.ShippingSite,
            plan.Consignee,
            plan.ShippingAddress,
            plan.Telephone,
            plan.Remark,
            details = details.Select(d => new
            {
                id = d.RecID,
                d.OrdNbr,
                d.BillNo,
                d.CustomNo,
                d.CustomName,
                ordDate = d.OrdDate?.ToString("yyyy-MM-dd"),
                d.Country,
                d.ItemNum,
                d.ItemName,
                d.Specification,
                d.Qty,
                d.Weight,
                d.Volume,
                d.Packaging,
                d.Remark
            })
        };
    }

    /// <summary>
    /// 保存出货计划
    /// </summary>
    [DisplayName("保存出货计划")]
    [HttpPost("shippingplan/save")]
    [ApiDescriptionSettings(Name = "SaveShippingPlan")]
    public async Task<dynamic> SaveShippingPlan([FromBody] ShippingPlanSaveInput input)
    {
        // The same time and user stamp the plan and every detail row written in this call, with
        // "system" used when the account is null.
        var now = DateTime.Now;
        var user = _userManager.Account ?? "system";

        // 计划与明细的 RecID 取 MAX+1：命名锁让同时保存的请求依次取号；计划与明细同一事务写入
        await _db.Ado.ExecuteCommandAsync("DO GET_LOCK('ShippingPlan.RecID', 30)");
        // The named lock is taken before the transaction begins and is released in finally, after
        // the commit or rollback.
        await _db.Ado.BeginTranAsync();
        try
        {
            // A null or zero RecID means create, and any other value means edit.
            if (input.RecID == null || input.RecID == 0)
            {
                // 新增 — 计算下一个 RecID
                var nextPlanId = await _db.Ado.GetIntAsync("SELECT IFNULL(MAX(RecID), 0) FROM ShippingPlan") + 1;

                // An empty shipping date stores null, while an unparsable one throws from
                // DateTime.Parse and rolls the whole save back.
                var plan = new ShippingPlan
                {
                    RecID = nextPlanId,
                    Domain = "8010",
                    Priority = 0,
                    LotSerial = input.LotSerial,
                    ShippingDate = !string.IsNullOrWhiteSpace(input.ShippingDate) ? DateTime.Parse(input.ShippingDate) : null,
                    ShippingSite = input.ShippingSite,
                    Consignee = input.Consignee,
                    ShippingAddress = input.ShippingAddress,
                    Telephone = input.Telephone,
                    Remark = input.Remark,
                    IsActive = 1,
                    IsConfirm = 1,
                    CreateUser = user,
                    CreateTime = now
                };

                await _planRep.InsertAsync(plan);
                // Passing true lets SaveDetailsAsync skip loading existing rows, since a new plan
                // has none.
                await SaveDetailsAsync(nextPlanId, input.Details, user, now, true);
                await _db.Ado.CommitTranAsync();

                return new { id = nextPlanId, message = "新增成功" };
            }
            else
            {
                // 编辑
                var plan = await _planRep.GetFirstAsync(u => u.RecID == input.RecID.Value)
                    ?? throw Oops.Oh("出货计划不存在");

                // Every editable field is overwritten from input, so a null in the input clears
                // the stored value, while the create fields stay as they were.
                plan.LotSerial = input.LotSerial;
                plan.ShippingDate = !string.IsNullOrWhiteSpace(input.ShippingDate) ? DateTime.Parse(input.ShippingDate) : null;
                plan.ShippingSite = input.ShippingSite;
                plan.Consignee = input.Consignee;
                plan.ShippingAddress = input.ShippingAddress;
                plan.Telephone = input.Telephone;
                plan.Remark = input.Remark;
                plan.UpdateUser = user;
                plan.UpdateTime = now;

                await _planRep.UpdateAsync(plan);
                await SaveDetailsAsync(input.RecID.Value, input.Details, user, now, false);
                await _db.Ado.CommitTranAsync();

                return new { id = input.RecID, message = "编辑成功" };
            }
        }
        catch
        {
            // The rethrow keeps the original exception after the rollback.
            await _db.Ado.RollbackTranAsync();
            throw;
        }
        finally
        {
            // Releasing in finally frees the lock even when the save fails.
            await _db.Ado.ExecuteCommandAsync("DO RELEASE_LOCK('ShippingPlan.RecID')");
        }
    }

    /// <summary>
    /// Makes the plan's details match the input list: rows whose positive RecID is among this
    /// plan's existing rows are updated, other input rows are inserted with new ids, and existing
    /// rows absent from the input are deleted.
    /// </summary>
    private async Task SaveDetailsAsync(int planId, List<ShippingPlanDetailInput> details, string user, DateTime now, bool isNew)
    {
        // 获取现有明细
        List<ShippingPlanDetail> existing;
        if (isNew)
        {
            existing = new List<ShippingPlanDetail>();
        }
        else
        {
            existing = await _detailRep.GetListAsync(u => u.PlanId == planId);
        }

        // Only this plan's rows are in the map, so an input id belonging to another plan is
        // treated as new.
        var existingMap = existing.ToDictionary(u => u.RecID);
        // Ids here only decide deletion, e.g. existing {5, 6} and input [5, 9, null]: 5 is
        // updated, 9 and null are inserted as new ids, and 6 is deleted.
        var inputIds = new HashSet<int>(details.Where(d => d.RecID != null && d.RecID > 0).Select(d => d.RecID!.Value));

        // 查询最大 RecID 用于新增明细
        var nextDetailId = await _db.Ado.GetIntAsync("SELECT IFNULL(MAX(RecID), 0) FROM ShippingPlanDetail") + 1;

        // 处理新增和更新
        foreach (var d in details)
        {
            // Both checks are needed: the RecID must be positive and must belong to one of this
            // plan's loaded rows.
            if (d.RecID != null && d.RecID > 0 && existingMap.TryGetValue(d.RecID.Value, out var exist))
            {
                // 更新
                exist.OrdNbr = d.OrdNbr;
                // SentryId is set only on insert and is left unchanged on update.
                exist.BillNo = d.BillNo;
                exist.CustomNo = d.CustomNo;
                exist.CustomName = d.CustomName;
                // An empty order date stores null, and an unparsable one throws and rolls the save
                // back.
                exist.OrdDate = !string.IsNullOrWhiteSpace(d.OrdDate) ? DateTime.Parse(d.OrdDate) : null;
                exist.Country = d.Country;
                exist.ItemNum = d.ItemNum;
                exist.ItemName = d.ItemName;
                exist.Specification = d.Specification;
                exist.Qty = d.Qty;
                exist.Weight = d.Weight;
                exist.Volume = d.Volume;
                exist.Packaging = d.Packaging;
                exist.Remark = d.Remark;
                exist.UpdateUser = user;
                exist.UpdateTime = now;
                await _detailRep.UpdateAsync(exist);
            }
            else
            {
                // 新增
                var newDetail = new ShippingPlanDetail
                {
                    RecID = nextDetailId++,
                    PlanId = planId,
                    Domain = "8010",
                    SentryId = long.TryParse(d.SentryId, out var sid) ? sid : null,
                    OrdNbr = d.OrdNbr,
                    BillNo = d.BillNo,
                    CustomNo = d.CustomNo,
                    CustomName = d.CustomName,
                    OrdDate = !string.IsNullOrWhiteSpace(d.OrdDate) ? DateTime.Parse(d.OrdDate) : null,
                    Country = d.Country,
                    ItemNum = d.ItemNum,
                    ItemName = d.ItemName,
                    Specification = d.Specification,
                    Qty = d.Qty,
                    Weight = d.Weight,
                    Volume = d.Volume,
                    Packaging = d.Packaging,
                    Remark = d.Remark,
                    IsActive = 1,
                    IsConfirm = 1,
                    CreateUser = user,
                    CreateTime = now
                };
                // nextDetailId++ gives each inserted row its own id, e.g. MAX 40 yields 41, 42 and
                // so on.
                await _detailRep.InsertAsync(newDetail);
            }
        }

        // 删除被移除的明细
        var toDelete = existing.Where(u => !inputIds.Contains(u.RecID));
        // Deletion runs after the inserts and updates, removing one row per call by RecID.
        foreach (var d in toDelete)
        {
            await _detailRep.DeleteAsync(u => u.RecID == d.RecID);
        }
    }

    /// <summary>
    /// 出货单查询列表行
    /// </summary>
    private sealed class ShippingPlanListRow
    {
        /// <summary>
        /// Property names match the SQL column aliases so SqlQueryAsync can map each row, and Id
        /// holds the plan's RecID.
        /// </summary>
        public int Id { get; set; }
        public string? LotSerial { get; set; }
        public string? OrdNbr { get; set; }
        public string? BillNo { get; set; }
        public DateTime? OrdDate { get; set; }
        public string? Country { get; set; }
        public string? CustomNo { get; set; }
        public string? CustomName { get; set; }
        public string? ItemNum { get; set; }
        public string? ItemName { get; set; }
        public string? Specification { get; set; }
        public decimal? Qty { get; set; }
        public decimal? Weight { get; set; }
        public decimal? Volume { get; set; }
        public string? Packaging { get; set; }
        public string? ShippingSite { get; set; }
        public DateTime? ShippingDate { get; set; }
        public string? ShippingAddress { get; set; }
        public string? Consignee { get; set; }
        public string? Telephone { get; set; }
        /// <summary>
        /// AsnRecID and Sid are strings because the query casts those RecIDs to CHAR, and AsnRecID
        /// is null when no ASN line matched.
        /// </summary>
        public string? AsnRecID { get; set; }
        public string? Sid { get; set; }
    }

    /// <summary>
    /// 销售出库
    /// </summary>
    [DisplayName("销售出库")]
    [HttpPost("shippingplan/ship")]
    [ApiDescriptionSettings(Name = "ShipShippingPlan")]
    public async Task<dynamic> ShipShippingPlan([FromBody] ShippingPlanShipInput input)
    {
        var orgNo = "";
        var account = _userManager.Account ?? "system";
        // The account and selected ids go to the stored procedure, its result is not read, and a
        // fixed success message is returned when the call does not throw.
        await _db.Ado.ExecuteCommandAsync(
            "CALL pr_WMS_AutoCreateShipper(@OrgNo, @Account, @Ids)",
            new[] { new SugarParameter("@OrgNo", orgNo), new SugarParameter("@Account", account), new SugarParameter("@Ids", input.Ids) });

        return new { message = "销售出库执行成功" };
    }
}
