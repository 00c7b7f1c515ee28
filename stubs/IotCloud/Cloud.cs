// Part of the stand-in for the cloud server and its devices (see Program.cs): the state, kept in
// memory and loaded from seed.json at start, and the answers computed from it.
using System.Text;
using System.Text.Json.Nodes;

namespace IotCloud;

public partial class Cloud
{
    readonly JsonArray users, groups, devices, hardware, triggerHistory, sims, ezvizAccounts;
    readonly Dictionary<string, int> tokens = new();
    readonly Dictionary<int, (string value, string time)> values = new();
    readonly List<JsonObject> commands = new();
    // Raw settings per device and setting (first two bytes), by record number.
    readonly Dictionary<string, SortedDictionary<int, string>> frames = new();
    int nextId = 100;

    public Cloud(string seedJson)
    {
        var seed = JsonNode.Parse(seedJson)!.AsObject();
        JsonArray List(string name) => seed[name]?.AsArray() ?? new JsonArray();
        (users, groups, devices, hardware) = (List("users"), List("groups"), List("devices"), List("hardware"));
        (triggerHistory, sims, ezvizAccounts) = (List("triggerHistory"), List("sims"), List("ezvizAccounts"));
        foreach (var hw in Items(hardware))
        {
            values[I(hw, "id")] = (S(hw, "value") ?? "", Now);
            hw.Remove("value");
        }
    }

    public static object Ok(object? data = null) => new { result = 0, message = "ok", data };
    public static object Fail(int result, string message) => new { result, message, data = (object?)null };

    public int UserOf(string token) => tokens.TryGetValue(token, out var uid) ? uid : 0;

    // ---- account ----
    public object SignIn(JsonObject b, int _)
    {
        var user = Find(users, "tel", S(b, "tel"));
        if (user == null || S(user, "password") != S(b, "password"))
            return Fail(1002, "wrong phone or password");
        var token = Guid.NewGuid().ToString("N");
        tokens[token] = I(user, "uid");
        return Ok(new { uid = I(user, "uid"), tel = S(user, "tel"), name = S(user, "name"), token });
    }

    public object Load(JsonObject b, int uid) =>
        Ok(Items(groups).Where(g => Member(g, uid) != null).Select(g => GroupView(g, uid)).ToList());

    JsonObject GroupView(JsonObject g, int uid)
    {
        int gid = I(g, "gid");
        return new JsonObject
        {
            ["gid"] = gid, ["uid"] = I(g, "uid"), ["name"] = S(g, "name"), ["auth"] = I(Member(g, uid)!, "auth"),
            ["deviceList"] = new JsonArray(Items(devices).Where(d => I(d, "gid") == gid).Select(Copy).ToArray()),
            ["hwList"] = new JsonArray(Items(hardware).Where(h => I(h, "gid") == gid)
                .OrderBy(h => I(h, "order")).Select(Copy).ToArray()),
        };
    }

    // ---- raw frames: the device ----
    public object SendRaw(JsonObject b, int uid)
    {
        int devId = I(b, "devId");
        if (Find(devices, "id", devId) == null) return Fail(1004, "unknown device");
        var frame = Frame(S(b, "base64"));
        if (frame == null) return Fail(1003, "data is not a frame in base64");
        return Ok(Convert.ToBase64String(Convert.FromHexString(Device(devId, frame))));
    }

    /// <summary>The frame in upper-case hex; null when it is not base64 or shorter than its three-byte head.</summary>
    static string? Frame(string? base64)
    {
        try
        {
            var frame = Convert.ToHexString(Convert.FromBase64String(base64 ?? ""));
            return frame.Length < 6 ? null : frame;
        }
        catch (FormatException) { return null; }
    }

    /// <summary>
    /// The device: answers a frame (upper-case hex, the bytes the program sends in base64) from
    /// the settings stored for devId.
    /// </summary>
    public string Device(int devId, string frame)
    {
        if (frame.StartsWith("4E75")) return ClockController(devId, frame);
        if (frame.StartsWith("4D95") && frame.Length >= 10) return ExtensionModule(devId, frame);
        string head = frame.Substring(0, 6), op = frame.Substring(4, 2);
        string key = devId + "/" + frame.Substring(0, 4);
        // The device parameters (4D93) all carry record 01 and name the parameter in byte 5.
        int at = frame.StartsWith("4D93") ? 10 : 8;
        // The location (4C81) and the timer enable (4C8D) are single settings: their reads carry no record.
        int record = frame.StartsWith("4C81") || frame.StartsWith("4C8D") ? 0
            : frame.Length >= at + 2 ? Convert.ToInt32(frame.Substring(at, 2), 16) : 0;
        if (!frames.TryGetValue(key, out var records)) frames[key] = records = new SortedDictionary<int, string>();
        string answer = op switch
        {
            "01" => Store(records, record, frame, head),
            "02" => records.TryGetValue(record, out var stored) ? stored : new string('F', frame.Length),
            "FF" => All(records, frame.Substring(0, 4)),
            "EE" => Clear(records, head),
            _ => head,
        };
        return answer;
    }

