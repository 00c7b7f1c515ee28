/*
 * Runs the client API calls against the StandIn fixture shared by the "cloud" collection: sign-in,
 * loading the seeded data, a raw write and read, and the shape of a failed call. xUnit runs the
 * tests of one collection one after another, so the test that swaps a static URL does not race the
 * others.
 */
using System.Text;
using RenmeRen.bean;
using Xunit;

namespace RenmeRen.Tests;

[Collection("cloud")]
public class CoreCallsTests(StandIn cloud)
{
    /// <summary>
    /// Frames are written as hex for readability and sent as base64. Convert.ToHexString turns
    /// answers back into upper-case hex, which is why the expected frames are upper-case literals.
    /// </summary>
    static string B64(string hex) => Convert.ToBase64String(Convert.FromHexString(hex));
    static string Text(string b64) => Convert.ToHexString(Convert.FromBase64String(b64));

    [Fact]
    public async Task SignIn_IssuesToken()
    {
        var ok = await AccountApi.LoginAsync(new UserLogin(StandIn.Phone, StandIn.Password));
        Assert.True(ok.isSuccessful());
        // The seeded user, signed in with the fixture's phone and password, is expected to have
        // uid 1.
        Assert.Equal(1, ok.data.uid);
        Assert.False(string.IsNullOrEmpty(ok.data.token));
    }

    [Fact]
    public async Task LoadData_ReturnsSeededGroupWithDeviceAndHardware()
    {
        var load = await UserDataApi.LoadData(cloud.User.uid);
        Assert.True(load.isSuccessful());
        // Assert.Single with a predicate fails unless exactly one loaded group has gid 1.
        var group = Assert.Single(load.data, g => g.gid == 1);
        Assert.Equal("Greenhouse", group.name);
        Assert.Contains(group.deviceList, d => d.devId == 1 && d.mac == "A0B1C2D3E4F5");
        Assert.Contains(group.hwList, h => h.addr == "Q1" && h.type == HardwareType.RELAY && h.devId == 1);
    }

    [Fact]
    public async Task SendRaw_WriteThenReadReturnsTheWrittenFrame()
    {
        const string write = "4C85010003AABBCC";
        var w = await SendRawApi.SendRawAsync(new { userId = cloud.User.uid, devId = 1, base64 = B64(write) });
        Assert.True(w.isSuccessful());
        // The answer to the write is expected to carry only the first three bytes of the frame
        // sent.
        Assert.Equal("4C8501", Text(w.data));

        var r = await SendRawApi.SendRawAsync(new { userId = cloud.User.uid, devId = 1, base64 = B64("4C85020003") });
        Assert.Equal(write, Text(r.data));
    }

    [Fact]
    public async Task Calls_WhenNothingListens_ReturnMinusOneWithException()
    {
        var url = PelvodorIotHttpURL.SEND_RAW;
        // Points the static send URL at a loopback port where nothing is expected to listen, so
        // the call fails at connection time.
        PelvodorIotHttpURL.SEND_RAW = "http://127.0.0.1:9/api/v1/send_raw";
        try
        {
            var r = await SendRawApi.SendRawAsync(new { userId = 1, devId = 1, base64 = B64("4C850200") });
            // A failed connection is expected to come back as a result of -1 rather than a thrown
            // exception. The exception is kept in e, and its message is copied into message.
            Assert.Equal(-1, r.result);
            Assert.NotNull(r.e);
            Assert.Equal(r.e.Message, r.message);
        }
        finally { PelvodorIotHttpURL.SEND_RAW = url; }
    }
}
