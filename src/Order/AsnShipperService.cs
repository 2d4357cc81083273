/*
 * Serves HTTP endpoints for shipping documents, each made of one master row and its detail rows.
 * The endpoints are a paged, filtered list built from raw SQL, a single-document read, a combined
 * create/edit save, a delete, and three keyword lookups that return value/label pairs for sales
 * orders, customers and departments. SaveAsnShipper writes the master first, then passes the
 * master's RecID to SaveDetailsAsync, which inserts, updates or removes detail rows against it.
 * Details link to their master through AsnShipperRecID, and the read and delete endpoints use the
 * same link.
 */
using Admin.NET.Core;
using Furion.DependencyInjection;
using Furion.DynamicApiController;
using Furion.FriendlyException;
using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Mvc;
using SqlSugar;
using System.ComponentModel;

namespace Admin.NET.Plugin.DradaVo.Order;

/// <summary>
/// 订单发货
/// </summary>
[ApiDescriptionSettings(Order = 280, Description = "订单发货")]
[Route("api/Order")]
[NonUnify]
public class AsnShipperService : IDynamicApiController, ITransient
{
    /// <summary>
    /// _db runs the hand-written SQL for the list, the lookups and the new-RecID query, while the
    /// two repositories handle entity reads and writes.
    /// </summary>
    private readonly ISqlSugarClient _db;
    private readonly SqlSugarRepository<AsnShipperMaster> _masterRep;
    private readonly SqlSugarRepository<AsnShipperDetail> _detailRep;
    private readonly UserManager _userManager;

    public AsnShipperService(
        ISqlSugarClient db,
        SqlSugarRepository<AsnShipperMaster> masterRep,
        SqlSugarRepository<AsnShipperDetail> detailRep,
        UserManager userManager)
    {
        _db = db;
        _masterRep = masterRep;
        _detailRep = detailRep;
        _userManager = userManager;
    }

    /// <summary>
    /// 获取订单发货列表
    /// </summary>
    [DisplayName("获取订单发货列表")]
    [HttpGet("asnshipper/list")]
    public async Task<object> GetAsnShipperList([FromQuery] AsnShipperListInput input)
    {
        var pars = new List<SugarParameter>();
        // These three conditions are always present, so the WHERE clause is never empty and every
        // optional filter narrows them further.
        var where = new List<string> { "a.shtype = 'SH'", "a.Typed <> 'S'", "a.IsActive = 1" };

        if (!string.IsNullOrWhiteSpace(input.Id))
        {
            where.Add("a.Id LIKE @Id");
            // Filters match substrings after trimming: an input Id of " A12 " becomes "%A12%".
            // Values go through parameters, never into the SQL text.
            pars.Add(new SugarParameter("@Id", "%" + input.Id.Trim() + "%"));
        }
        if (!string.IsNullOrWhiteSpace(input.OrdNbr))
        {
            where.Add("a.OrdNbr LIKE @OrdNbr");
            pars.Add(new SugarParameter("@OrdNbr", "%" + input.OrdNbr.Trim() + "%"));
        }
        if (!string.IsNullOrWhiteSpace(input.Department))
        {
            where.Add("(b.Department LIKE @Dept OR b.Descr LIKE @Dept)");
            // One parameter feeds both the department code and its description, so a match on
            // either one keeps the row.
            pars.Add(new SugarParameter("@Dept", "%" + input.Department.Trim() + "%"));
        }
        if (!string.IsNullOrWhiteSpace(input.ShipDateFrom))
        {
            where.Add("a.ShipDate >= @ShipDateFrom");
            // ShipDateFrom is passed as trimmed text and compared by the database, and it is only
            // a lower bound.
            pars.Add(new SugarParameter("@ShipDateFrom", input.ShipDateFrom.Trim()));
        }

        var whereSql = "WHERE " + string.Join(" AND ", where);
        var baseSql = @"SELECT
    a.RecID     AS Id,
    a.Id        AS Id1,
    a.OrdNbr,
    TRIM(CONCAT(IFNULL(b.Department,''), ' ', IFNULL(b.Descr,''))) AS DepartmentName,
    a.ShipDate,
    a.Status,
    a.Remark
FROM ASNBOLShipperMaster a
LEFT JOIN DepartmentMaster b
    ON a.Department = b.Department AND a.Domain = b.Domain
" + whereSql;

        // Page is treated as 1-based: Page 3 with PageSize 20 gives offset 40, which skips the
        // first 40 rows.
        int offset = (input.Page - 1) * input.PageSize;
        // The count wraps the same filtered SQL without LIMIT, so total covers every matching row
        // regardless of paging. Both queries share one parameter list.
        var total = await _db.Ado.GetIntAsync(
            "SELECT COUNT(*) FROM (" + baseSql + ") AS t", pars);
        // t.Id is the alias of a.RecID, so rows come highest RecID first. PageSize and offset are
        // ints and are interpolated directly.
        var rows = await _db.Ado.SqlQueryAsync<AsnShipperListRow>(
            $"SELECT * FROM ({baseSql}) AS t ORDER BY t.Id DESC LIMIT {input.PageSize} OFFSET {offset}",
            pars);

        return new { total, page = input.Page, pageSize = input.PageSize, items = rows };
    }

