/*
 * These tests drive the contract-review and product-design endpoints through the host's signed-in
 * client and read results back through the detail and list calls. Each test creates its own rows
 * under a customer or contract code from HostFixture.Unique, so tests sharing the "host" database
 * do not see each other's data. Refusals are checked by the 400 message text through
 * HostFixture.Refused. Where an effect is not visible through the API, such as deleted child rows,
 * the test counts rows with a direct SQL query through host.Scalar.
 */
using System.Text.Json.Nodes;

namespace DradaVo.Tests;

[Collection("host")]
public class ContractDesignTests(HostFixture host)
{
    private const string Contract = "/api/Order/contract";
    private const string Design = "/api/Order/productdesign";

    /// <summary>
    /// A save without recID creates a draft review and answers its new key as newId. Later saves
    /// that pass that key as recID edit the same row.
    /// </summary>
    private async Task<int> NewReview(string customer, string title = "风电项目") =>
        (int)(await HostFixture.Ok(host.Post($"{Contract}/save", new { title, customerName = customer, projectStartDate = "2026-01-05", expectedOrderMonth = "2026-06" })))["newId"]!;

    [Fact]
    public async Task Contract_reviews_save_list_and_detail()
    {
        var customer = HostFixture.Unique("客户");
        var first = await NewReview(customer);
        var created = await HostFixture.Ok(host.Post($"{Contract}/save", new { title = "储能项目", customerName = customer }));
        // The bill number is expected to be "CR", then the current year and month as six digits,
        // then exactly four more digits.
        Assert.Matches($"^CR{DateTime.Now:yyyyMM}\\d{{4}}$", (string)created["billNo"]!);
        await HostFixture.Ok(host.Post($"{Contract}/save", new { recID = first, title = "风电二期", customerName = customer, remark = "改", projectStartDate = "2026-01-05", expectedOrderMonth = "2026-06" }));

        // With pageSize 1, total still counts both reviews of the customer. The single item is
        // expected to be the later-created review, so the list runs newest first.
        var list = await HostFixture.Ok(host.Get($"{Contract}/list?customerName={customer}&page=1&pageSize=1"));
        Assert.Equal(2, (int)list["total"]!);
        Assert.Equal((int)created["newId"]!, (int)list["items"]![0]!["recID"]!);
        // The title filter "二期" matches only the edited first review, and both reviews are still
        // drafts.
        var byTitle = await HostFixture.Ok(host.Get($"{Contract}/list?customerName={customer}&title=二期&flowStatus=draft"));
        Assert.Equal(first, (int)byTitle["items"]!.AsArray().Single()!["recID"]!);

        var detail = await HostFixture.Ok(host.Get($"{Contract}/{first}"));
        // An unsubmitted review keeps the edited fields, stays draft at stage 0 and has no flow
        // nodes yet.
        Assert.Equal(("风电二期", "改", "2026-01-05", "2026-06", "draft", 0), ((string)detail["title"]!, (string)detail["remark"]!,
            (string)detail["projectStartDate"]!, (string)detail["expectedOrderMonth"]!, (string)detail["flowStatus"]!, (int)detail["currentStage"]!));
        Assert.Empty(detail["flows"]!.AsArray());
        Assert.Equal("合同评审记录不存在", await HostFixture.Refused(host.Get($"{Contract}/987654")));
    }

