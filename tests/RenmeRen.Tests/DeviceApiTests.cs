using RenmeRen.bean;
using RenmeRen.bean.request;
using RenmeRen.Model;
using Xunit;

namespace RenmeRen.Tests;

[Collection("cloud")]
public class DeviceApiTests(StandIn cloud)
{
    async Task<Group> LoadGroup(long gid) => (await UserDataApi.LoadData(cloud.User.uid)).data.Single(g => g.gid == gid);

    [Fact]
    public async Task Devices_AddUpdateDelete_ShowInLoad()
    {
        var add = await DeviceApi.AddDeviceAsync(new AddDevice { gid = 1, uid = cloud.User.uid, type = DeviceType.TYPE_WIFI, mac = "112233445566", name = "Well" });
        Assert.True(add.isSuccessful());
        var device = (await LoadGroup(1)).deviceList.Single(d => d.mac == "112233445566");
        Assert.Equal("Well", device.name);

        Assert.True((await DeviceApi.UpdateDeviceAsync(new UpdateDevice { id = device.id, gid = 1, name = "Deep well", model = "RC-2" })).isSuccessful());
        Assert.Equal("Deep well", (await LoadGroup(1)).deviceList.Single(d => d.id == device.id).name);

        Assert.True((await DeviceApi.DeleteDeviceAsync(new { id = device.id })).isSuccessful());
        Assert.DoesNotContain((await LoadGroup(1)).deviceList, d => d.id == device.id);
        Assert.False((await DeviceApi.DeleteDeviceAsync(new { id = device.id })).isSuccessful());
    }

    [Fact]
    public async Task Commands_AreAcceptedForKnownHardwareOnly()
    {
        var pump = (await LoadGroup(1)).hwList.Single(h => h.addr == "Q1");
        Assert.True((await DeviceApi.SendCommand(new SendCmdParams(cloud.User.uid, pump, 1))).isSuccessful());
        Assert.True((await DeviceApi.SendCommand((object)new { uid = cloud.User.uid, hwId = pump.id, action = 0 })).isSuccessful());
        Assert.True((await DeviceApi.Control(new ControlParams(cloud.User.uid, pump.id, ControlParams.ActionType.ON))).isSuccessful());
        Assert.True((await DeviceApi.SendCustomedCommand(new { uid = cloud.User.uid, devId = pump.devId, data = "AA55" })).isSuccessful());

        var unknown = await DeviceApi.Control(new ControlParams(cloud.User.uid, 9999, ControlParams.ActionType.ON));
        Assert.False(unknown.isSuccessful());
        Assert.Null(unknown.e);
    }

    [Fact]
    public async Task GetEzvizAccessToken_AnswersWithoutSharedHeaders()
    {
        var r = await DeviceApi.GetEzvizAccessToken();
        Assert.True(r.isSuccessful());
        Assert.False(string.IsNullOrEmpty(r.data.accessToken));
        Assert.True(r.data.expireTime > DateTimeOffset.UtcNow.ToUnixTimeMilliseconds());
    }
}
