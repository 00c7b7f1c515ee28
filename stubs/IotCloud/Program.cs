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

        // The cloud server: every endpoint but sign-in needs a token that sign-in issued.
        Post(app, cloud, "/api/v1/sign_in", cloud.SignIn, open: true);
        Post(app, cloud, "/api/v1/load", cloud.Load);
        Post(app, cloud, "/api/v1/send_raw", cloud.SendRaw);
        return app;
    }

    static void Post(WebApplication app, Cloud cloud, string path, Func<JsonObject, int, object> answer, bool open = false) =>
        app.MapPost(path, async (HttpRequest request) =>
        {
            var text = await new StreamReader(request.Body).ReadToEndAsync();
            var body = (string.IsNullOrWhiteSpace(text) ? null : JsonNode.Parse(text)) as JsonObject ?? new JsonObject();
            lock (cloud)
            {
                int uid = cloud.UserOf(request.Headers["pelvodor-token"].ToString());
                if (!open && uid == 0) return Results.Json(Cloud.Fail(1001, "not signed in"));
                return Results.Json(answer(body, uid));
            }
        });
}
