/*
 * Serves HTTP endpoints for contract reviews: a filtered, paged list built from raw SQL, a detail
 * view with its flow nodes, create or edit, delete, and a fixed approval workflow. Submitting
 * wipes the review's flow rows, recreates them from FlowTemplate and opens stage 1 seq 1. Each
 * approval closes the node marked reviewing and opens the next seq in the same stage, or seq 1 of
 * the next stage, until none is left and the review is completed. Reject closes the open node and
 * marks the review rejected. The review's FlowStatus decides which of these calls are allowed.
 */
using System.ComponentModel;
using Admin.NET.Core;
using Furion;
using Furion.DependencyInjection;
using Furion.DynamicApiController;
using Furion.FriendlyException;
using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Mvc;
using SqlSugar;

namespace Admin.NET.Plugin.DradaVo.Order;
[ApiDescriptionSettings(Order = 250, Description = "合同评审")]
[Route("api/Order")]
[NonUnify]
public class ContractReviewService : IDynamicApiController, ITransient, IPrivateDependency
{
    /// <summary>
    /// _db runs the hand-written SQL (list, count, bill number, new id), while the two repositories
    /// read and write review rows and their flow-node rows; UserManager supplies the account and
    /// real name stamped on writes.
    /// </summary>
    private readonly ISqlSugarClient _db;
    private readonly SqlSugarRepository<ContractReview> _reviewRep;
    private readonly SqlSugarRepository<ContractReviewFlow> _flowRep;
    private readonly UserManager _userManager;

    public ContractReviewService(
        ISqlSugarClient db,
        SqlSugarRepository<ContractReview> reviewRep,
        SqlSugarRepository<ContractReviewFlow> flowRep,
        UserManager userManager)
    {
        _db = db;
        _reviewRep = reviewRep;
        _flowRep = flowRep;
        _userManager = userManager;
    }

    /// <summary>
    /// 流程节点顺序与配置（合同评审固定审批节点）
    /// </summary>
    private static readonly (int StageNo, string StageName, string Department, string DeptNo, int Seq)[] FlowTemplate =
    {
        (1, "意见评审", "法律事务部",   "DEPT_LAW",   1),
        (1, "意见评审", "技术售前组",   "DEPT_TECH",  2),
        (1, "意见评审", "综合主计划",   "DEPT_PLAN",  3),
        (1, "意见评审", "试验站",       "DEPT_TEST",  4),
        (2, "意见反馈", "申请部门",     "",           1),
        (3, "二次评审", "评审委员会",   "",           1),
        (4, "领导意见", "领导审批",     "",           1),
        (5, "合同盖章", "合同管理部",   "",           1)
    };

    /// <summary>
    /// Indexed by stage number, with slot 0 left blank so that stages 1 to 5 map straight to their
    /// names, in the same order as FlowTemplate.
    /// </summary>
    private static readonly string[] StageNames = { "", "意见评审", "意见反馈", "二次评审", "领导意见", "合同盖章" };

    #region 列表查询

