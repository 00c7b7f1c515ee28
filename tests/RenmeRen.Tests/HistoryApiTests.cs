using RenmeRen.bean;
using RenmeRen.bean.request;
using Newtonsoft.Json.Linq;
using Xunit;

namespace RenmeRen.Tests;

[Collection("cloud")]
public class HistoryApiTests(StandIn cloud)
{
    [Fact]
    public async Task ControlHistoryAndCurrentData_FollowCommands()
    {
        var pump = (await UserDataApi.LoadData(cloud.User.uid)).data.Single(g => g.gid == 1).hwList.Single(h => h.addr == "Q1");
        await DeviceApi.SendCommand(new SendCmdParams(cloud.User.uid, pump, 1));

        var history = await HistoryApi.GetControlHistoryAsync(new { gid = 1, hwId = pump.id });
        Assert.True(history.isSuccessful());
        var last = history.data.Last();
        Assert.Equal(("Pump", "send_cmd v1", history.data.Count), (last.hwName, last.description, last.index));

        var now = await HistoryApi.GetdataHistoryAsync(new { devId = 1 });
        var rows = ((JArray)now.data).ToObject<List<DataHistory>>()!;
        Assert.Equal("1", rows.Single(r => r.name == "Pump").value);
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
        Assert.False((await HistoryApi.DeleteControlHistoryAsync(new { id = row.id })).isSuccessful());
    }
}
