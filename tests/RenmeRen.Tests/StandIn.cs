using RenmeRen;
using RenmeRen.bean;
using Microsoft.AspNetCore.Builder;
using Xunit;

namespace RenmeRen.Tests;

/// <summary>
/// One stand-in server for the whole run, on a free loopback port. The library's addresses and
/// session are static, so the test classes share this collection and run one after another.
/// </summary>
public sealed class StandIn : IDisposable
{
    public const string Phone = "13800000001", Password = "demo123";
    readonly WebApplication app;
    public string Url { get; }
    public User User { get; }

    public StandIn()
    {
        app = IotCloud.Program.Start("http://127.0.0.1:0");
        Url = app.Urls.First();
        PelvodorIotHttpURL.SerUrl = Url;
        User = AccountApi.LoginAsync(new UserLogin(Phone, Password)).GetAwaiter().GetResult().data;
        // As the login window does: later calls are signed with the user's token and id.
        PelvodorIotHttpURL.PELVODOR_TOKEN = User.token;
        PelvodorIotHttpURL.UID = User.uid;
    }

    public async Task<Group> LoadGroup(long gid) => (await UserDataApi.LoadData(User.uid)).data.Single(g => g.gid == gid);

    public void Dispose() => app.StopAsync().GetAwaiter().GetResult();
}

[CollectionDefinition("cloud")]
public class CloudCollection : ICollectionFixture<StandIn> { }
