/*
 * These tests exercise the department endpoints of the warehouse API with create, list, get,
 * update and delete. They also check that errors answer with an HTTP status, a code string and a
 * message. Every test uses a fresh domain code and factory id, so its rows never collide with
 * those of other tests sharing the database.
 */
namespace DradaVo.Tests;

[Collection("host")]
public class DepartmentTests(HostFixture host)
{
    private const string Url = "/api/s0/warehouse/departments";

    [Fact]
    public async Task Departments_list_get_create_update_delete()
    {
        var domain = HostFixture.Unique("dm");
        var factory = HostFixture.UniqueRef();
        // A create answers 200 with the new row, whose id is used by the calls below.
        var (status, a) = await host.Post(Url, new { companyRefId = 1, factoryRefId = factory, domainCode = domain, department = "D1", descr = "装配车间" });
        Assert.Equal(200, status);
        var (_, b) = await host.Post(Url, new { companyRefId = 1, factoryRefId = factory, domainCode = domain, department = "D2", descr = "仓库", isActive = false });
        var id = (long)a!["id"]!;

        // pageSize 1 still reports both rows in total, and D1 is expected on the first page.
        var (_, list) = await host.Get($"{Url}?domainCode={domain}&page=1&pageSize=1");
        Assert.Equal(2, (int)list!["total"]!);
        Assert.Equal("D1", (string)list["items"]![0]!["department"]!);
        // The keyword "仓" matches D2's description "仓库", and isActive=false keeps only D2, which
        // was created inactive.
        var (_, filtered) = await host.Get($"{Url}?domainCode={domain}&keyword=仓&isActive=false");
        Assert.Equal((long)b!["id"]!, (long)filtered!["items"]!.AsArray().Single()!["id"]!);

        var (_, got) = await host.Get($"{Url}/{id}");
        Assert.Equal("装配车间", (string)got!["descr"]!);

        (status, _) = await host.Put($"{Url}/{id}", new { companyRefId = 1, factoryRefId = factory, domainCode = domain, department = "D1", descr = "总装" });
        Assert.Equal(200, status);
        // The update must replace the description, and the new value is checked through a fresh
        // get.
        Assert.Equal("总装", (string)(await host.Get($"{Url}/{id}")).Body!["descr"]!);

        (status, _) = await host.Delete($"{Url}/{id}");
        Assert.Equal(200, status);
        // After the delete, a get for the same id answers 404.
        Assert.Equal(404, (await host.Get($"{Url}/{id}")).Status);
    }

    [Fact]
    public async Task S0_errors_answer_code_and_message()
    {
        // A company id of 0 is refused with 400 and code S01002, and the message names the empty
        // company.
        var (status, body) = await host.Post(Url, new { companyRefId = 0, factoryRefId = 11, department = "D1" });
        Assert.Equal(400, status);
        Assert.Equal("S01002", (string)body!["code"]!);
        Assert.Contains("公司不能为空", (string)body["message"]!);

        (status, body) = await host.Get($"{Url}/987654321");
        // An unknown id answers 404 with code S01001.
        Assert.Equal((404, "S01001"), (status, (string)body!["code"]!));

        var domain = HostFixture.Unique("dm");
        var factory = HostFixture.UniqueRef();
        await host.Post(Url, new { companyRefId = 1, factoryRefId = factory, domainCode = domain, department = "D1" });
        (status, body) = await host.Post(Url, new { companyRefId = 1, factoryRefId = factory, domainCode = domain, department = "D1" });
        // A second D1 in the same factory and domain answers 409 with code S04001.
        Assert.Equal((409, "S04001", "部门编码已存在"), (status, (string)body!["code"]!, (string)body["message"]!));

        // Another factory passes the controller's check; the unique index on domain + code still refuses.
        (status, body) = await host.Post(Url, new { companyRefId = 1, factoryRefId = factory + 1, domainCode = domain, department = "D1" });
        Assert.Equal((409, "S04001"), (status, (string)body!["code"]!));
    }
}
