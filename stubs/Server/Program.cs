// Stand-in for the game's server: keeps synced profiles and uploaded screenshots in memory and
// serves the more-games feed. Listens on 127.0.0.1, port from the setting PORT (default 8765).
using System;
using System.Collections.Concurrent;
using Microsoft.AspNetCore.Builder;
using Microsoft.AspNetCore.Hosting;
using Microsoft.AspNetCore.Http;
using Microsoft.Extensions.Logging;
using System.Text.Json;

public static class GameServer {
	// A blank 1x1 PNG.
	static readonly byte[] BlankPng = Convert.FromBase64String("iVBORw0KGgoAAAANSUhEUgAAAAEAAAABCAIAAACQd1PeAAAADElEQVR4nGP4//8/AAX+Av4N70a4AAAAAElFTkSuQmCC");

	public static WebApplication Create(string url) {
		WebApplicationBuilder builder = WebApplication.CreateBuilder();
		builder.Logging.ClearProviders();
		builder.WebHost.UseUrls(url);
		WebApplication app = builder.Build();
		ConcurrentDictionary<string, string> profiles = new ConcurrentDictionary<string, string>();
		ConcurrentDictionary<string, byte[]> shots = new ConcurrentDictionary<string, byte[]>();

		app.MapPost("/save.php", async (HttpRequest req) => {
			string json = (await req.ReadFormAsync())["data"];
			string id = JsonDocument.Parse(json).RootElement.TryGetProperty("facebookID", out JsonElement fb) ? fb.GetString() : null;
			if (!string.IsNullOrEmpty(id)) {
				profiles[id] = json;
			}
			return "ok";
		});
		app.MapPost("/load.php", async (HttpRequest req) => {
			string id = (await req.ReadFormAsync())["data"];
			return profiles.TryGetValue(id ?? string.Empty, out string json) ? json : string.Empty;
		});
		app.MapGet("/moregames/moregames.xml", (HttpRequest req) => Results.Text(
			"<moregames><link>https://games.example/more</link><image>" + Base(req) + "/moregames/image.png</image></moregames>", "text/xml"));
		app.MapGet("/moregames/image.png", () => Results.Bytes(BlankPng, "image/png"));
		app.MapPost("/unityscreenshot/create.php", async (HttpRequest req) => {
			IFormFile file = (await req.ReadFormAsync()).Files["fileUpload"];
			byte[] png = new byte[file.Length];
			await file.OpenReadStream().ReadExactlyAsync(png);
			string id = Guid.NewGuid().ToString("N");
			shots[id] = png;
			return Base(req) + "/unityscreenshot/shots/" + id + ".png";
		});
		app.MapGet("/unityscreenshot/shots/{id}.png", (string id) =>
			shots.TryGetValue(id, out byte[] png) ? Results.Bytes(png, "image/png") : Results.NotFound());
		return app;
	}

	static string Base(HttpRequest req) {
		return req.Scheme + "://" + req.Host;
	}

	public static void Main() {
		string port = Environment.GetEnvironmentVariable("PORT");
		Create("http://127.0.0.1:" + (string.IsNullOrEmpty(port) ? "8765" : port)).Run();
	}
}
