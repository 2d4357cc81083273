/*
 * Integration tests for a second group of manufacturing endpoints: skills, skill assignments,
 * element parameters, SOP file types and documents, line posts with their skill lists, and process
 * elements that show material and operation names. Each test works in a fresh domain and factory
 * reference, so its list totals count only its own rows. Prerequisites such as materials, lines,
 * routing details, skills and generalized codes are seeded through the API or SQL before the call
 * under test. The Pages theory runs one create, list, search, update, optional toggle and delete
 * sequence over five endpoints that all report total but name their item array items or list.
 * Line-post tests also count rows in the skill master and detail tables directly, to check that
 * deletes and failed saves leave nothing behind.
 */
namespace DradaVo.Tests;

[Collection("host")]
public class ManufacturingPart2Tests(HostFixture host)
{
    private const string Root = "/api/s0/manufacturing";

    private static Dictionary<string, object?> Body(long factory, string domain, params (string, object?)[] fields) =>
        HostFixture.Body("domain", factory, domain, fields);

    // path, code field, items key, a field the update changes, toggles
    public static TheoryData<string, string, string, string, bool> Pages => new()
    {
        { "person-skills", "code", "items", "name", true },
        { "person-skill-assignments", "employee", "items", "employeeName", false },
        { "element-params", "deviceNumber", "items", "deviceDescr", false },
        { "preprocess-element-params", "deviceNumber", "items", "deviceDescr", false },
        { "sop-file-types", "imageTypeID", "list", "descr", false },
    };

    /// <summary>
    /// skillNo and messageCode go into every body in the theory, so each page receives the fields
    /// some of them need.
    /// </summary>
    private static readonly (string, object?)[] Required = [("skillNo", "SK1"), ("messageCode", "TEMP")];

    [Theory]
    [MemberData(nameof(Pages))]
    public async Task Manufacturing_page_lists_gets_creates_updates_deletes(string path, string codeField, string itemsKey, string updateField, bool toggles)
    {
        var url = $"{Root}/{path}";
        var (domain, factory) = (HostFixture.Unique("mf"), HostFixture.UniqueRef());
        var scope = $"domain={domain}&companyRefId=1&factoryRefId={factory}";
        // A1 and B2 share one scope. The list total must then be 2, and keyword B2 must return the
        // second record alone.
        var (status, first) = await host.Post(url, Body(factory, domain, [(codeField, "A1"), .. Required]));
        Assert.True(status == 200, first?.ToJsonString());
        var (_, second) = await host.Post(url, Body(factory, domain, [(codeField, "B2"), .. Required]));

        var (_, list) = await host.Get($"{url}?{scope}");
        Assert.Equal(2, (int)list!["total"]!);
        var (_, found) = await host.Get($"{url}?{scope}&keyword=B2");
        Assert.Equal((long)second!["id"]!, (long)found![itemsKey]!.AsArray().Single()!["id"]!);

        // The update resends the code and Required fields with updateField set to changed, and the
        // GET then proves the value was stored.
        var id = (long)first!["id"]!;
        (status, _) = await host.Put($"{url}/{id}", Body(factory, domain, [(codeField, "A1"), (updateField, "changed"), .. Required]));
        Assert.Equal(200, status);
        Assert.Equal("changed", (string)(await host.Get($"{url}/{id}")).Body![updateField]!);

        // Only person-skills toggles. With isEnabled=false, the list must hold just the first
        // record.
        if (toggles)
        {
            await host.Send(HttpMethod.Patch, $"{url}/{id}/toggle-enabled", new { isEnabled = false });
            Assert.Equal(id, (long)(await host.Get($"{url}?{scope}&isEnabled=false")).Body![itemsKey]!.AsArray().Single()!["id"]!);
        }

        // Deleting B2 leaves a total of 1 in the scope.
        Assert.Equal(200, (await host.Delete($"{url}/{(long)second["id"]!}")).Status);
        Assert.Equal(1, (int)(await host.Get($"{url}?{scope}")).Body!["total"]!);
    }