    static string Store(SortedDictionary<int, string> records, int record, string frame, string head)
    {
        records[record] = frame;
        return head;
    }

    static string Clear(SortedDictionary<int, string> records, string head)
    {
        records.Clear();
        return head;
    }

    // The settings read all at once (FF): how many records the answer holds and their length, the
    // batches MainWindow.Replies splits; an unset record comes as FF bytes, as in a single read.
    static readonly Dictionary<string, (int count, int length)> Batches = new()
    {
        ["4C82"] = (16, 120), ["4C83"] = (20, 100), ["4C8A"] = (20, 40), ["4C86"] = (10, 40), ["4C89"] = (10, 80),
    };

    static string All(SortedDictionary<int, string> records, string setting)
    {
        var b = Batches[setting];
        return string.Concat(Enumerable.Range(1, b.count).Select(r => records.TryGetValue(r, out var s) ? s : new string('F', b.length)));
    }

    /// <summary>
    /// The extension module on a 485 port (4D95 01, port, payload length, payload, padded): a
    /// range write (4D4C01) is stored per module address and channel and acknowledged with
    /// 4D4C01, a range read (4D4C02) answers the stored write (FF bytes when none), a restart
    /// (4C8F) or other data answers itself. The answer comes back wrapped the same way.
    /// </summary>
    string ExtensionModule(int devId, string frame)
    {
        string payload = frame.Substring(10, Math.Min(Convert.ToInt32(frame.Substring(8, 2), 16) * 2, frame.Length - 10));
        string answer = payload;
        if (payload.Length >= 12 && (payload.StartsWith("4D4C01") || payload.StartsWith("4D4C02")))
        {
            string key = devId + "/4D95/" + frame.Substring(6, 2) + payload.Substring(10, 2);
            if (!frames.TryGetValue(key, out var channels)) frames[key] = channels = new SortedDictionary<int, string>();
            int channel = Convert.ToInt32(payload.Substring(8, 2), 16);
            answer = payload.StartsWith("4D4C01") ? Store(channels, channel, payload, "4D4C01")
                : channels.TryGetValue(channel, out var stored) ? stored : new string('F', payload.Length);
        }
        return (frame.Substring(0, 8) + (answer.Length / 2).ToString("X2") + answer).PadRight(frame.Length, '0');
    }

    // ---- devices ----
    public object AddDevice(JsonObject b, int uid)
    {
        if (Find(groups, "gid", I(b, "gid")) == null) return Fail(1004, "unknown group");
        var d = new JsonObject { ["id"] = nextId++ };
        Set(d, b, "gid", "type", "mac", "name", "model", "longitude", "latitude", "appAccount");
        devices.Add(d);
        return Ok();
    }

    public object UpdateDevice(JsonObject b, int uid)
    {
        var d = Find(devices, "id", I(b, "id"));
        if (d == null) return Fail(1004, "unknown device");
        Set(d, b, "gid", "name", "model", "longitude", "latitude");
        foreach (var h in Items(hardware).Where(h => I(h, "devId") == I(d, "id"))) h["gid"] = I(d, "gid");
        return Ok();
    }

    public object DeleteDevice(JsonObject b, int uid)
    {
        int id = I(b, "id");
        var d = Find(devices, "id", id);
        if (d == null) return Fail(1004, "unknown device");
        devices.Remove(d);
        foreach (var h in Items(hardware).Where(h => I(h, "devId") == id).ToList()) hardware.Remove(h);
        return Ok();
    }

    // ---- commands: recorded per hardware item or device, shown by control/history ----
    public object SendCmdV1(JsonObject b, int uid) => Command(b, uid, "send_cmd v1");
    public object SendCmd(JsonObject b, int uid) => Command(b, uid, "send_cmd");
    public object SendCustomedCmd(JsonObject b, int uid) => Command(b, uid, "send_customed_cmd");

    object Command(JsonObject b, int uid, string kind)
    {
        var hw = b.ContainsKey("hwId") ? Find(hardware, "id", I(b, "hwId")) : null;
        if (b.ContainsKey("hwId") && hw == null) return Fail(1004, "unknown hardware");
        var dev = Find(devices, "id", hw != null ? I(hw, "devId") : I(b, "devId"));
        if (dev == null) return Fail(1004, "unknown device");
        int action = I(b, "action");
        string? value = b["value"] != null ? S(b, "value") : b.ContainsKey("action") && action is 0 or 1 ? action.ToString() : null;
        if (hw != null && value != null) values[I(hw, "id")] = (value, Now);
        var user = Find(users, "uid", uid)!;
        commands.Add(new JsonObject
        {
            ["gid"] = I(dev, "gid"), ["userName"] = S(user, "name"), ["tel"] = S(user, "tel"),
            ["devName"] = S(dev, "name"), ["mac"] = S(dev, "mac"), ["hwId"] = hw == null ? 0 : I(hw, "id"),
            ["hwName"] = hw == null ? null : S(hw, "name"), ["ctime"] = Now, ["rtime"] = Now,
            ["cmd"] = b.ToJsonString(), ["response"] = "ok", ["action"] = action, ["description"] = kind,
        });
        return Ok();
    }

