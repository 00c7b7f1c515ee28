/*
 * Asks the SIM lookup for one ICCID within the "cloud" collection. Expects success, with that
 * ICCID and an "active" state returned.
 */
using Xunit;

namespace RenmeRen.Tests;

[Collection("cloud")]
public class CardIccidApiTests
{
    [Fact]
    public async Task GetCarInfo_AnswersTheIccidAsked()
    {
        var sim = await CardIccidApi.GetCarInfo(new { iccid = "89860000000000000001" });
        Assert.True(sim.isSuccessful());
        Assert.Equal(("89860000000000000001", "active"), (sim.data.iccid, sim.data.stateMsg));
    }
}