    /// <summary>
    /// Each non-blank filter adds one condition and one bound parameter, so the same lists feed
    /// both the count and the page query. For example, Page 3 with PageSize 10 gives offset 20,
    /// which returns rows 21 to 30 with the newest RecID first.
    /// </summary>
    [DisplayName("获取合同评审列表")]
    [HttpGet("contract/list")]
    public async Task<dynamic> GetContractReviewList([FromQuery] ContractReviewListInput input)
    {
        var pars = new List<SugarParameter>();
        // Seeding the list with 1=1 keeps the WHERE clause valid when no filter is given and lets
        // every other condition be joined with AND.
        var conditions = new List<string> { "1=1" };

        if (!string.IsNullOrWhiteSpace(input.BillNo))
        {
            conditions.Add("BillNo LIKE @BillNo");
            // Text filters are trimmed and wrapped in % for a contains match, so " 0012 " becomes
            // %0012%.
            pars.Add(new SugarParameter("@BillNo", $"%{input.BillNo.Trim()}%"));
        }
        if (!string.IsNullOrWhiteSpace(input.Title))
        {
            conditions.Add("Title LIKE @Title");
            pars.Add(new SugarParameter("@Title", $"%{input.Title.Trim()}%"));
        }
        if (!string.IsNullOrWhiteSpace(input.CustomerName))
        {
            conditions.Add("CustomerName LIKE @CustomerName");
            pars.Add(new SugarParameter("@CustomerName", $"%{input.CustomerName.Trim()}%"));
        }
        if (!string.IsNullOrWhiteSpace(input.FlowStatus))
        {
            // Status is matched exactly, unlike the text filters.
            conditions.Add("FlowStatus = @FlowStatus");
            pars.Add(new SugarParameter("@FlowStatus", input.FlowStatus.Trim()));
        }

        var where = "WHERE " + string.Join(" AND ", conditions);
        var baseSql = $"SELECT * FROM ado_contract_review {where}";
        var offset = (input.Page - 1) * input.PageSize;

        // Counting over the filtered subquery gives the total of all matching rows, not just the
        // current page, which the client needs for paging.
        var total = await _db.Ado.GetIntAsync($"SELECT COUNT(*) FROM ({baseSql}) AS t", pars);
        var list = await _db.Ado.SqlQueryAsync<ContractReviewListRow>(
            $"SELECT * FROM ({baseSql}) AS t ORDER BY t.RecID DESC LIMIT {input.PageSize} OFFSET {offset}", pars);

        return new { total, page = input.Page, pageSize = input.PageSize, items = list };
    }

    #endregion

    #region 详情

    /// <summary>
    /// Throws when the review is missing. Otherwise it returns the review flattened, with dates as
    /// strings and null fields given defaults (stage 0, status draft). Its flow nodes are sorted by
    /// StageNo then Seq so they read in approval order, and any missing node status is shown as
    /// pending.
    /// </summary>
    [DisplayName("获取合同评审详情")]
    [HttpGet("contract/{id}")]
    public async Task<dynamic> GetContractReviewDetail(int id)
    {
        var review = await _reviewRep.GetFirstAsync(u => u.RecID == id)
                     ?? throw Oops.Oh("合同评审记录不存在");
        var flows = await _flowRep.GetListAsync(u => u.ReviewRecID == id);

        return new
        {
            review.RecID,
            review.BillNo,
            review.Title,
            review.CustomerName,
            review.CustomerNo,
            review.SalesCompany,
            review.SalesArea,
            review.ProjectCode,
            review.CrmNo,
            review.ResponsibleAccount,
            review.ResponsibleName,
            ProjectStartDate = review.ProjectStartDate?.ToString("yyyy-MM-dd"),
            CurrentStage = review.CurrentStage ?? 0,
            review.CurrentDept,
            review.ProjectStatus,
            review.WinRate,
            ExpectedOrderMonth = review.ExpectedOrderMonth?.ToString("yyyy-MM"),
            ExpectedDeliveryDate = review.ExpectedDeliveryDate?.ToString("yyyy-MM-dd"),
            review.ProjectRequirement,
            review.Remark,
            FlowStatus = review.FlowStatus ?? "draft",
            review.CreateUser,
            CreateTime = review.CreateTime?.ToString("yyyy-MM-dd HH:mm:ss"),
            UpdateTime = review.UpdateTime?.ToString("yyyy-MM-dd HH:mm:ss"),
            flows = flows.OrderBy(f => f.StageNo).ThenBy(f => f.Seq).Select(f => new
            {
                f.RecID,
                f.ReviewRecID,
                f.ReviewBillNo,
                f.StageNo,
                f.StageName,
                f.Department,
                f.DeptNo,
                f.Seq,
                f.ReviewerAccount,
                f.ReviewerName,
                f.Opinion,
                StartTime = f.StartTime?.ToString("yyyy-MM-dd HH:mm:ss"),
                CompleteTime = f.CompleteTime?.ToString("yyyy-MM-dd HH:mm:ss"),
                f.ActualDays,
                NodeStatus = f.NodeStatus ?? "pending"
            })
        };
    }

    #endregion