    // ---- camera accounts ----
    public object EzvizAccessToken(JsonObject b, int uid) => Ok(NewCameraToken());

    /// <summary>Stands in for the camera platform's token host; its envelope is { code, msg, data }.</summary>
    public object CameraPlatformToken(JsonObject b)
    {
        var account = Items(ezvizAccounts).FirstOrDefault(a => S(a, "appid") == S(b, "appKey") && S(a, "secret") == S(b, "appSecret"));
        if (account == null) return new { code = 10001, msg = "unknown appKey or appSecret", data = (object?)null };
        var token = NewCameraToken();
        account["accessToken"] = token.accessToken;
        account["expire"] = token.expireTime;
        return new { code = 200, msg = "ok", data = token };
    }

    static CameraToken NewCameraToken() => new("at." + Guid.NewGuid().ToString("N"), DateTimeOffset.UtcNow.AddDays(7).ToUnixTimeMilliseconds());
    record CameraToken(string accessToken, long expireTime);

    public object ListCameraAccounts(JsonObject b, int uid) =>
        Ok(Items(ezvizAccounts).Where(a => I(a, "gid") == I(b, "gid")).Select(Copy).ToList());

    public object AddCameraAccount(JsonObject b, int uid)
    {
        if (Find(groups, "gid", I(b, "gid")) == null) return Fail(1004, "unknown group");
        var a = new JsonObject { ["id"] = nextId++ };
        Set(a, b, "gid", "platform", "appid", "secret", "alias");
        ezvizAccounts.Add(a);
        return Ok();
    }

    public object DeleteCameraAccount(JsonObject b, int uid) => Remove(ezvizAccounts, "id", I(b, "id"), "unknown account");

    // ---- groups and members ----
    public object AddGroup(JsonObject b, int uid)
    {
        var g = new JsonObject
        {
            ["gid"] = nextId++, ["uid"] = uid, ["name"] = S(b, "name"),
            ["members"] = new JsonArray(new JsonObject { ["uid"] = uid, ["auth"] = 65535 }),
        };
        groups.Add(g);
        return Ok();
    }

    public object UpdateGroup(JsonObject b, int uid)
    {
        var g = Find(groups, "gid", I(b, "gid"));
        if (g == null) return Fail(1004, "unknown group");
        Set(g, b, "name");
        return Ok();
    }

    public object DeleteGroup(JsonObject b, int uid)
    {
        int gid = I(b, "gid");
        foreach (var list in new[] { devices, hardware, ezvizAccounts })
            foreach (var o in Items(list).Where(o => I(o, "gid") == gid).ToList()) list.Remove(o);
        return Remove(groups, "gid", gid, "unknown group");
    }

    public object GroupMembers(JsonObject b, int uid)
    {
        var g = Find(groups, "gid", I(b, "gid"));
        if (g == null) return Fail(1004, "unknown group");
        return Ok(Items(g["members"]!.AsArray()).Select(m => Find(users, "uid", I(m, "uid"))!).Select(u => new
        {
            gid = I(g, "gid"), uid = I(u, "uid"), name = S(u, "name"), phone = S(u, "tel"), auth = I(Member(g, I(u, "uid"))!, "auth"),
        }).ToList());
    }

    public object AddMember(JsonObject b, int uid)
    {
        var g = Find(groups, "gid", I(b, "gid"));
        var u = Find(users, "tel", S(b, "phone"));
        if (g == null || u == null) return Fail(1004, "unknown group or phone");
        var m = Member(g, I(u, "uid"));
        if (m == null) g["members"]!.AsArray().Add(m = new JsonObject { ["uid"] = I(u, "uid") });
        m["auth"] = I(b, "auth");
        return Ok();
    }

    public object DeleteMember(JsonObject b, int uid)
    {
        var g = Find(groups, "gid", I(b, "gid"));
        if (g == null || I(g, "uid") == I(b, "uid")) return Fail(1004, "unknown group, or the owner");
        return Remove(g["members"]!.AsArray(), "uid", I(b, "uid"), "not a member");
    }