    /// <summary>
    /// 获取订单发货详情
    /// </summary>
    [DisplayName("获取订单发货详情")]
    [HttpGet("asnshipper/{id}")]
    public async Task<object> GetAsnShipperDetail(int id)
    {
        // A missing master raises a friendly exception. Details are then fetched by their
        // AsnShipperRecID link, not by the shipper Id string.
        var master = await _masterRep.GetFirstAsync(u => u.RecID == id)
            ?? throw Oops.Oh("发货单不存在");
        var details = await _detailRep.GetListAsync(u => u.AsnShipperRecID == id);

        // ShipDate is formatted as yyyy-MM-dd or stays null, and details are sorted by Line in
        // memory before projection.
        return new
        {
            master.RecID,
            master.Id,
            master.OrdNbr,
            master.SoldTo,
            master.Department,
            ShipDate = master.ShipDate?.ToString("yyyy-MM-dd"),
            master.Status,
            master.Remark,
            Details = details.OrderBy(d => d.Line).Select(d => new
            {
                d.RecID,
                d.Line,
                d.OrdNbr,
                d.OrdLine,
                d.ContainerItem,
                d.Descr,
                d.UM,
                d.Location,
                d.LotSerial,
                d.QtyToShip,
                d.PickingQty,
                d.RealQty,
                d.Status,
                d.Remark,
            }),
        };
    }

    /// <summary>
    /// 保存订单发货
    /// </summary>
    [DisplayName("保存订单发货")]
    [ApiDescriptionSettings(Name = "SaveAsnShipper")]
    [HttpPost("asnshipper/save")]
    public async Task<object> SaveAsnShipper([FromBody] AsnShipperSaveInput input)
    {
        // One timestamp and one user are shared by the master and every detail written in this
        // call. The new-RecID lookup below filters on them.
        var now = DateTime.Now;
        var user = _userManager.Account ?? "system";

        // A RecID that is null or 0 means create. Any other value means edit an existing master.
        if (input.RecID == null || input.RecID == 0)
        {
            // A blank ShipDate gives null, and any other text goes through DateTime.Parse, which
            // throws on text it cannot parse.
            var master = new AsnShipperMaster
            {
                Id = input.Id,
                OrdNbr = input.OrdNbr,
                SoldTo = input.SoldTo,
                Department = input.Department,
                Domain = "",
                ShipDate = !string.IsNullOrWhiteSpace(input.ShipDate)
                    ? DateTime.Parse(input.ShipDate)
                    : null,
                Status = input.Status,
                Remark = input.Remark,
                ShType = "SH",
                Typed = "",
                IsActive = 1,
                IsConfirm = 0,
                CreateUser = user,
                CreateTime = now,
            };
            await _masterRep.InsertAsync(master);

            // The new master's RecID is read back with a query on this call's timestamp and user,
            // taking the largest matching RecID.
            var newId = await _db.Ado.GetIntAsync(
                "SELECT MAX(RecID) FROM ASNBOLShipperMaster WHERE CreateTime2 = @ct AND CreateUser = @cu",
                new { ct = now, cu = user });

            // isNew makes SaveDetailsAsync skip loading stored rows, so every input detail is
            // inserted. A null shipper Id is passed on as "".
            await SaveDetailsAsync(newId, input.Id ?? "", input.Details, user, now, isNew: true);
            return new { RecID = newId, msg = "新增成功" };
        }
        else
        {
            // On edit, an unknown RecID throws before anything is written.
            var master = await _masterRep.GetFirstAsync(u => u.RecID == input.RecID.Value)
                ?? throw Oops.Oh("发货单不存在");
            master.Id = input.Id;
            master.OrdNbr = input.OrdNbr;
            master.SoldTo = input.SoldTo;
            master.Department = input.Department;
            master.ShipDate = !string.IsNullOrWhiteSpace(input.ShipDate)
                ? DateTime.Parse(input.ShipDate)
                : null;
            master.Status = input.Status;
            master.Remark = input.Remark;
            master.UpdateUser = user;
            master.UpdateTime = now;
            // The master is updated before its details, in separate calls.
            await _masterRep.UpdateAsync(master);

            await SaveDetailsAsync(input.RecID.Value, input.Id ?? "", input.Details, user, now, isNew: false);
            return new { RecID = input.RecID, msg = "编辑成功" };
        }
    }