    [Fact]
    public async Task Element_parameter_pages_each_see_only_their_code_type()
    {
        var domain = HostFixture.Unique("mf");
        // Both posts use the same domain and device D1 and differ in endpoint and message code.
        // Each list must show just its own row, tagged codeType Prod or PrevProcess.
        await host.Post($"{Root}/element-params", new { domain, deviceNumber = "D1", messageCode = "PROD" });
        await host.Post($"{Root}/preprocess-element-params", new { domain, deviceNumber = "D1", messageCode = "PREV" });
        var (_, prod) = await host.Get($"{Root}/element-params?domain={domain}");
        var (_, prev) = await host.Get($"{Root}/preprocess-element-params?domain={domain}");
        Assert.Equal(("PROD", "Prod"), ((string)prod!["items"]!.AsArray().Single()!["messageCode"]!, (string)prod["items"]![0]!["codeType"]!));
        Assert.Equal(("PREV", "PrevProcess"), ((string)prev!["items"]!.AsArray().Single()!["messageCode"]!, (string)prev["items"]![0]!["codeType"]!));
    }

    /// <summary>
    /// Creates a person skill in domain x with the given code and returns its id; line posts refer
    /// to skills by this id.
    /// </summary>
    private async Task<long> PersonSkill(long factory, string code)
    {
        var (_, skill) = await host.Post($"{Root}/person-skills", Body(factory, "x", ("code", code), ("name", "焊工")));
        return (long)skill!["id"]!;
    }

    [Fact]
    public async Task Line_posts_save_header_and_skills_together()
    {
        var url = $"{Root}/line-posts";
        var (domain, factory) = (HostFixture.Unique("mf"), HostFixture.UniqueRef());
        var (weld, paint) = (await PersonSkill(factory, "WELD"), await PersonSkill(factory, "PAINT"));
        await host.Post($"{Root}/production-lines", Body(factory, domain, ("line", "L1"), ("describe", "一号线")));

        // The header and both skill rows are saved in one post. The reply nests the header under
        // header and returns the two saved skills.
        var (status, created) = await host.Post(url, new { domain, prodLine = "L1", jobNo = "J1", jobDescr = "焊接岗",
            skills = new[] { new { personSkillId = weld, requiredLevel = "3" }, new { personSkillId = paint, requiredLevel = "1" } } });
        Assert.True(status == 200, created?.ToJsonString());
        var id = (long)created!["header"]!["id"]!;
        Assert.Equal(2, created["skills"]!.AsArray().Count);

        // Keyword 焊接 matches the job description, and lineDisplay joins the line code and the
        // production line's description.
        var (_, list) = await host.Get($"{url}?domain={domain}&keyword=焊接");
        Assert.Equal("L1 一号线", (string)list!["items"]!.AsArray().Single()!["lineDisplay"]!);

        // Updating with a single PAINT skill at level 2 replaces the whole skill list, so both the
        // reply and a fresh GET hold exactly one skill.
        var (_, updated) = await host.Put($"{url}/{id}", new { domain, prodLine = "L1", jobNo = "J1", skills = new[] { new { personSkillId = paint, requiredLevel = "2" } } });
        Assert.Equal((paint, "2"), ((long)updated!["skills"]!.AsArray().Single()!["personSkillId"]!, (string)updated["skills"]![0]!["requiredLevel"]!));
        var (_, got) = await host.Get($"{url}/{id}");
        Assert.Single(got!["skills"]!.AsArray());

        // An unknown skill id is refused with 400 and code S03010.
        var (bad, body) = await host.Put($"{url}/{id}", new { domain, prodLine = "L1", jobNo = "J1", skills = new[] { new { personSkillId = 987654321L } } });
        Assert.Equal((400, "S03010", "存在无效的人员技能主数据引用"), (bad, (string)body!["code"]!, (string)body["message"]!));

        // The delete must remove both the header row and its detail rows, so the two counts summed
        // are 0.
        Assert.Equal(200, (await host.Delete($"{url}/{id}")).Status);
        Assert.Equal(0, host.Scalar<long>("SELECT COUNT(*) FROM ado_s0_mfg_line_skill_master WHERE id = @id", new { id })
            + host.Scalar<long>("SELECT COUNT(*) FROM ado_s0_mfg_line_skill_detail WHERE line_skill_master_id = @id", new { id }));
    }