    [Fact]
    public async Task Review_flow_runs_from_submit_through_every_node_to_completed()
    {
        var id = await NewReview(HostFixture.Unique("客户"));
        var submitted = await HostFixture.Ok(host.Post($"{Contract}/submit", new { recID = id }));
        Assert.Equal("法律事务部", (string)submitted["currentDept"]!);
        var flows = (await HostFixture.Ok(host.Get($"{Contract}/{id}")))["flows"]!.AsArray();
        Assert.Equal(8, flows.Count);
        Assert.Equal(["reviewing", "pending"], flows.Select(f => (string)f!["nodeStatus"]!).Distinct());
        Assert.Equal(("意见评审", "法律事务部"), ((string)flows[0]!["stageName"]!, (string)flows[0]!["department"]!));

        // While a review is in approval, resubmitting, editing and deleting are each refused.
        Assert.Equal("该合同评审已在审批中", await HostFixture.Refused(host.Post($"{Contract}/submit", new { recID = id })));
        Assert.Equal("审批中的合同评审不允许编辑，如需修改请先驳回", await HostFixture.Refused(host.Post($"{Contract}/save", new { recID = id, title = "x" })));
        Assert.Equal("审批中的合同评审不允许删除", await HostFixture.Refused(host.Post($"{Contract}/delete", new { recID = id })));

        // The first approval moves the review to the second node, which is still in the same stage
        // but belongs to another department.
        var first = await HostFixture.Ok(host.Post($"{Contract}/approve", new { reviewRecID = id, opinion = "同意", reviewerAccount = "law01" }));
        Assert.Equal("审批通过，已推进至【意见评审 - 技术售前组】", (string)first["message"]!);
        string last = "";
        // Seven more approvals bring the total to eight, one per node, and only the last one
        // answers the completion message.
        for (var i = 0; i < 7; i++) last = (string)(await HostFixture.Ok(host.Post($"{Contract}/approve", new { reviewRecID = id })))["message"]!;
        Assert.Equal("审批完成！所有环节均已通过", last);

        var done = await HostFixture.Ok(host.Get($"{Contract}/{id}"));
        // The finished review is expected at stage 5 although it has 8 nodes, so one stage can
        // hold several nodes.
        Assert.Equal(("completed", 5, "已完成"), ((string)done["flowStatus"]!, (int)done["currentStage"]!, (string)done["currentDept"]!));
        Assert.All(done["flows"]!.AsArray(), f => Assert.Equal("approved", (string)f!["nodeStatus"]!));
        // The approver is recorded as the signed-in account, not the reviewerAccount "law01" sent
        // in the body, while the opinion is kept as sent.
        Assert.Equal(("admin", "系统管理员", "同意"), ((string)done["flows"]![0]!["reviewerAccount"]!, (string)done["flows"]![0]!["reviewerName"]!, (string)done["flows"]![0]!["opinion"]!));
        Assert.Equal("该合同评审已完成，无需再次提交", await HostFixture.Refused(host.Post($"{Contract}/submit", new { recID = id })));
    }

    [Fact]
    public async Task Rejected_reviews_can_be_edited_resubmitted_and_deleted_and_nodes_updated()
    {
        var id = await NewReview(HostFixture.Unique("客户"));
        // A draft cannot be approved, because approval needs a submitted review.
        Assert.Equal("当前合同评审不在审批中", await HostFixture.Refused(host.Post($"{Contract}/approve", new { reviewRecID = id })));
        await HostFixture.Ok(host.Post($"{Contract}/submit", new { recID = id }));
        await HostFixture.Ok(host.Post($"{Contract}/approve", new { reviewRecID = id }));
        // The rejection hits node 1, the node now reviewing. As with approval, the stored reviewer
        // is the signed-in "admin" and the posted account is not used.
        var rejected = await HostFixture.Ok(host.Post($"{Contract}/reject", new { reviewRecID = id, opinion = "资料不全", reviewerAccount = "tech01", reviewerName = "李工" }));
        Assert.Equal("已驳回，请修改后重新提交", (string)rejected["message"]!);
        var detail = await HostFixture.Ok(host.Get($"{Contract}/{id}"));
        Assert.Equal("rejected", (string)detail["flowStatus"]!);
        Assert.Equal(("rejected", "资料不全", "admin"), ((string)detail["flows"]![1]!["nodeStatus"]!, (string)detail["flows"]![1]!["opinion"]!, (string)detail["flows"]![1]!["reviewerAccount"]!));
        // Once rejected, the review is no longer in approval, so a second rejection is refused.
        Assert.Equal("当前合同评审不在审批中", await HostFixture.Refused(host.Post($"{Contract}/reject", new { reviewRecID = id })));

        // A node of a rejected review can still have its reviewer changed, and an unknown node key
        // is refused.
        var node = (int)detail["flows"]![2]!["recID"]!;
        await HostFixture.Ok(host.Post($"{Contract}/flow/update", new { flowRecID = node, reviewerName = "王工" }));
        Assert.Equal("王工", (string)(await HostFixture.Ok(host.Get($"{Contract}/{id}")))["flows"]![2]!["reviewerName"]!);
        Assert.Equal("流程节点不存在", await HostFixture.Refused(host.Post($"{Contract}/flow/update", new { flowRecID = 987654 })));

        // After a rejection, editing and resubmitting are allowed. The resubmitted review again
        // has 8 nodes, not 16, so the old nodes are replaced.
        await HostFixture.Ok(host.Post($"{Contract}/save", new { recID = id, title = "补充资料后" }));
        await HostFixture.Ok(host.Post($"{Contract}/submit", new { recID = id }));
        Assert.Equal(8, (await HostFixture.Ok(host.Get($"{Contract}/{id}")))["flows"]!.AsArray().Count);
        await HostFixture.Ok(host.Post($"{Contract}/reject", new { reviewRecID = id }));
        // Deleting a rejected review also removes its flow nodes, and after that a second delete
        // finds nothing.
        Assert.Equal("删除成功", (string)(await HostFixture.Ok(host.Post($"{Contract}/delete", new { recID = id })))["message"]!);
        Assert.Equal(0, host.Scalar<long>("SELECT COUNT(*) FROM ado_contract_review_flow WHERE ReviewRecID = @id", new { id }));
        Assert.Equal("合同评审记录不存在", await HostFixture.Refused(host.Post($"{Contract}/delete", new { recID = id })));
    }

