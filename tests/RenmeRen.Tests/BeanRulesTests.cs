/*
 * Checks the derived text and success flags of the bean classes without any server. Each test
 * builds an object from its raw code fields and compares a computed property with the expected
 * label. Two tests also change a field after the object is built, so those labels must follow the
 * current value and not the first one.
 */
using RenmeRen.bean;
using Xunit;

namespace RenmeRen.Tests;

public class BeanRulesTests
{
    /// <summary>
    /// The cron has six fields: seconds, minutes, hours, day, month and weekday. In the first row
    /// the weekday list 1,6 gives 周日周5, and the fixed hour and minute give 8时 30分. A cron with
    /// fewer fields, such as "0 30", is expected to give an empty string.
    /// </summary>
    [Theory]
    [InlineData("0 30 8 ? * 1,6", "每月 周日周5 8时 30分 0秒 ")]
    [InlineData("* * * * 3 ?", "3月 每日 每时 每分 每秒 ")]
    [InlineData("0 0 6 15 * ?", "每月 15日 6时 0分 0秒 ")]
    [InlineData("0 30", "")]
    public void PelvodorTime_CronGivesTimeValue(string cron, string text) =>
        Assert.Equal(text, new PelvodorTime { cron = cron }.TimeValue);

    [Fact]
    public void Trigger_LimitTimeGivesFirstRangeAsClock()
    {
        // In "480-1080,1200-1320" only the first range is shown, as minutes of the day: 480 is
        // 08:00 and 1080 is 18:00. The second range does not appear in the label.
        var t = new Trigger { limitTime = "480-1080,1200-1320" };
        Assert.Equal("08:00-18:00", t.limitTimeInfo);
        // An empty limitTime is expected to keep the label built from the last non-empty value,
        // not clear it.
        t.limitTime = "";
        Assert.Equal("08:00-18:00", t.limitTimeInfo);
    }

    [Theory]
    [InlineData(65535, "管理员")]
    [InlineData(2, "查看 控制")]
    [InlineData(7, "查看 控制 编辑")]
    public void GroupAuth_AuthGivesAuthstr(int auth, string text) =>
        Assert.Equal(text, new GroupAuth { auth = auth }.authstr);

    [Fact]
    public void GroupAuth_NewAuthReplacesTheOldLabels()
    {
        // Assigning auth a second time must rebuild authstr from the new value alone. Old labels
        // that are left over or appended would make this test fail.
        var member = new GroupAuth { auth = 7 };
        member.auth = 1;
        Assert.Equal("查看", member.authstr);
    }

    [Fact]
    public void Labels_FollowTheirCodes()
    {
        var hw = new Hardware { type = HardwareType.RELAY, subType = HardwareType.SUB_TYPE_RELAY_TRIGGER };
        Assert.Equal(("继电器", "点动继电器"), (hw.type1, hw.subType1));
        // subType still holds the relay sub-type here, but the expected sub-type label becomes
        // "/". So subType1 depends on type as well as on subType.
        hw.type = HardwareType.DIGITAL_VALUE;
        Assert.Equal(("模拟量", "/"), (hw.type1, hw.subType1));

        var action = new RenmeRen.bean.Action { action = 1, mode = 0, enabled = 2 };
        Assert.Equal(("打开", "满足条件即执行", "已启用"), (action.TextAction, action.TextMode, action.TextEnable));
        Assert.Equal("停止", new SceneAction { action = 2 }.actionInfo);
    }

    [Fact]
    public void SuccessCodes_ApiZeroOrOne_EzvizTwoHundred()
    {
        // The non-generic and generic ApiResponse both count result 0 and 1 as success, while 2003
        // counts as failure. EzvizResponse checks code instead, and only 200 counts as success
        // there.
        Assert.True(new ApiResponse { result = 0 }.isSuccessful());
        Assert.True(new ApiResponse<object> { result = 1 }.isSuccessful());
        Assert.False(new ApiResponse<object> { result = 2003 }.isSuccessful());
        Assert.True(new EzvizResponse<EzvizToken> { code = 200 }.isSuccessful());
        Assert.False(new EzvizResponse { code = 0 }.isSuccessful());
    }

    [Fact]
    public void Group_EzvizDeviceListKeepsCamerasOnly()
    {
        // Only devices of the camera type pass through EzvizDeviceList. A Group whose deviceList
        // was never set must give an empty sequence rather than throw.
        var g = new Group { deviceList = new() { new Device { devId = 1, type = DeviceType.TYPE_EZVIZ_IPC }, new Device { devId = 2, type = DeviceType.TYPE_WIFI } } };
        Assert.Equal(new[] { 1 }, g.EzvizDeviceList.Select(d => d.devId));
        Assert.Empty(new Group().EzvizDeviceList);
    }
}
