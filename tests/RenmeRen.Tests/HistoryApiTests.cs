/*
 * Reads seeded history on the shared StandIn server: current values for device 1 and trigger
 * history for group 1.
 */
using RenmeRen.bean;
using Newtonsoft.Json.Linq;
using Xunit;

namespace RenmeRen.Tests;

[Collection("cloud")]
public class HistoryApiTests(StandIn cloud)
{
    // Control history: DeviceApiTests.Commands_ReachTheirEndpoints reads the commands it sent.
    [Fact]
    public async Task CurrentData_ReturnsSeededValues()
    {
        // The data history reply is untyped JSON, so it is cast to JArray and converted to
        // DataHistory rows whose values are strings, hence "23.5".
        var rows = ((JArray)(await HistoryApi.GetdataHistoryAsync(new { devId = 1 })).data).ToObject<List<DataHistory>>()!;
        Assert.Equal("1", rows.Single(r => r.name == "Door").value);
        Assert.Equal("23.5", rows.Single(r => r.name == "Temperature").value);
    }

    [Fact]
    public async Task TriggerHistory_ListAndDelete()
    {
        var list = await HistoryApi.GetTriggerHistoryAsync(new { gid = 1 });
        var row = Assert.Single(list.data);
        Assert.Equal(("Too hot", 41.5), (row.title, row.hwValue));

        // Removing the only trigger row by its id must leave group 1's trigger list empty.
        Assert.True((await HistoryApi.DeleteControlHistoryAsync(new { id = row.id })).isSuccessful());
        Assert.Empty((await HistoryApi.GetTriggerHistoryAsync(new { gid = 1 })).data);
    }
}
