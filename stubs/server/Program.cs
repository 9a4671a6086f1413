// Stand-in for the CalneZa web service: HTTPS on 127.0.0.1:443, data files in this project's folder.
using System.Collections.Concurrent;
using System.Net;
using System.Security.Cryptography;
using System.Security.Cryptography.X509Certificates;
using System.Text.Json;

// The project folder: the one holding Server.csproj, found upwards from the executable.
string dir = AppContext.BaseDirectory;
while (!File.Exists(Path.Combine(dir, "Server.csproj")))
    dir = Path.GetDirectoryName(Path.TrimEndingDirectorySeparator(dir)) ?? throw new Exception("Server.csproj not found");

var builder = WebApplication.CreateBuilder(new WebApplicationOptions { Args = args, ContentRootPath = dir });
builder.Logging.ClearProviders();
var cert = X509Certificate2.CreateFromPemFile(Path.Combine(dir, "certs", "server.crt"), Path.Combine(dir, "certs", "server.key"));
builder.WebHost.ConfigureKestrel(k => k.Listen(IPAddress.Loopback, 443, o => o.UseHttps(cert)));
var app = builder.Build();

// Sessions (token -> email) last until signed out, over restarts too: kept in sessions.json, git-ignored.
string sessionsFile = Path.Combine(dir, "sessions.json");
var sessions = File.Exists(sessionsFile)
    ? new ConcurrentDictionary<string, string>(JsonSerializer.Deserialize<Dictionary<string, string>>(File.ReadAllText(sessionsFile)))
    : new ConcurrentDictionary<string, string>();
void SaveSessions()
{
    lock (sessions) File.WriteAllText(sessionsFile, JsonSerializer.Serialize(sessions));
}
var replies = new ConcurrentDictionary<string, string>();    // id -> posted JSON

static async Task<JsonElement?> ReadObject(HttpRequest req)
{
    string text = await new StreamReader(req.Body).ReadToEndAsync();
    try
    {
        var e = JsonDocument.Parse(text).RootElement;
        return e.ValueKind == JsonValueKind.Object ? e : null;
    }
    catch (JsonException) { return null; }
}

static string Text(JsonElement o, string name) =>
    o.TryGetProperty(name, out var v) && v.ValueKind == JsonValueKind.String ? v.GetString() : null;

string TokenOf(HttpRequest req)
{
    string h = req.Headers.Authorization.ToString();
    if (!h.StartsWith("Token ")) return null;
    string t = h.Substring(6).Trim();
    return sessions.ContainsKey(t) ? t : null;
}

app.MapPost("/api/sessions", async (HttpRequest req) =>
{
    var body = await ReadObject(req);
    string email = body.HasValue ? Text(body.Value, "email") : null;
    string password = body.HasValue ? Text(body.Value, "password") : null;
    if (email == null || password == null) return Results.StatusCode(401);
    var accounts = JsonDocument.Parse(File.ReadAllText(Path.Combine(dir, "accounts.json"))).RootElement;
    bool ok = accounts.EnumerateArray().Any(a =>
        string.Equals(Text(a, "email"), email, StringComparison.OrdinalIgnoreCase) && Text(a, "password") == password);
    if (!ok) return Results.StatusCode(401);
    string token = RandomNumberGenerator.GetHexString(32, true);
    sessions[token] = email;
    SaveSessions();
    return Results.Json(new { token });
});

app.MapDelete("/api/sessions", (HttpRequest req) =>
{
    string token = TokenOf(req);
    if (token == null || !sessions.TryRemove(token, out _)) return Results.StatusCode(404);
    SaveSessions();
    return Results.StatusCode(204);
});

app.MapPost("/api/email_reply", async (HttpRequest req) =>
{
    if (TokenOf(req) == null) return Results.StatusCode(422);
    var body = await ReadObject(req);
    if (body is not { } b || !b.TryGetProperty("email_data", out var data) || data.ValueKind != JsonValueKind.Object)
        return Results.StatusCode(400);
    string id = RandomNumberGenerator.GetHexString(16, true);
    replies[id] = b.GetRawText();
    return Results.Json(new { url = "https://demo.service-host.example/replies/" + id });
});

app.MapGet("/replies/{id}", (string id) =>
    replies.TryGetValue(id, out var json) ? Results.Content(json, "application/json") : Results.StatusCode(404));

app.MapPost("/api/plugin_updates", () =>
{
    var releases = JsonDocument.Parse(File.ReadAllText(Path.Combine(dir, "releases.json"))).RootElement;
    var newest = releases.EnumerateArray().MaxBy(r => Version.Parse(Text(r, "version")));
    return Results.Json(new { version = Text(newest, "version"), url = Text(newest, "msi") });
});

app.Start();
Console.WriteLine("CalneZa stand-in service listening on https://127.0.0.1:443");
app.WaitForShutdown();
