// Part of the stand-in (see Program.cs): the clock controller's second server that MainWindow.ClockController
// posts to (Settings BaseUrl). SendDataToRT runs the frame through the same device as send_raw;
// GetDeviceDataNew answers the device's last answer. Its own token is not checked: nothing in the
// program issues one.
using System.Text.Json;
using System.Text.Json.Nodes;

namespace IotCloud;

public partial class Cloud
{
    readonly Dictionary<int, string> lastAnswers = new();
    readonly Dictionary<string, string> clockFrames = new();

    /// <summary>{ user_id, device_id, data (base64 of the frame) } -> code 200 once the device has answered.</summary>
    public object SendDataToRT(JsonObject b)
    {
        int devId = I(b, "device_id");
        if (Find(devices, "id", devId) == null) return new { code = 404, message = "unknown device" };
        var frame = Frame(S(b, "data"));
        if (frame == null) return new { code = 400, message = "data is not a frame in base64" };
        lastAnswers[devId] = Device(devId, frame);
        return new { code = 200, message = "ok" };
    }

    /// <summary>{ device_id } -> code 0 with data the JSON text {"devId":[{"data":"answer hex"}]}.</summary>
    public object GetDeviceDataNew(JsonObject b)
    {
        int devId = I(b, "device_id");
        if (!lastAnswers.TryGetValue(devId, out var answer)) return new { code = 1, message = "no data" };
        var data = new Dictionary<string, object[]> { [devId.ToString()] = new object[] { new { data = answer } } };
        return new { code = 0, message = "ok", data = JsonSerializer.Serialize(data) };
    }

    /// <summary>
    /// The clock controller's frames (4E75): byte 2 is a write (01 time slots, 05 values, 07 auto
    /// modes) or one of its reads (02 and 03, 06, 08). A write is stored and answered with its first
    /// three bytes; a read answers the stored write with the read's code in bytes 2 and 3 (where
    /// ReTimeData and MainWindow.ClockController's reply check look), or FF bytes when nothing was written. The
    /// text read 03 gives each time byte after the 5-byte head as its value in two decimal digits.
    /// </summary>
    string ClockController(int devId, string frame)
    {
        string op = frame.Substring(4, 2);
        string write = op switch { "02" or "03" => "01", "06" => "05", "08" => "07", _ => op };
        string key = devId + "/" + write;
        if (write == op)
        {
            clockFrames[key] = frame;
            return frame.Substring(0, 6);
        }
        if (!clockFrames.TryGetValue(key, out var stored) || stored.Length < 8) return new string('F', frame.Length);
        if (op != "03" || stored.Length < 10) return "4E75" + op + op + stored.Substring(8);
        var text = new System.Text.StringBuilder("4E75" + op + op + stored.Substring(8, 2));
        for (int i = 10; i + 2 <= stored.Length; i += 2)
            text.Append(Convert.ToInt32(stored.Substring(i, 2), 16).ToString("00"));
        return text.ToString();
    }
}
