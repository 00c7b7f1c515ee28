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
}