    [Fact]
    public async Task Line_post_duplicate_rolls_back_its_skills()
    {
        var url = $"{Root}/line-posts";
        var (domain, factory) = (HostFixture.Unique("mf"), HostFixture.UniqueRef());
        var skill = await PersonSkill(factory, "WELD");
        // The whole detail table is counted before and after, because skill rows from other tests
        // share it.
        var before = host.Scalar<long>("SELECT COUNT(*) FROM ado_s0_mfg_line_skill_detail");
        await host.Post(url, new { domain, prodLine = "L1", jobNo = "J1", skills = new[] { new { personSkillId = skill } } });
        // The second post reuses job J1 on another line, L2, and still conflicts. The detail count
        // of before + 1 shows that its skill row was rolled back together with the header.
        var (status, body) = await host.Post(url, new { domain, prodLine = "L2", jobNo = "J1", skills = new[] { new { personSkillId = skill } } });
        Assert.Equal((409, "S01004", "线体岗位编码已存在"), (status, (string)body!["code"]!, (string)body["message"]!));
        Assert.Equal(before + 1, host.Scalar<long>("SELECT COUNT(*) FROM ado_s0_mfg_line_skill_detail"));
    }

    [Fact]
    public async Task Preprocess_elements_show_material_and_operation_names()
    {
        var url = $"{Root}/preprocess-elements";
        var (domain, factory) = (HostFixture.Unique("mf"), HostFixture.UniqueRef());
        await host.Post("/api/s0/sales/materials", new { companyRefId = 1, factoryRefId = factory, domainCode = domain, itemNum = "FG-1", descr = "成品" });
        // A generalized code of type PrevProcessOp for op 10 supplies the operation name that the
        // list shows as opName.
        host.Exec("INSERT INTO ado_s0_mfg_generalized_code_master (domain, fld_name, val, comments) VALUES (@domain, 'PrevProcessOp', '10', '清洗')", new { domain });
        // ' FG-1 ' is stored trimmed, and the record is tagged codeType PrevProcess without the
        // caller sending it.
        var (status, a) = await host.Post(url, new { domain, itemNum = " FG-1 ", op = "10", itemCode = "E1", descr = "温度" });
        Assert.Equal((200, "PrevProcess", "FG-1"), (status, (string)a!["codeType"]!, (string)a["itemNum"]!));
        // FG-2 with op 20 has no material or code row, yet it is still saved and counted in the
        // domain total of 2.
        await host.Post(url, new { domain, itemNum = "FG-2", op = "20", itemCode = "E2" });

        var (_, list) = await host.Get($"{url}?domain={domain}&elementCode=E1");
        var row = list!["items"]!.AsArray().Single()!;
        // materialName comes from the material's descr, and opName from the generalized code's
        // comments.
        Assert.Equal(("成品", "清洗"), ((string)row["materialName"]!, (string)row["opName"]!));
        Assert.Equal(2, (int)(await host.Get($"{url}?domain={domain}")).Body!["total"]!);
        // Without a domain, the list reports a total of 0 rather than rows from every domain.
        Assert.Equal(0, (int)(await host.Get(url)).Body!["total"]!);

        var id = (long)a["id"]!;
        await host.Put($"{url}/{id}", new { domain, itemNum = "FG-1", op = "10", itemCode = "E9" });
        Assert.Equal("E9", (string)(await host.Get($"{url}/{id}")).Body!["itemCode"]!);
        Assert.Equal(200, (await host.Delete($"{url}/{id}")).Status);
        Assert.Equal(1, (int)(await host.Get($"{url}?domain={domain}")).Body!["total"]!);
    }

    [Fact]
    public async Task Material_process_elements_show_material_and_operation_descriptions()
    {
        var url = $"{Root}/material-process-elements";
        var (domain, factory) = (HostFixture.Unique("mf"), HostFixture.UniqueRef());
        var item = HostFixture.Unique("FG");
        await host.Post("/api/s0/sales/materials", new { companyRefId = 1, factoryRefId = factory, domainCode = domain, itemNum = item, descr = "成品" });
        // A routing detail for the same item and operation 10 supplies the description shown as
        // opDescr.
        await host.Post($"{Root}/routing-op-details", new { companyRefId = 1, factoryRefId = factory, routeCode = "R1", routeName = "总装", materialCode = item, operationCode = "10", operationDescription = "装配" });
        // This endpoint tags its records codeType Prod.
        var (status, a) = await host.Post(url, new { domain, itemNum = item, op = "10", itemCode = "E1", typed = "T" });
        Assert.Equal((200, "Prod"), (status, (string)a!["codeType"]!));
        // This element for another item stays in the domain and is the one left after the delete.
        await host.Post(url, new { domain, itemNum = "OTHER", itemCode = "E2" });

        // Filtering by itemNum returns only the first element, with itemDescr from the material
        // and opDescr from routing.
        var (_, list) = await host.Get($"{url}?domain={domain}&itemNum={item}");
        var row = list!["list"]!.AsArray().Single()!;
        Assert.Equal(("成品", "装配"), ((string)row["itemDescr"]!, (string)row["opDescr"]!));

        var id = (long)a["id"]!;
        await host.Put($"{url}/{id}", new { domain, itemNum = item, op = "10", itemCode = "E7" });
        Assert.Equal("E7", (string)(await host.Get($"{url}/{id}")).Body!["itemCode"]!);
        Assert.Equal(200, (await host.Delete($"{url}/{id}")).Status);
        Assert.Equal(1, (int)(await host.Get($"{url}?domain={domain}")).Body!["total"]!);
    }

