// Part of the stand-in for the cloud server and its devices (see Program.cs): the state, kept in
// memory and loaded from seed.json at start, and the answers computed from it.
using System.Text;
using System.Text.Json.Nodes;

namespace IotCloud;

public class Cloud
{
    readonly JsonArray users, groups, devices, hardware, triggerHistory, sims, ezvizAccounts;
    readonly Dictionary<string, int> tokens = new();
    readonly Dictionary<int, string> values = new();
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
            values[I(hw, "id")] = S(hw, "value") ?? "";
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
        string frame;
        try { frame = Encoding.UTF8.GetString(Convert.FromBase64String(S(b, "base64") ?? S(b, "data") ?? "")); }
        catch (FormatException) { return Fail(1003, "data is not base64"); }
        frame = frame.Replace(" ", "").ToUpperInvariant();
        if (frame.Length < 6) return Fail(1003, "frame too short");
        string head = frame.Substring(0, 6), op = frame.Substring(4, 2);
        string key = devId + "/" + frame.Substring(0, 4);
        int record = frame.Length >= 10 ? Convert.ToInt32(frame.Substring(8, 2), 16) : 0;
        if (!frames.TryGetValue(key, out var records)) frames[key] = records = new SortedDictionary<int, string>();
        string answer = op switch
        {
            "01" => Store(records, record, frame, head),
            "02" => records.TryGetValue(record, out var stored) ? stored : new string('F', frame.Length),
            "FF" => string.Concat(records.Values),
            "EE" => Clear(records, head),
            _ => head,
        };
        return Ok(Convert.ToBase64String(Encoding.UTF8.GetBytes(answer)));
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

    // ---- helpers ----
    static IEnumerable<JsonObject> Items(JsonArray a) => a.OfType<JsonObject>();
    static JsonObject Copy(JsonObject o) => o.DeepClone().AsObject();
    static JsonObject? Find(JsonArray a, string key, int value) => Items(a).FirstOrDefault(o => I(o, key) == value);
    static JsonObject? Find(JsonArray a, string key, string? value) => Items(a).FirstOrDefault(o => S(o, key) == value);
    static JsonObject? Member(JsonObject g, int uid) => Items(g["members"]!.AsArray()).FirstOrDefault(m => I(m, "uid") == uid);

    static int I(JsonObject o, string key) =>
        o[key] is JsonValue v ? (v.TryGetValue(out int i) ? i : int.TryParse(v.ToString(), out i) ? i : 0) : 0;
    static string? S(JsonObject o, string key) => o[key] is JsonValue v ? v.ToString() : null;
}