    #region 保存（新增/编辑）

    /// <summary>
    /// A RecID of null or 0 creates a new draft; any other value edits that record, which must
    /// exist and must not be under review.
    /// </summary>
    [DisplayName("保存合同评审")]
    [ApiDescriptionSettings(Name = "SaveContractReview")]
    [HttpPost("contract/save")]
    public async Task<dynamic> SaveContractReview([FromBody] ContractReviewSaveInput input)
    {
        var now = DateTime.Now;
        // Writes fall back to the account name "system" when no user account is available.
        var user = _userManager.Account ?? "system";

        if (input.RecID == null || input.RecID == 0)
        {
            // === 新增 ===
            // 生成单号：CR + yyyyMM + 4位流水
            var month = now.ToString("yyyyMM");
            // SUBSTRING from position 9 skips the 8 characters of CR plus yyyyMM, so it reads the
            // numeric tail of this month's numbers and takes the largest, or 0 when none exist.
            // For example, if the highest is CRyyyyMM0007, maxNo is 7 and the new number ends in
            // 0008. D4 pads to four digits, but a tail above 9999 simply grows to five.
            var maxNo = await _db.Ado.GetIntAsync(
                "SELECT IFNULL(MAX(CAST(SUBSTRING(BillNo, 9) AS UNSIGNED)), 0) FROM ado_contract_review WHERE BillNo LIKE 'CR" + month + "%'");
            var billNo = $"CR{month}{(maxNo + 1):D4}";

            // A new record starts as a draft at stage 0 with IsActive 1 and has no flow rows until
            // it is submitted; blank date strings are stored as null.
            var newRecord = new ContractReview
            {
                BillNo = billNo,
                Title = input.Title,
                CustomerName = input.CustomerName,
                CustomerNo = input.CustomerNo,
                SalesCompany = input.SalesCompany,
                SalesArea = input.SalesArea,
                ProjectCode = input.ProjectCode,
                CrmNo = input.CrmNo,
                ResponsibleAccount = input.ResponsibleAccount,
                ResponsibleName = input.ResponsibleName,
                ProjectStartDate = string.IsNullOrWhiteSpace(input.ProjectStartDate) ? null : DateTime.Parse(input.ProjectStartDate!),
                ProjectStatus = input.ProjectStatus,
                WinRate = input.WinRate,
                ExpectedOrderMonth = string.IsNullOrWhiteSpace(input.ExpectedOrderMonth) ? null : DateTime.Parse(input.ExpectedOrderMonth + "-01"),
                ExpectedDeliveryDate = string.IsNullOrWhiteSpace(input.ExpectedDeliveryDate) ? null : DateTime.Parse(input.ExpectedDeliveryDate!),
                ProjectRequirement = input.ProjectRequirement,
                Remark = input.Remark,
                FlowStatus = "draft",
                CurrentStage = 0,
                CreateUser = user,
                CreateTime = now,
                IsActive = 1
            };

            await _reviewRep.InsertAsync(newRecord);
            // The new key is read back as the highest RecID carrying the freshly generated bill
            // number, and it is returned together with that number.
            var newId = await _db.Ado.GetIntAsync("SELECT MAX(RecID) FROM ado_contract_review WHERE BillNo = @BillNo", new SugarParameter("@BillNo", billNo));
            return new { newId, billNo, message = "新增成功" };
        }
        else
        {
            // === 编辑 ===
            var entity = await _reviewRep.GetFirstAsync(u => u.RecID == input.RecID.Value)
                         ?? throw Oops.Oh("合同评审记录不存在");

            // Only a review under approval is locked; draft, rejected and completed ones can be
            // edited. BillNo, FlowStatus, stage and creation fields are left as they were.
            if (entity.FlowStatus == "reviewing")
                throw Oops.Oh("审批中的合同评审不允许编辑，如需修改请先驳回");

            entity.Title = input.Title;
            entity.CustomerName = input.CustomerName;
            entity.CustomerNo = input.CustomerNo;
            entity.SalesCompany = input.SalesCompany;
            entity.SalesArea = input.SalesArea;
            entity.ProjectCode = input.ProjectCode;
            entity.CrmNo = input.CrmNo;
            entity.ResponsibleAccount = input.ResponsibleAccount;
            entity.ResponsibleName = input.ResponsibleName;
            // DateTime.Parse throws a FormatException on text it cannot read, which aborts the
            // edit before anything is saved.
            entity.ProjectStartDate = string.IsNullOrWhiteSpace(input.ProjectStartDate) ? null : DateTime.Parse(input.ProjectStartDate);
            entity.ProjectStatus = input.ProjectStatus;
            entity.WinRate = input.WinRate;
            // The month arrives as yyyy-MM and gets -01 appended so it is stored as the first day
            // of that month; detail formats it back as yyyy-MM.
            entity.ExpectedOrderMonth = string.IsNullOrWhiteSpace(input.ExpectedOrderMonth) ? null : DateTime.Parse(input.ExpectedOrderMonth + "-01");
            entity.ExpectedDeliveryDate = string.IsNullOrWhiteSpace(input.ExpectedDeliveryDate) ? null : DateTime.Parse(input.ExpectedDeliveryDate);
            entity.ProjectRequirement = input.ProjectRequirement;
            entity.Remark = input.Remark;
            entity.UpdateUser = user;
            entity.UpdateTime = now;

            await _reviewRep.UpdateAsync(entity);
            return new { entity.RecID, entity.BillNo, message = "编辑成功" };
        }
    }

