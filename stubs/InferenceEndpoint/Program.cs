/*
 * Stand-in for the hosted inference endpoint. It answers POST .../chat/completions with a reply made
 * from the last user message, and counts the words of that message and of the reply as tokens.
 */
using System.Text.Json.Nodes;

var app = WebApplication.Create(args);
app.MapPost("/inference/chat/completions", (JsonObject request) =>
{
    string prompt = (string)request["messages"].AsArray().Last(m => (string)m["role"] == "user")["content"];
    string reply = $"The stand-in endpoint received: {prompt}";
    return new
    {
        id = "chatcmpl-" + Guid.NewGuid().ToString("N"),
        @object = "chat.completion",
        created = DateTimeOffset.UtcNow.ToUnixTimeSeconds(),
        model = (string)request["model"],
        choices = new[] { new { index = 0, message = new { role = "assistant", content = reply }, finish_reason = "stop" } },
        usage = new { prompt_tokens = Words(prompt), completion_tokens = Words(reply) }
    };
});
app.Run();

static int Words(string text) => text.Split((char[])null, StringSplitOptions.RemoveEmptyEntries).Length;
