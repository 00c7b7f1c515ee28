/*
 * Exercises the device endpoints against the shared StandIn server of the "cloud" collection. Each
 * change is checked through a fresh load of group 1 rather than through the call's own reply. The
 * collection's tests share that server's state, so the add, update and delete test removes the
 * device it adds.
 */
using RenmeRen.bean;
using RenmeRen.bean.request;
using RenmeRen.Model;
using Xunit;

namespace RenmeRen.Tests;

[Collection("cloud")]
public class DeviceApiTests(StandIn cloud)
{
    [Fact]
    public async Task Devices_AddUpdateDelete_ShowInLoad()
    {
        // The MAC is the handle on the new device, since the add reply is only checked for success
        // and the id is read back from the group load.
        var add = await DeviceApi.AddDeviceAsync(new AddDevice { gid = 1, uid = cloud.User.uid, type = DeviceType.TYPE_WIFI, mac = "112233445566", name = "Well" });
        Assert.True(add.isSuccessful());
        var device = (await cloud.LoadGroup(1)).deviceList.Single(d => d.mac == "112233445566");
        Assert.Equal("Well", device.name);

        Assert.True((await DeviceApi.UpdateDeviceAsync(new UpdateDevice { id = device.id, gid = 1, name = "Deep well", model = "RC-2" })).isSuccessful());
        Assert.Equal("Deep well", (await cloud.LoadGroup(1)).deviceList.Single(d => d.id == device.id).name);

        Assert.True((await DeviceApi.DeleteDeviceAsync(new { id = device.id })).isSuccessful());
        // After deletion the device must be gone from group 1's list entirely.
        Assert.DoesNotContain((await cloud.LoadGroup(1)).deviceList, d => d.id == device.id);
    }

    [Fact]
    public async Task Commands_ReachTheirEndpoints()
    {
        // Relies on seeded hardware at address Q1 in group 1; Single throws if there is none or
        // more than one.
        var pump = (await cloud.LoadGroup(1)).hwList.Single(h => h.addr == "Q1");
        await DeviceApi.SendCommand(new SendCmdParams(cloud.User.uid, pump, 1));
        await DeviceApi.SendCommand((object)new { uid = cloud.User.uid, hwId = pump.id, action = 0 });
        await DeviceApi.Control(new ControlParams(cloud.User.uid, pump.id, ControlParams.ActionType.ON));
        await DeviceApi.SendCustomedCommand(new { uid = cloud.User.uid, devId = pump.devId, data = "AA55" });

        // The stand-in records each command it accepts under the endpoint it came to.
        var sent = (await HistoryApi.GetControlHistoryAsync(new { gid = 1 })).data.TakeLast(4).ToList();
        // The last four history rows must come in send order: the typed SendCommand overload lands
        // on send_cmd v1, the object overload and Control both land on send_cmd.
        Assert.Equal(new[] { "send_cmd v1", "send_cmd", "send_cmd", "send_customed_cmd" }, sent.Select(c => c.description));
        // Index 2 is the Control call, so its ON action must survive into the history row.
        Assert.Equal(ControlParams.ActionType.ON, sent[2].action);
    }

    [Fact]
    public async Task GetEzvizAccessToken_ReturnsServerToken()
    {
        var r = await DeviceApi.GetEzvizAccessToken();
        Assert.True(r.isSuccessful());
        // The token comes from the StandIn server, so only that it is non-empty is checked.
        Assert.False(string.IsNullOrEmpty(r.data.accessToken));
    }
}