    #endregion

    #region 删除

    [DisplayName("删除合同评审")]
    [ApiDescriptionSettings(Name = "DeleteContractReview")]
    [HttpPost("contract/delete")]
    public async Task<dynamic> DeleteContractReview([FromBody] ContractReviewDeleteInput input)
    {
        var entity = await _reviewRep.GetFirstAsync(u => u.RecID == input.RecID)
                     ?? throw Oops.Oh("合同评审记录不存在");

        // Reviews under approval cannot be deleted; a review in any other status may be, together
        // with all of its flow nodes.
        if (entity.FlowStatus == "reviewing")
            throw Oops.Oh("审批中的合同评审不允许删除");

        // 先删流程记录
        await _flowRep.DeleteAsync(u => u.ReviewRecID == input.RecID);
        // Removing the flow rows first means no node is left pointing at a deleted review.
        await _reviewRep.DeleteAsync(u => u.RecID == input.RecID);

        return new { message = "删除成功" };
    }

    #endregion

    #region 提交（启动流程）

    [DisplayName("提交合同评审")]
    [ApiDescriptionSettings(Name = "SubmitContractReview")]
    [HttpPost("contract/submit")]
    public async Task<dynamic> SubmitContractReview([FromBody] ContractReviewSubmitInput input)
    {
        var entity = await _reviewRep.GetFirstAsync(u => u.RecID == input.RecID)
                     ?? throw Oops.Oh("合同评审记录不存在");

        // Reviews under approval or already completed are refused here; draft and rejected ones go
        // on to start the flow.
        if (entity.FlowStatus == "reviewing")
            throw Oops.Oh("该合同评审已在审批中");

        if (entity.FlowStatus == "completed")
            throw Oops.Oh("该合同评审已完成，无需再次提交");

        var now = DateTime.Now;

        // 先清除已有流程
        await _flowRep.DeleteAsync(u => u.ReviewRecID == input.RecID);

        // 按模板生成流程节点
        foreach (var tmpl in FlowTemplate)
        {
            // This creates one pending row per template entry, eight in all: four sequential seqs
            // in stage 1, then one node for each of stages 2 to 5. Because the earlier rows were
            // deleted above, a resubmission after rejection restarts from the first node and
            // earlier opinions are discarded.
            await _flowRep.InsertAsync(new ContractReviewFlow
            {
                ReviewRecID = entity.RecID,
                ReviewBillNo = entity.BillNo,
                StageNo = tmpl.StageNo,
                StageName = tmpl.StageName,
                Department = tmpl.Department,
                DeptNo = tmpl.DeptNo,
                Seq = tmpl.Seq,
                NodeStatus = "pending"
            });
        }

        // 启动第一节点
        var firstNode = await _flowRep.GetFirstAsync(u => u.ReviewRecID == entity.RecID && u.StageNo == 1 && u.Seq == 1);
        // Only this first node is opened; approvals open the rest one at a time.
        if (firstNode != null)
        {
            firstNode.NodeStatus = "reviewing";
            firstNode.StartTime = now;
            await _flowRep.UpdateAsync(firstNode);
        }

        // 更新主表状态
        entity.FlowStatus = "reviewing";
        entity.CurrentStage = 1;
        // FlowTemplate[0] is the stage 1 seq 1 entry, so CurrentDept names the same department as
        // the node just opened.
        entity.CurrentDept = FlowTemplate[0].Department;
        entity.UpdateUser = _userManager.Account ?? "system";
        entity.UpdateTime = now;
        await _reviewRep.UpdateAsync(entity);

        return new { message = "提交成功，流程已启动", currentDept = entity.CurrentDept };
    }

