/*
 * Checks the request signing headers and the server address rebuild in PelvodorIotHttpURL. That
 * state is static and shared, so the class joins the cloud collection and sets SerUrl back to the
 * StandIn server after changing it.
 */
using System.Reflection;
using System.Runtime.Loader;
using System.Security.Cryptography;
using System.Text;
using Xunit;

namespace RenmeRen.Tests;

[Collection("cloud")]
public class PelvodorIotHttpURLTests(StandIn cloud)
{
    [Fact]
    public void GetHEADERDATA_TimestampAndSignatureAgree()
    {
        var headers = (Dictionary<string, string>)PelvodorIotHttpURL.GetHEADERDATA();
        string ts = headers["timestamp"];
        Assert.Equal(PelvodorIotHttpURL.CORXtimestamp.ToString(), ts);
        // The timestamp is in Unix seconds and may be at most five seconds old.
        Assert.InRange(long.Parse(ts), DateTimeOffset.UtcNow.ToUnixTimeSeconds() - 5, DateTimeOffset.UtcNow.ToUnixTimeSeconds());
        Assert.Equal(PelvodorIotHttpURL.PELVODOR_TOKEN, headers["pelvodor-token"]);
        var plain = ts + "SIGN_SECRET_PLACEHOLDER" + PelvodorIotHttpURL.UID + PelvodorIotHttpURL.PELVODOR_TOKEN;
        // The sign header must be the lowercase hex SHA-1 of the timestamp, the fixed secret, UID
        // and token, joined in that order.
        Assert.Equal(Convert.ToHexString(SHA1.HashData(Encoding.UTF8.GetBytes(plain))).ToLowerInvariant(), headers["pelvodor-sign"]);
    }

    [Fact]
    public void SerUrl_RebuildsEveryDerivedAddress()
    {
        // A fresh copy of the library holds the initial addresses, built from the default server.
        var fresh = new AssemblyLoadContext("fresh", true).LoadFromAssemblyPath(typeof(PelvodorIotHttpURL).Assembly.Location)
            .GetType(typeof(PelvodorIotHttpURL).FullName!)!;
        // A collectible load context gives a second copy of the type whose statics still hold the
        // default-server addresses, untouched by SerUrl.
        string initialBase = (string)fresh.GetField("BASE_URL")!.GetValue(null)!;
        PelvodorIotHttpURL.SerUrl = "http://other.test:81";
        try
        {
            Assert.Equal("http://other.test:81/api/v1/get_device", PelvodorIotHttpURL.GET_DEVICE);
            foreach (var f in fresh.GetFields(BindingFlags.Public | BindingFlags.Static).Where(f => f.FieldType == typeof(string) && f.Name != "PELVODOR_TOKEN"))
            {
                string initial = (string)f.GetValue(null)!;
                // A field that began with the initial base must now begin with the new server and
                // keep the same path, and any other string field must be unchanged; PELVODOR_TOKEN
                // is skipped because StandIn overwrote it after login.
                string expected = initial.StartsWith(initialBase) ? "http://other.test:81" + initial.Substring(initialBase.Length) : initial;
                Assert.Equal(expected, (string)typeof(PelvodorIotHttpURL).GetField(f.Name)!.GetValue(null)!);
            }
        }
        finally { PelvodorIotHttpURL.SerUrl = cloud.Url; }
    }
}
