// Stand-in for the game's PHP web server (high scores and sessions) and for the old tweet API.
// It keeps in memory what it is sent and prints each request it takes. The game's hosts reach it
// through the standard http_proxy setting; start it on loopback: --urls http://127.0.0.1:PORT
var scores = new List<(string user_id, int score, string difficulty_id)>();
var sessions = new List<Dictionary<string, string>>(); // a session's id is its place, from 1
var tweets = new List<string>();
var builder = WebApplication.CreateBuilder(args);
builder.Logging.AddFilter("Microsoft.AspNetCore", LogLevel.Warning);
var app = builder.Build();
var oneAtATime = new SemaphoreSlim(1);

app.Use(async (context, next) =>
{
    HttpRequest request = context.Request;
    string form = request.HasFormContentType ? " " + string.Join("&", (await request.ReadFormAsync()).Select(f => f.Key + "=" + f.Value)) : "";
    Console.WriteLine(request.Method + " " + request.Host + request.Path + request.QueryString + form);
    await oneAtATime.WaitAsync();
    try { await next(context); } finally { oneAtATime.Release(); }
});

Dictionary<string, string> Fields(HttpRequest request) => request.Query.ToDictionary(q => q.Key, q => q.Value.ToString());

app.MapGet("/addscore.php", (string user_id, int score, string difficulty_id) => scores.Add((user_id, score, difficulty_id)));
app.MapGet("/display.php", () => string.Join("\n", scores.OrderByDescending(s => s.score).Select(s => $"{s.user_id} {s.score} {s.difficulty_id}")));
app.MapGet("/addsession.php", (HttpRequest request) => sessions.Add(Fields(request)));
app.MapGet("/get_session_id.php", (string user_id, string session_start_local) =>
{
    int place = sessions.FindIndex(s => s.GetValueOrDefault("user_id") == user_id && s.GetValueOrDefault("session_start_local") == session_start_local);
    return place < 0 ? "" : (place + 1).ToString();
});
app.MapGet("/add_session_results.php", (HttpRequest request, int id) =>
{
    foreach (var field in Fields(request)) sessions[id - 1][field.Key] = field.Value;
});
app.MapGet("/push_session.php", (HttpRequest request) => sessions.Add(Fields(request)));
app.MapPost("/statuses/update.json", (HttpRequest request) =>
{
    string status = request.Form["status"];
    tweets.Add(status);
    return Results.Json(new { status });
});
app.Run();