    #endregion

    #region 审批操作

    /// <summary>
    /// Needs a review under approval and a node in reviewing status to act on; if no such node is
    /// found, the caller is told to refresh.
    /// </summary>
    [DisplayName("合同评审审批通过")]
    [ApiDescriptionSettings(Name = "ApproveContractReview")]
    [HttpPost("contract/approve")]
    public async Task<dynamic> ApproveContractReview([FromBody] ContractReviewApproveInput input)
    {
        var entity = await _reviewRep.GetFirstAsync(u => u.RecID == input.ReviewRecID)
                     ?? throw Oops.Oh("合同评审记录不存在");

        if (entity.FlowStatus != "reviewing")
            throw Oops.Oh("当前合同评审不在审批中");

        var now = DateTime.Now;
        var account = _userManager.Account ?? "system";
        var name = string.IsNullOrWhiteSpace(_userManager.RealName) ? account : _userManager.RealName;

        // 更新当前节点
        var currentNode = await _flowRep.GetFirstAsync(u => u.ReviewRecID == input.ReviewRecID && u.NodeStatus == "reviewing")
                          ?? throw Oops.Oh("未找到待审批节点，请刷新后重试");

        currentNode.ReviewerAccount = account;
        currentNode.ReviewerName = name;
        currentNode.Opinion = input.Opinion;
        currentNode.CompleteTime = now;
        currentNode.NodeStatus = "approved";
        if (currentNode.StartTime.HasValue)
            currentNode.ActualDays = Math.Round((decimal)(now - currentNode.StartTime.Value).TotalDays, 2);
        await _flowRep.UpdateAsync(currentNode);

        // 推进下一个节点
        var nextNode = await _flowRep.GetFirstAsync(u =>
            u.ReviewRecID == input.ReviewRecID && u.StageNo == currentNode.StageNo && u.Seq == (currentNode.Seq ?? 1) + 1);

        // A null Seq counts as 1, so the search is for seq 2. Walking the template, law, tech,
        // plan and test in stage 1 advance by seq. After seq 4 no seq 5 exists, so stage 2 seq 1
        // opens, and so on up to stage 5.
        if (nextNode == null)
        {
            // 找下一阶段
            nextNode = await _flowRep.GetFirstAsync(u =>
                u.ReviewRecID == input.ReviewRecID && u.StageNo == currentNode.StageNo + 1 && u.Seq == 1);
        }

        string message;
        // Approving the stage 5 node finds neither stage 5 seq 2 nor stage 6 seq 1, so the else
        // branch completes the review.
        if (nextNode != null)
        {
            nextNode.NodeStatus = "reviewing";
            nextNode.StartTime = now;
            await _flowRep.UpdateAsync(nextNode);

            entity.CurrentStage = nextNode.StageNo;
            entity.CurrentDept = nextNode.Department;
            message = $"审批通过，已推进至【{nextNode.StageName} - {nextNode.Department}】";
        }
        else
        {
            // 全部完成
            entity.FlowStatus = "completed";
            // Stage 5 is the last template stage, and the department becomes a fixed completion
            // label instead.
            entity.CurrentStage = 5;
            entity.CurrentDept = "已完成";
            message = "审批完成！所有环节均已通过";
        }

        entity.UpdateUser = account;
        entity.UpdateTime = now;
        await _reviewRep.UpdateAsync(entity);

        return new { message };
    }