    /// <summary>
    /// Brings the stored details of one master in line with the input list. Input rows whose RecID
    /// belongs to this master are updated, all others are inserted, and stored rows whose RecID is
    /// absent from the input are deleted. For example, with stored 5, 6, 7 and input RecIDs 5,
    /// null, 9: row 5 is updated, the null and 9 rows are inserted, and rows 6 and 7 are deleted.
    /// </summary>
    private async Task SaveDetailsAsync(
        int masterRecId, string shipperId,
        List<AsnShipperDetailInput> details,
        string user, DateTime now, bool isNew)
    {
        // 查现有明细
        List<AsnShipperDetail> existing = isNew
            ? new List<AsnShipperDetail>()
            : await _detailRep.GetListAsync(u => u.AsnShipperRecID == masterRecId);

        // Only this master's rows are in the map, so an input RecID from another master is not
        // found here and becomes an insert.
        var existingMap = existing.ToDictionary(u => u.RecID);

        // Positive input RecIDs decide which stored rows survive the delete pass at the end.
        var inputIds = new HashSet<int>(
            details.Where(d => d.RecID != null && d.RecID > 0).Select(d => d.RecID!.Value));

        for (int i = 0; i < details.Count; i++)
        {
            var d = details[i];
            // Line falls back to the 1-based position, so the third row without a Line gets 3.
            var line = d.Line ?? (i + 1);

            // An update happens only when the RecID is positive and also found among this master's
            // stored rows.
            if (d.RecID != null && d.RecID > 0 && existingMap.TryGetValue(d.RecID.Value, out var exist))
            {
                exist.Line = line;
                exist.OrdNbr = d.OrdNbr;
                exist.OrdLine = d.OrdLine;
                exist.ContainerItem = d.ContainerItem;
                exist.Descr = d.Descr;
                exist.UM = d.UM;
                exist.Location = d.Location;
                exist.LotSerial = d.LotSerial;
                exist.QtyToShip = d.QtyToShip;
                exist.PickingQty = d.PickingQty;
                exist.RealQty = d.RealQty;
                exist.Status = d.Status;
                exist.Remark = d.Remark;
                exist.UpdateUser = user;
                exist.UpdateTime = now;
                await _detailRep.UpdateAsync(exist);
            }
            else
            {
                // New rows copy the master's shipper Id and link to it through masterRecId.
                var newRow = new AsnShipperDetail
                {
                    Id = shipperId,
                    AsnShipperRecID = masterRecId,
                    Line = line,
                    OrdNbr = d.OrdNbr,
                    OrdLine = d.OrdLine,
                    ContainerItem = d.ContainerItem,
                    Descr = d.Descr,
                    UM = d.UM,
                    Location = d.Location,
                    LotSerial = d.LotSerial,
                    QtyToShip = d.QtyToShip,
                    PickingQty = d.PickingQty,
                    RealQty = d.RealQty,
                    Status = d.Status,
                    Remark = d.Remark,
                    ShType = "SH",
                    IsActive = 1,
                    CreateUser = user,
                    CreateTime = now,
                };
                await _detailRep.InsertAsync(newRow);
            }
        }

        // 删除表里有但传入里没有的明细
        foreach (var toDelete in existing.Where(u => !inputIds.Contains(u.RecID)))
            await _detailRep.DeleteAsync(u => u.RecID == toDelete.RecID);
    }

    /// <summary>
    /// 删除订单发货
    /// </summary>
    [DisplayName("删除订单发货")]
    [ApiDescriptionSettings(Name = "DeleteAsnShipper")]
    [HttpPost("asnshipper/delete")]
    public async Task<object> DeleteAsnShipper([FromBody] AsnShipperDeleteInput input)
    {
        // A missing master throws before anything is deleted.
        var master = await _masterRep.GetFirstAsync(u => u.RecID == input.RecID)
            ?? throw Oops.Oh("发货单不存在");

        // A master whose Status is "C" is refused, and its details stay untouched.
        if (master.Status == "C")
            throw Oops.Oh("已关闭的发货单不允许删除");

        // Detail rows are removed through their link to this RecID, and then the master row is
        // removed.
        await _detailRep.DeleteAsync(u => u.AsnShipperRecID == input.RecID);
        await _masterRep.DeleteAsync(u => u.RecID == input.RecID);

        return new { msg = "删除成功" };
    }

