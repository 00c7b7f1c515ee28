// Stand-in for the cloud server and the field devices behind it. The real server commands the
// devices and can't be had here; this one keeps its state in memory, loaded from seed.json, and
// answers the calls of 002_RenmeRen with the library's envelope { result, message, data }.
// Start: dotnet run --project stubs/IotCloud -- --urls http://127.0.0.1:5080
using System.Text.Json.Nodes;

namespace IotCloud;

public static class Program
{
    public static void Main(string[] args) => Build(args).Run();

    /// <summary>
    /// Starts the stand-in on url (http://127.0.0.1:0 picks a free loopback port) and returns the
    /// running app; its Urls hold the address it listens on.
    /// </summary>
    public static WebApplication Start(string url)
    {
        var app = Build(new[] { "--urls", url });
        app.StartAsync().GetAwaiter().GetResult();
        return app;
    }

    static WebApplication Build(string[] args)
    {
        var builder = WebApplication.CreateBuilder(args);
        builder.Logging.SetMinimumLevel(LogLevel.Warning);
        var app = builder.Build();
        var cloud = new Cloud(File.ReadAllText(Path.Combine(AppContext.BaseDirectory, "seed.json")));
        // The clock controller's second server (MainWindow.ClockController, Settings BaseUrl): ClockServer.cs.
        Post(app, cloud, "/v1/Device/SendDataToRT", (b, _) => cloud.SendDataToRT(b), open: true);
        Post(app, cloud, "/serv/DevicesOptRelation/GetDeviceDataNew", (b, _) => cloud.GetDeviceDataNew(b), open: true);

        // The cloud server: every endpoint but sign-in needs a token that sign-in issued.
        Post(app, cloud, "/api/v1/sign_in", cloud.SignIn, open: true);
        Post(app, cloud, "/api/v1/load", cloud.Load);
        Post(app, cloud, "/api/v1/send_raw", cloud.SendRaw);
        Post(app, cloud, "/api/v1/add_device", cloud.AddDevice);
        Post(app, cloud, "/api/v1/update_device", cloud.UpdateDevice);
        Post(app, cloud, "/api/v1/delete_device", cloud.DeleteDevice);
        Post(app, cloud, "/api/v1/send_cmd", cloud.SendCmdV1);
        Post(app, cloud, "/api/v2/send_cmd", cloud.SendCmd);
        Post(app, cloud, "/api/v1/send_customed_cmd", cloud.SendCustomedCmd);
        Post(app, cloud, "/api/v1/ezviz/get_access_token", cloud.EzvizAccessToken, open: true);
        Post(app, cloud, "/api/v1/camera/platform/list_account", cloud.ListCameraAccounts);
        Post(app, cloud, "/api/v1/camera/platform/add_account", cloud.AddCameraAccount);
        Post(app, cloud, "/api/v1/camera/platform/del_account", cloud.DeleteCameraAccount);
        Post(app, cloud, "/api/v1/add_group", cloud.AddGroup);
        Post(app, cloud, "/api/v1/update_group", cloud.UpdateGroup);
        Post(app, cloud, "/api/v1/delete_group", cloud.DeleteGroup);
        Post(app, cloud, "/api/v1/group_user_list", cloud.GroupMembers);
        Post(app, cloud, "/api/v1/group_auth_add", cloud.AddMember);
        Post(app, cloud, "/api/v1/group_auth_delete", cloud.DeleteMember);
        Post(app, cloud, "/api/v1/group_change_owner", cloud.ChangeOwner);
        Post(app, cloud, "/api/v1/add_hardware", cloud.AddHardware);
        Post(app, cloud, "/api/v1/update_hardware", cloud.UpdateHardware);
        Post(app, cloud, "/api/v1/delete_hardware", cloud.DeleteHardware);
        Post(app, cloud, "/api/v1/order_hardware", cloud.SortHardware);
        Post(app, cloud, "/api/v1/trigger/history", cloud.TriggerHistory);
        Post(app, cloud, "/api/v1/control/history", cloud.ControlHistory);
        Post(app, cloud, "/v1/history/get", cloud.CurrentData);
        Post(app, cloud, "/api/v1/trigger/history/delete", cloud.DeleteTriggerHistory);
        Post(app, cloud, "/api/v1/sim/get_info", cloud.SimInfo);

        // The camera platform's token host (a fixed outside address in the library).
        Post(app, cloud, "/api/lapp/token/get", (b, _) => cloud.CameraPlatformToken(b), open: true, formOnly: true);
        return app;
    }

    static void Post(WebApplication app, Cloud cloud, string path, Func<JsonObject, int, object> answer, bool open = false, bool formOnly = false) =>
        app.MapPost(path, async (HttpRequest request) =>
        {
            JsonObject? body;
            if (request.HasFormContentType)
                body = new JsonObject((await request.ReadFormAsync()).Select(f => KeyValuePair.Create(f.Key, (JsonNode?)f.Value.ToString())));
            else if (formOnly)
                body = new JsonObject();
            else
            {
                var text = await new StreamReader(request.Body).ReadToEndAsync();
                body = (string.IsNullOrWhiteSpace(text) ? null : JsonNode.Parse(text)) as JsonObject ?? new JsonObject();
            }
            lock (cloud)
            {
                int uid = cloud.UserOf(request.Headers["pelvodor-token"].ToString());
                if (!open && uid == 0) return Results.Json(Cloud.Fail(1001, "not signed in"));
                return Results.Json(answer(body, uid));
            }
        });
}