    /// <summary>
    /// Unlike approval, a missing open node is tolerated here, and the review is marked rejected
    /// either way. Nodes after the rejected one stay pending until a resubmission deletes and
    /// rebuilds them.
    /// </summary>
    [DisplayName("合同评审审批驳回")]
    [ApiDescriptionSettings(Name = "RejectContractReview")]
    [HttpPost("contract/reject")]
    public async Task<dynamic> RejectContractReview([FromBody] ContractReviewRejectInput input)
    {
        var entity = await _reviewRep.GetFirstAsync(u => u.RecID == input.ReviewRecID)
                     ?? throw Oops.Oh("合同评审记录不存在");

        if (entity.FlowStatus != "reviewing")
            throw Oops.Oh("当前合同评审不在审批中");

        var now = DateTime.Now;
        var account = _userManager.Account ?? "system";
        var name = string.IsNullOrWhiteSpace(_userManager.RealName) ? account : _userManager.RealName;

        // 更新当前节点
        var currentNode = await _flowRep.GetFirstAsync(u => u.ReviewRecID == input.ReviewRecID && u.NodeStatus == "reviewing");
        if (currentNode != null)
        {
            currentNode.ReviewerAccount = account;
            currentNode.ReviewerName = name;
            currentNode.Opinion = input.Opinion;
            currentNode.CompleteTime = now;
            currentNode.NodeStatus = "rejected";
            if (currentNode.StartTime.HasValue)
                currentNode.ActualDays = Math.Round((decimal)(now - currentNode.StartTime.Value).TotalDays, 2);
            await _flowRep.UpdateAsync(currentNode);
        }

        // Rejected reviews become editable and deletable again and may be submitted anew.
        entity.FlowStatus = "rejected";
        entity.UpdateUser = account;
        entity.UpdateTime = now;
        await _reviewRep.UpdateAsync(entity);

        return new { message = "已驳回，请修改后重新提交" };
    }

    /// <summary>
    /// Overwrites only the non-blank fields given, so a blank value cannot clear a field. It does
    /// not check the review's status or change the node's status.
    /// </summary>
    [DisplayName("更新合同评审节点审批人")]
    [ApiDescriptionSettings(Name = "UpdateContractReviewFlowNode")]
    [HttpPost("contract/flow/update")]
    public async Task<dynamic> UpdateFlowNode([FromBody] ContractReviewFlowUpdateInput input)
    {
        var node = await _flowRep.GetFirstAsync(u => u.RecID == input.FlowRecID)
                   ?? throw Oops.Oh("流程节点不存在");

        if (!string.IsNullOrWhiteSpace(input.ReviewerAccount)) node.ReviewerAccount = input.ReviewerAccount;
        if (!string.IsNullOrWhiteSpace(input.ReviewerName)) node.ReviewerName = input.ReviewerName;
        if (!string.IsNullOrWhiteSpace(input.Opinion)) node.Opinion = input.Opinion;

        await _flowRep.UpdateAsync(node);
        return new { message = "更新成功" };
    }

    #endregion

    /// <summary>
    /// Row shape for the list query: SELECT * fills the properties whose names match columns, and
    /// only these properties reach the client.
    /// </summary>
    private sealed class ContractReviewListRow
    {
        public int RecID { get; set; }
        public string? BillNo { get; set; }
        public string? Title { get; set; }
        public string? CustomerName { get; set; }
        public string? SalesCompany { get; set; }
        public int? CurrentStage { get; set; }
        public string? CurrentDept { get; set; }
        public string? FlowStatus { get; set; }
        public string? ResponsibleAccount { get; set; }
        public string? ResponsibleName { get; set; }
        public DateTime? CreateTime { get; set; }
        public DateTime? UpdateTime { get; set; }
    }
}