    /// <summary>
    /// 获取销售单下拉
    /// </summary>
    [DisplayName("获取销售单下拉")]
    [HttpGet("asnshipper/options/salesords")]
    public async Task<object> GetSalesOrdOptions([FromQuery] string? keyword)
    {
        var pars = new List<SugarParameter>();
        // Only active sales orders are listed. The keyword matches the order number or the
        // customer's SortName, and results are capped at 100, highest order number first.
        var where = "s.IsActive = 1";
        if (!string.IsNullOrWhiteSpace(keyword))
        {
            where += " AND (s.SalesOrd LIKE @kw OR c.SortName LIKE @kw)";
            pars.Add(new SugarParameter("@kw", "%" + keyword.Trim() + "%"));
        }
        // The label joins the order, SoldTo and SortName with underscores, and nulls become empty.
        // Order S1 with no customer gives "S1__".
        var sql = @"SELECT s.SalesOrd AS Value,
    CONCAT(s.SalesOrd, '_', IFNULL(s.SoldTo,''), '_', IFNULL(c.SortName,'')) AS Label
FROM SalesOrdMaster s
LEFT JOIN CustMaster c ON s.SoldTo = c.Cust
WHERE " + where + @"
ORDER BY s.SalesOrd DESC
LIMIT 100";
        return await _db.Ado.SqlQueryAsync<SimpleKvRow>(sql, pars);
    }

    /// <summary>
    /// 获取客户下拉
    /// </summary>
    [DisplayName("获取客户下拉")]
    [HttpGet("asnshipper/options/customers")]
    public async Task<object> GetCustomerOptions([FromQuery] string? keyword)
    {
        var pars = new List<SugarParameter>();
        // "1=1" lets the optional keyword condition be appended with AND whether or not it is
        // present.
        var where = "1=1";
        if (!string.IsNullOrWhiteSpace(keyword))
        {
            where += " AND (Cust LIKE @kw OR SortName LIKE @kw)";
            pars.Add(new SugarParameter("@kw", "%" + keyword.Trim() + "%"));
        }
        // TRIM drops the trailing space when SortName is null, so the label is just the customer
        // code.
        var sql = @"SELECT Cust AS Value,
    TRIM(CONCAT(Cust, ' ', IFNULL(SortName,''))) AS Label
FROM CustMaster
WHERE " + where + @"
ORDER BY Cust
LIMIT 100";
        return await _db.Ado.SqlQueryAsync<SimpleKvRow>(sql, pars);
    }

    /// <summary>
    /// 获取部门下拉
    /// </summary>
    [DisplayName("获取部门下拉")]
    [HttpGet("asnshipper/options/departments")]
    public async Task<object> GetDepartmentOptions([FromQuery] string? keyword)
    {
        var pars = new List<SugarParameter>();
        var where = "1=1";
        if (!string.IsNullOrWhiteSpace(keyword))
        {
            where += " AND (Department LIKE @kw OR Descr LIKE @kw)";
            pars.Add(new SugarParameter("@kw", "%" + keyword.Trim() + "%"));
        }
        // Same pattern for departments: the keyword matches the code or the description, and
        // results are capped at 100, ordered by code.
        var sql = @"SELECT Department AS Value,
    TRIM(CONCAT(Department, ' ', IFNULL(Descr,''))) AS Label
FROM DepartmentMaster
WHERE " + where + @"
ORDER BY Department
LIMIT 100";
        return await _db.Ado.SqlQueryAsync<SimpleKvRow>(sql, pars);
    }

    // ===== 内部行类型 =====
    private sealed class AsnShipperListRow
    {
        /// <summary>
        /// The property names must match the SELECT aliases for mapping: Id receives a.RecID and
        /// Id1 receives a.Id.
        /// </summary>
        public int Id { get; set; }
        public string? Id1 { get; set; }
        public string? OrdNbr { get; set; }
        public string? DepartmentName { get; set; }
        public DateTime? ShipDate { get; set; }
        public string? Status { get; set; }
        public string? Remark { get; set; }
    }

    /// <summary>
    /// This is the result shape shared by all three lookups, filled from the Value and Label
    /// aliases.
    /// </summary>
    private sealed class SimpleKvRow
    {
        public string? Value { get; set; }
        public string? Label { get; set; }
    }
}
