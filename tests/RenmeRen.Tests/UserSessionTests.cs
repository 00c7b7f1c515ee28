using System.Reflection;
using Remote_config_wpf;
using Remote_config_wpf.Model;
using Xunit;

namespace RenmeRen.Tests;

// The desktop program's UserSession, compiled in from 001_Remoteconfigwpf (see the csproj): the login
// window's remembered accounts are kept encrypted on disk and read back at the next start.
public class UserSessionTests
{
    [Fact]
    public void RememberedAccount_IsSavedAndReadBack()
    {
        File.Delete(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Account.db"));
        UserSession.Accounts = new List<AppCount> { new AppCount { Phone = "13800000000", Password = "secret" } };

        // The save runs on the thread pool; each round reads the file as a fresh start would.
        var cache = typeof(UserSession).GetField("accounts", BindingFlags.NonPublic | BindingFlags.Static)!;
        List<AppCount>? loaded = null;
        for (int i = 0; i < 100 && loaded == null; i++)
        {
            Thread.Sleep(50);
            cache.SetValue(null, null);
            try { loaded = UserSession.Accounts; } catch (Exception) { }
        }

        var account = Assert.Single(loaded!);
        Assert.Equal("13800000000", account.Phone);
        Assert.Equal("secret", account.Password);
    }

    [Fact]
    public void GroupsAssignedTwice_TheLastIsKept()
    {
        string file = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "data.db");
        File.Delete(file);
        ThreadPool.SetMinThreads(8, 8); // both saves start at once, as they may in the program
        UserSession.Groups = Enumerable.Range(1, 20000).Select(i => new RenmeRen.bean.Group { gid = i, name = "g" + i }).ToList();
        UserSession.Groups = new List<RenmeRen.bean.Group> { new RenmeRen.bean.Group { gid = 1, name = "last" } };

        // Waits until the file has stood unchanged for a second, then reads it as a fresh start would.
        var cache = typeof(UserSession).GetField("groups", BindingFlags.NonPublic | BindingFlags.Static)!;
        for (int i = 0; i < 100 && !(File.Exists(file) && File.GetLastWriteTimeUtc(file) < DateTime.UtcNow.AddSeconds(-1)); i++)
            Thread.Sleep(100);
        cache.SetValue(null, null);
        Assert.Equal("last", Assert.Single(UserSession.Groups).name);
    }
}