    public object ChangeOwner(JsonObject b, int uid)
    {
        var g = Find(groups, "gid", I(b, "gid"));
        var m = g == null ? null : Member(g, I(b, "uid"));
        if (m == null) return Fail(1004, "unknown group, or not a member");
        g!["uid"] = I(b, "uid");
        m["auth"] = 65535;
        return Ok();
    }

    // ---- hardware items ----
    static readonly string[] HardwareFields = { "name", "type", "subType", "actionDelay", "addr", "addr2", "unit", "state0", "state1", "icon" };

    public object AddHardware(JsonObject b, int uid)
    {
        var d = Find(devices, "id", I(b, "devId"));
        if (d == null) return Fail(1004, "unknown device");
        int gid = I(d, "gid");
        var h = new JsonObject
        {
            ["id"] = nextId++, ["devId"] = I(d, "id"), ["gid"] = gid,
            ["order"] = Items(hardware).Where(x => I(x, "gid") == gid).Select(x => I(x, "order")).DefaultIfEmpty(0).Max() + 1,
        };
        Set(h, b, HardwareFields);
        hardware.Add(h);
        return Ok();
    }

    public object UpdateHardware(JsonObject b, int uid)
    {
        var h = Find(hardware, "id", I(b, "id"));
        if (h == null) return Fail(1004, "unknown hardware");
        Set(h, b, HardwareFields);
        return Ok();
    }

    public object DeleteHardware(JsonObject b, int uid) => Remove(hardware, "id", I(b, "id"), "unknown hardware");

    public object SortHardware(JsonObject b, int uid)
    {
        var items = (b["orderList"] as JsonArray ?? new JsonArray())
            .Select(id => Items(hardware).FirstOrDefault(h => I(h, "id") == (int)id! && I(h, "gid") == I(b, "gid"))).ToList();
        if (items.Any(h => h == null)) return Fail(1004, "unknown hardware in orderList");
        for (int i = 0; i < items.Count; i++) items[i]!["order"] = i + 1;
        return Ok();
    }

    // ---- history ----
    public object TriggerHistory(JsonObject b, int uid) =>
        Ok(Numbered(Items(triggerHistory).Where(t => I(t, "gid") == I(b, "gid"))));

    public object ControlHistory(JsonObject b, int uid) =>
        Ok(Numbered(commands.Where(c => I(c, "gid") == I(b, "gid") && (I(b, "hwId") == 0 || I(c, "hwId") == I(b, "hwId")))));

    public object DeleteTriggerHistory(JsonObject b, int uid) => Remove(triggerHistory, "id", I(b, "id"), "unknown history record");

    public object CurrentData(JsonObject b, int uid)
    {
        var d = Find(devices, "id", I(b, "devId"));
        if (d == null) return Fail(1004, "unknown device");
        return Ok(Items(hardware).Where(h => I(h, "devId") == I(d, "id")).Select((h, i) => new
        {
            index = i + 1, devname = S(d, "name"), name = S(h, "name"),
            value = values.TryGetValue(I(h, "id"), out var v) ? v.value : "", time = v.time,
        }).ToList());
    }

    // ---- SIM cards ----
    public object SimInfo(JsonObject b, int uid)
    {
        var sim = Find(sims, "iccid", S(b, "iccid"));
        return sim == null ? Fail(1004, "unknown iccid") : Ok(Copy(sim));
    }

    // ---- helpers ----
    static IEnumerable<JsonObject> Items(JsonArray a) => a.OfType<JsonObject>();
    static JsonObject Copy(JsonObject o) => o.DeepClone().AsObject();
    static string Now => DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss");
    static List<JsonObject> Numbered(IEnumerable<JsonObject> rows) =>
        rows.Select((r, i) => { var c = Copy(r); c["index"] = i + 1; return c; }).ToList();

    // Copies the named fields that the request carries.
    static void Set(JsonObject target, JsonObject b, params string[] keys)
    {
        foreach (var k in keys.Where(b.ContainsKey)) target[k] = b[k]?.DeepClone();
    }

    static object Remove(JsonArray a, string key, int value, string unknown)
    {
        var o = Find(a, key, value);
        if (o == null) return Fail(1004, unknown);
        a.Remove(o);
        return Ok();
    }
    static JsonObject? Find(JsonArray a, string key, int value) => Items(a).FirstOrDefault(o => I(o, key) == value);
    static JsonObject? Find(JsonArray a, string key, string? value) => Items(a).FirstOrDefault(o => S(o, key) == value);
    static JsonObject? Member(JsonObject g, int uid) => Items(g["members"]!.AsArray()).FirstOrDefault(m => I(m, "uid") == uid);

    static int I(JsonObject o, string key) =>
        o[key] is JsonValue v ? (v.TryGetValue(out int i) ? i : int.TryParse(v.ToString(), out i) ? i : 0) : 0;
    static string? S(JsonObject o, string key) => o[key] is JsonValue v ? v.ToString() : null;
}