    [Fact]
    public async Task Sop_documents_list_with_file_type_line_and_operation()
    {
        var url = $"{Root}/sop-documents";
        var (domain, factory) = (HostFixture.Unique("mf"), HostFixture.UniqueRef());
        var item = HostFixture.Unique("FG");
        await host.Post($"{Root}/sop-file-types", new { domain, imageTypeID = "PDF", descr = "作业指导书" });
        await host.Post($"{Root}/production-lines", Body(factory, domain, ("line", "L1"), ("describe", "一号线")));
        // Two routes share this item and operation 10, yet the list below shows a total of 2 and
        // two rows, so the extra routing row does not duplicate a document.
        foreach (var route in new[] { "R1", "R2" })
            await host.Post($"{Root}/routing-op-details", new { companyRefId = 1, factoryRefId = factory, routeCode = route, routeName = "总装", materialCode = item, operationCode = "10", operationDescription = "装配" });
        var (status, a) = await host.Post(url, new { domain, line = "L1", itemNum = item, op = "10", imageTypeID = "PDF", path = "/sop/a.pdf", rev = "A" });
        Assert.Equal(200, status);
        // This document has only a path, with no line, item, operation or file type.
        await host.Post(url, new { domain, path = "/sop/b.pdf" });

        var (_, list) = await host.Get($"{url}?domain={domain}");
        Assert.Equal((2, 2), ((int)list!["total"]!, list["items"]!.AsArray().Count));
        var (_, found) = await host.Get($"{url}?domain={domain}&keyword=a.pdf");
        var row = found!["items"]!.AsArray().Single()!;
        // lineDisplay joins the line code and description, and opDisplay joins the op and its
        // routing description. imgType is the file type's descr.
        Assert.Equal(("L1 一号线", "10 装配", "作业指导书"), ((string)row["lineDisplay"]!, (string)row["opDisplay"]!, (string)row["imgType"]!));
        var (_, bare) = await host.Get($"{url}?domain={domain}&keyword=b.pdf");
        // With no line or operation, both display fields are empty strings, not null.
        Assert.Equal(("", ""), ((string)bare!["items"]![0]!["lineDisplay"]!, (string)bare["items"]![0]!["opDisplay"]!));

        var id = (long)a!["id"]!;
        // The update changes only rev, and the GET then shows B.
        await host.Put($"{url}/{id}", new { domain, line = "L1", itemNum = item, op = "10", imageTypeID = "PDF", path = "/sop/a.pdf", rev = "B" });
        Assert.Equal("B", (string)(await host.Get($"{url}/{id}")).Body!["rev"]!);
        Assert.Equal(200, (await host.Delete($"{url}/{id}")).Status);
        Assert.Equal(1, (int)(await host.Get($"{url}?domain={domain}")).Body!["total"]!);
    }

    [Theory]
    [InlineData("person-skills", "code", "人员技能编码已存在")]
    [InlineData("sop-file-types", "imageTypeID", "SOP 文件类型编码已存在")]
    public async Task Duplicates_caught_by_the_unique_index_answer_409(string path, string codeField, string message)
    {
        var (domain, factory) = (HostFixture.Unique("mf"), HostFixture.UniqueRef());
        await host.Post($"{Root}/{path}", Body(factory, domain, (codeField, "D1")));
        // The same code twice in one domain and factory answers 409 with S01004 and the page's
        // message.
        var (status, body) = await host.Post($"{Root}/{path}", Body(factory, domain, (codeField, "D1")));
        Assert.Equal((409, "S01004", message), (status, (string)body!["code"]!, (string)body["message"]!));
    }
}