    /// <summary>
    /// Builds a BOM row where a negative id is a temporary id for a new row and parent points at
    /// another row's id. For example, Bom(-2, -1, "C1") is a new row "C1" named "C1件" under the new
    /// row -1.
    /// </summary>
    private static object Bom(long id, long? parent, string item, int? seq = null) => new { id, parentBomId = parent, seq, itemNum = item, itemName = item + "件" };

    [Fact]
    public async Task Product_designs_save_with_boms_and_routings_then_edit_list_and_delete()
    {
        var contract = HostFixture.Unique("HT");
        // The children C1 and C2 come before their parent P1, so the save must resolve temporary
        // parent ids whatever the row order.
        var saved = await HostFixture.Ok(host.Post($"{Design}/save", new
        {
            productKind = 2, contractNo = contract, designLeadName = "李工", drawingPlanStart = "2026-02-01 08:00", applyDate = "2026-01-20",
            boms = new[] { Bom(-2, -1, "C1"), Bom(-1, null, "P1"), Bom(-3, -1, "C2") },
            routings = new[] { new { id = (long?)null, opName = "下料", opCode = "10", isKeyProcess = 1 }, new { id = (long?)null, opName = "焊接", opCode = "20", isKeyProcess = 0 } }
        }));
        var id = (long)saved["id"]!;
        Assert.Matches($"^PD{DateTime.Now:yyyyMM}\\d{{4}}$", (string)saved["billNo"]!);

        var detail = await HostFixture.Ok(host.Get($"{Design}/{id}"));
        var boms = detail["boms"]!.AsArray();
        var parent = boms.Single(b => (string)b!["itemNum"]! == "P1")!;
        Assert.Null(parent["parentBomId"]);
        // BOM ids and parentBomId come back as JSON strings, unlike the design's id, so they are
        // compared as strings and parsed with long.Parse for the edit.
        Assert.All(boms.Where(b => (string)b!["itemNum"]! != "P1"), b => Assert.Equal((string)parent["id"]!, (string)b!["parentBomId"]!));
        Assert.Equal(["下料", "焊接"], detail["routings"]!.AsArray().Select(r => (string)r!["opName"]!));
        // A plan start sent without seconds is answered with seconds appended.
        Assert.Equal("2026-02-01 08:00:00", (string)detail["drawingPlanStart"]!);

        var c1 = long.Parse((string)boms.Single(b => (string)b!["itemNum"]! == "C1")!["id"]!);
        var routing = (long)detail["routings"]![0]!["id"]!;
        // The edit keeps P1 by its real id, renames C1 under its real id, leaves C2 out, and adds
        // G1 as a new row under C1. It also rewrites one routing by id and leaves the second
        // routing out.
        await HostFixture.Ok(host.Post($"{Design}/save", new
        {
            id, productKind = 2, contractNo = contract, designLeadName = "张工",
            boms = new[] { Bom(long.Parse((string)parent["id"]!), null, "P1"), Bom(c1, long.Parse((string)parent["id"]!), "C1-改"), Bom(-9, c1, "G1") },
            routings = new[] { new { id = (long?)routing, opName = "激光下料", opCode = "10", isKeyProcess = 1 } }
        }));
        var edited = await HostFixture.Ok(host.Get($"{Design}/{id}"));
        // Rows left out of the edit are deleted, so only C1-改, G1 and P1 remain. They are sorted
        // because the answer's order is not relied on.
        Assert.Equal(["C1-改", "G1", "P1"], edited["boms"]!.AsArray().Select(b => (string)b!["itemNum"]!).Order());
        Assert.Equal(c1.ToString(), (string)edited["boms"]!.AsArray().Single(b => (string)b!["itemNum"]! == "G1")!["parentBomId"]!);
        Assert.Equal(("激光下料", routing), ((string)edited["routings"]!.AsArray().Single()!["opName"]!, (long)edited["routings"]![0]!["id"]!));

        // "张" matches the new lead "张工", so a partial name is enough for the designLeadName
        // filter.
        var list = await HostFixture.Ok(host.Get($"{Design}/list?contractNo={contract}&productKind=2&designLeadName=张&page=1&pageSize=5"));
        Assert.Equal((1, id), ((int)list["total"]!, (long)list["items"]![0]!["id"]!));
        Assert.Equal(0, (int)(await HostFixture.Ok(host.Get($"{Design}/list?contractNo={contract}&productKind=1")))["total"]!);

        await HostFixture.Ok(host.Post($"{Design}/delete", new { id }));
        Assert.Equal("产品设计记录不存在", await HostFixture.Refused(host.Get($"{Design}/{id}")));
        // Deleting a design leaves no BOM rows and no routing rows behind.
        Assert.Equal(0, host.Scalar<long>("SELECT COUNT(*) FROM ado_product_design_bom WHERE ProductDesignId = @id", new { id })
            + host.Scalar<long>("SELECT COUNT(*) FROM ado_product_design_routing WHERE ProductDesignId = @id", new { id }));
    }

