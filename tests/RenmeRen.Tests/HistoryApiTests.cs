using RenmeRen.bean;
using RenmeRen.bean.request;
using Newtonsoft.Json.Linq;
using Xunit;

namespace RenmeRen.Tests;

[Collection("cloud")]
public class HistoryApiTests(StandIn cloud)
{
    // Control history: DeviceApiTests.Commands_ReachTheirEndpoints reads the commands it sent.
    [Fact]
    public async Task CurrentData_FollowsCommands()
    {
        var pump = (await cloud.LoadGroup(1)).hwList.Single(h => h.addr == "Q1");
        async Task<List<DataHistory>> Now() =>
            ((JArray)(await HistoryApi.GetdataHistoryAsync(new { devId = 1 })).data).ToObject<List<DataHistory>>()!;
        int next = (await Now()).Single(r => r.name == "Pump").value == "1" ? 0 : 1;
        await DeviceApi.SendCommand(new SendCmdParams(cloud.User.uid, pump, next));

        var rows = await Now();
        Assert.Equal(next.ToString(), rows.Single(r => r.name == "Pump").value);
        Assert.Equal("23.5", rows.Single(r => r.name == "Temperature").value);
    }

    [Fact]
    public async Task TriggerHistory_ListAndDelete()
    {
        var list = await HistoryApi.GetTriggerHistoryAsync(new { gid = 1 });
        var row = Assert.Single(list.data);
        Assert.Equal(("Too hot", 41.5), (row.title, row.hwValue));

        Assert.True((await HistoryApi.DeleteControlHistoryAsync(new { id = row.id })).isSuccessful());
        Assert.Empty((await HistoryApi.GetTriggerHistoryAsync(new { gid = 1 })).data);
    }
}
