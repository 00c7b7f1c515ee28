/*
 * Checks group and membership calls on the shared StandIn server. Results are read back through
 * UserDataApi.LoadData for the logged-in user and through GroupApi.GetGroupAuthAsync for members.
 * Groups are found by name because the add replies are only checked for success.
 */
using RenmeRen.Model;
using Xunit;

namespace RenmeRen.Tests;

[Collection("cloud")]
public class GroupApiTests(StandIn cloud)
{
    [Fact]
    public async Task Groups_AddUpdateDelete_ShowInLoad()
    {
        Assert.True((await GroupApi.AddGroupAsync(new AddGroup { uid = cloud.User.uid, name = "Orchard" })).isSuccessful());
        var group = (await UserDataApi.LoadData(cloud.User.uid)).data.Single(g => g.name == "Orchard");

        // group.gid is cast to int to fit the UpdateGroup model.
        Assert.True((await GroupApi.UpdateGroupAsync(new UpdateGroup { uid = cloud.User.uid, gid = (int)group.gid, name = "Big orchard" })).isSuccessful());
        Assert.Contains((await UserDataApi.LoadData(cloud.User.uid)).data, g => g.gid == group.gid && g.name == "Big orchard");

        Assert.True((await GroupApi.DeleteDeviceAsync(new { gid = group.gid })).isSuccessful());
        Assert.DoesNotContain((await UserDataApi.LoadData(cloud.User.uid)).data, g => g.gid == group.gid);
    }

    [Fact]
    public async Task Members_AddListChangeOwnerDelete()
    {
        await GroupApi.AddGroupAsync(new AddGroup { uid = cloud.User.uid, name = "Shared" });
        int gid = (int)(await UserDataApi.LoadData(cloud.User.uid)).data.Single(g => g.name == "Shared").gid;

        // The added phone must map to user 2 in the seeded accounts, who then appears once in the
        // member list.
        Assert.True((await GroupApi.GroupAddAuth(new { gid, phone = "13800000002", auth = 3 })).isSuccessful());
        Assert.Single((await GroupApi.GetGroupAuthAsync(gid)).data, m => m.uid == 2);

        Assert.True((await GroupApi.GroupAddOwner(new { gid, uid = 2 })).isSuccessful());

        // Runs after ownership passes to user 2; the test expects the logged-in user to be
        // removable from the members then.
        Assert.True((await GroupApi.GroupDeleteAuth(new { gid, uid = cloud.User.uid })).isSuccessful());
        Assert.DoesNotContain((await GroupApi.GetGroupAuthAsync(gid)).data, m => m.uid == cloud.User.uid);
    }
}
