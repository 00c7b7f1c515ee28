/*
 * Walks an Ezviz account through add, list, token fetch and delete on the shared StandIn server,
 * confirming each change by listing group 1's accounts again.
 */
using RenmeRen.Model;
using Xunit;

namespace RenmeRen.Tests;

[Collection("cloud")]
public class EzvizApiTests(StandIn cloud)
{
    [Fact]
    public async Task Accounts_AddListTokenDelete()
    {
        var add = await EzvizApi.AddEzvizAccountAsync(new AddEzviz { gid = 1, platform = "ezviz", appid = "app-1", secret = "s-1", alias = "Yard" });
        Assert.True(add.isSuccessful());
        // Assert.Single with a predicate fails on zero or several matches, so the account with
        // appid app-1 must be listed exactly once.
        var account = Assert.Single((await EzvizApi.GetEzvizAppcountAsync(1)).data, a => a.appid == "app-1");
        Assert.Equal("Yard", account.alias);

        // The token host is fixed in the library; SerUrl resets it, so point it here afterwards.
        PelvodorIotHttpURL.GET_EZVIZTOKEN = cloud.Url + "/api/lapp/token/get";
        var token = await EzvizApi.GetEzvizTokenAsync(new { appKey = "app-1", appSecret = "s-1" });
        Assert.True(token.isSuccessful());
        Assert.False(string.IsNullOrEmpty(token.data.accessToken));

        Assert.True((await EzvizApi.DeleteEzvizAccountAsync(new { id = account.id })).isSuccessful());
        Assert.DoesNotContain((await EzvizApi.GetEzvizAppcountAsync(1)).data, a => a.id == account.id);
    }
}
