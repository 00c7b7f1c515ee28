/*
 * Tests hardware add, update, delete and reordering on group 1 of the shared StandIn server. State
 * is read back through HwList, which reloads the whole group on each call.
 */
using RenmeRen.bean;
using RenmeRen.Model;
using Xunit;

namespace RenmeRen.Tests;

[Collection("cloud")]
public class HardwareApiTests(StandIn cloud)
{
    async Task<List<Hardware>> HwList() => (await cloud.LoadGroup(1)).hwList;

    [Fact]
    public async Task Hardware_AddUpdateDelete_ShowInLoad()
    {
        var add = await HardwareApi.AddHardwareAsync(new AddHardware { devId = 1, name = "Fan", type = HardwareType.RELAY, subType = HardwareType.SUB_TYPE_RELAY_DELAY, actionDelay = 5, addr = "Q7", state0 = "stop", state1 = "run" });
        Assert.True(add.isSuccessful());
        var fan = (await HwList()).Single(h => h.addr == "Q7");
        // RELAY and SUB_TYPE_RELAY_DELAY are expected back as 1 and 3, and the nullable subType
        // and actionDelay are read with Value, which throws if either comes back null.
        Assert.Equal(("Fan", 1, 3, 5, "run"), (fan.name, fan.type, fan.subType.Value, fan.actionDelay.Value, fan.state1));

        Assert.True((await HardwareApi.UpdateHardwareAsync(new UpdateHardware { id = fan.id, name = "Fan 2", type = HardwareType.RELAY, addr = "Q8" })).isSuccessful());
        Assert.Contains(await HwList(), h => h.id == fan.id && h.name == "Fan 2" && h.addr == "Q8");

        // Delete is given the whole loaded Hardware object rather than just its id.
        Assert.True((await HardwareApi.DeleteHardwareAsync(fan)).isSuccessful());
        Assert.DoesNotContain(await HwList(), h => h.id == fan.id);
    }

    [Fact]
    public async Task HwSort_ChangesLoadOrder()
    {
        var ids = (await HwList()).Select(h => h.id).ToList();
        ids.Reverse();
        Assert.True((await HardwareApi.HwSortAsync(new HwSortModel { gid = 1, orderList = ids })).isSuccessful());
        Assert.Equal(ids, (await HwList()).Select(h => h.id));
        ids.Reverse();
        // Restores the original order so later tests in the collection see the seeded layout.
        await HardwareApi.HwSortAsync(new HwSortModel { gid = 1, orderList = ids });
    }
}