    [Fact]
    public async Task Product_design_rules_refuse_bad_input_and_roll_back()
    {
        // Only product kinds 1 and 2 are accepted. A BOM row without an id is refused, and so is a
        // pair of rows that name each other as parent.
        Assert.Equal("产品类型无效，请选择常规产品或非标产品", await HostFixture.Refused(host.Post($"{Design}/save", new { productKind = 3 })));
        Assert.Equal("BOM 每行必须包含 Id（已保存行为正数，新行请使用负数临时 Id）",
            await HostFixture.Refused(host.Post($"{Design}/save", new { productKind = 1, boms = new[] { new { itemNum = "X" } } })));
        Assert.Equal("BOM 父子关系无效（循环或缺失父节点）",
            await HostFixture.Refused(host.Post($"{Design}/save", new { productKind = 1, boms = new[] { Bom(-1, -2, "A"), Bom(-2, -1, "B") } })));

        var contract = HostFixture.Unique("HT");
        var id = (long)(await HostFixture.Ok(host.Post($"{Design}/save", new { productKind = 1, contractNo = contract })))["id"]!;
        // An edit whose BOM names a missing parent (-5) is refused. The contract number still
        // reads as before, so no part of the refused edit was saved.
        Assert.Equal("BOM 父子关系无效（循环或缺失父节点）",
            await HostFixture.Refused(host.Post($"{Design}/save", new { id, productKind = 1, contractNo = "changed", boms = new[] { Bom(-1, -5, "A") } })));
        Assert.Equal(contract, (string)(await HostFixture.Ok(host.Get($"{Design}/{id}")))["contractNo"]!);
        // The refused creates inserted their master inside the transaction; the rollback removed it.
        Assert.Equal(0, host.Scalar<long>("SELECT COUNT(*) FROM ado_product_design WHERE ContractNo IS NULL"));
    }
}
