// Stand-in for the game's servers: the endpoints, answered by path whatever host the scripts named.
using System;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Text.Encodings.Web;
using System.Text.Json;
using System.Text.Json.Nodes;
using Microsoft.AspNetCore.Builder;
using Microsoft.AspNetCore.Hosting;
using Microsoft.AspNetCore.Http;
using Microsoft.Extensions.DependencyInjection;
using Microsoft.Extensions.Logging;

namespace GameServer
{
	public static class GameServerHost
	{
		/// <summary>Builds and starts the server on sUrl (e.g. http://127.0.0.1:5080); callers stop it with StopAsync.</summary>
		public static WebApplication Start(string sUrl)
		{
			WebApplicationBuilder builder = WebApplication.CreateBuilder(new WebApplicationOptions {
				ContentRootPath = AppContext.BaseDirectory,
				Args = new[] { "--hostBuilder:reloadConfigOnChange=false" }
			});
			builder.Logging.ClearProviders();
			builder.WebHost.UseUrls(sUrl);
			GameState state = new GameState(Path.Combine(AppContext.BaseDirectory, "seed.json"));
			builder.Services.AddSingleton(state);
			WebApplication app = builder.Build();
			Map(app, state);
			app.StartAsync().GetAwaiter().GetResult();
			return app;
		}

		/// <summary>The in-memory state of a started server: players, sessions, tickets.</summary>
		public static GameState GetState(this WebApplication app)
		{
			return app.Services.GetRequiredService<GameState>();
		}

		static readonly JsonSerializerOptions jsonOptions = new JsonSerializerOptions { Encoder = JavaScriptEncoder.UnsafeRelaxedJsonEscaping };

		static IResult Json(JsonNode node, int iStatus = 200)
		{
			return Results.Content(node.ToJsonString(jsonOptions), "application/json", null, iStatus);
		}

		static IResult Success(bool b)
		{
			// The scripts test "" + success == "true", so it is sent as a string.
			return Json(new JsonObject { ["success"] = b ? "true" : "false" });
		}

		static string Q(HttpRequest req, string sKey)
		{
			return req.Query[sKey].ToString();
		}

		static void Map(WebApplication app, GameState state)
		{
			#region Session and quests (game-server.example, eqn.studio.example, quests.example)
			app.MapGet("/InitSession", (HttpRequest req) => {
				lock (state)
				{
					PlayerState p = state.Player(Q(req, "udid"));
					string sVersion = Q(req, "version");
					return Json(new JsonObject {
						["sid"] = p.sSid,
						["status"] = "ok",
						["msg"] = "Session started",
						["version"] = sVersion,
						["latestVersion"] = GameState.Str(state.Seed, "latestVersion"),
						["quamevikConnected"] = state.bSignedIn ? "true" : "false",
						["update"] = state.Update(sVersion),
						["player_data"] = state.PlayerData(p)
					});
				}
			});
			app.MapGet("/BadgeCheck", (HttpRequest req) => {
				lock (state)
				{
					PlayerState p = state.Session(Q(req, "sid"));
					if (p == null) return Results.Text("unknown session", "text/plain", null, 401);
					if (!state.QuestExists(Q(req, "qID"))) return Results.Text("unknown quest", "text/plain", null, 404);
					p.Completed.Add(Q(req, "qID"));
					return Json(new JsonObject { ["player_data"] = state.PlayerData(p) });
				}
			});
			#endregion

			#region Trivia
			app.MapGet("/StartTrivia", (HttpRequest req) => {
				lock (state)
				{
					JsonObject trivia = state.Trivia(Q(req, "trivia"));
					if (trivia == null) return Results.Text("unknown trivia", "text/plain", null, 404);
					return Json(new JsonObject { ["questions"] = trivia["questions"].DeepClone() });
				}
			});
			app.MapGet("/CheckTrivia", (HttpRequest req) => {
				lock (state)
				{
					PlayerState p = state.Session(Q(req, "sid"));
					JsonObject trivia = state.Trivia(Q(req, "trivia"));
					if (p == null) return Results.Text("unknown session", "text/plain", null, 401);
					if (trivia == null) return Results.Text("unknown trivia", "text/plain", null, 404);
					bool bPassed = state.CheckTrivia(p, trivia, GameState.Int(Q(req, "r")));
					return Json(new JsonObject {
						["trivia"] = Q(req, "trivia"),
						["r"] = Q(req, "r"),
						["best"] = p.TriviaBest[Q(req, "trivia")].ToString(),
						["passed"] = bPassed ? "1" : "0"
					});
				}
			});
			#endregion

			#region News, stats and images
			app.MapGet("/query", (HttpRequest req) => {
				lock (state)
				{
					string[] subtypes = Q(req, "subtypeAnyOf").Split(',', StringSplitOptions.RemoveEmptyEntries);
					var items = ((JsonArray)state.Seed["news"]).Where(n =>
						(Q(req, "type") == string.Empty || GameState.Str(n, "type") == Q(req, "type")) &&
						(subtypes.Length == 0 || ((JsonArray)n["subtypeArray"]).Any(s => subtypes.Contains(s.ToString()))));
					if (Q(req, "newestFirst") == "true") items = items.OrderByDescending(n => GameState.Str(n, "start_date"), StringComparer.Ordinal);
					int iLimit = GameState.Int(Q(req, "limit"));
					if (iLimit > 0) items = items.Take(iLimit);
					return Json(new JsonObject { ["list"] = new JsonArray(items.Select(n => n.DeepClone()).ToArray()) });
				}
			});
			app.MapGet("/TrackNews", (HttpRequest req) => {
				lock (state)
				{
					PlayerState p = state.Player(Q(req, "udid"));
					p.iTrackNews++;
					return Json(new JsonObject { ["success"] = "true", ["count"] = p.iTrackNews.ToString() });
				}
			});
			app.MapGet("/TrackYouTube", (HttpRequest req) => {
				lock (state)
				{
					PlayerState p = state.Player(Q(req, "udid"));
					p.iTrackYouTube++;
					return Json(new JsonObject { ["success"] = "true", ["count"] = p.iTrackYouTube.ToString() });
				}
			});
			app.MapGet("/vi/{id}/{file}", () => Results.Bytes(Png(), "image/png"));
			app.MapGet("/images/{file}", () => Results.Bytes(Png(), "image/png"));
			app.MapGet("/bundles/{name}", () => {
				lock (state)
				{
					return Results.Bytes(Bundle((JsonArray)state.Seed["bundle"]), "application/zip");
				}
			});
			#endregion

			#region Crafting (crafting.example, game-api.example)
			app.MapGet("/GetCraftData", (HttpRequest req) => {
				lock (state)
				{
					return Json(state.Craft(Q(req, "udid")).DeepClone());
				}
			});
			app.MapGet("/AddIngredient", (HttpRequest req) => {
				lock (state) { return Success(state.AddIngredient(Q(req, "udid"), Q(req, "ingredientId"), Q(req, "location"))); }
			});
			app.MapGet("/UnlockRecipe", (HttpRequest req) => {
				lock (state) { return Success(state.UnlockRecipe(Q(req, "udid"), Q(req, "recipeId"))); }
			});
			app.MapGet("/Craft", (HttpRequest req) => {
				lock (state) { return Success(state.CraftRecipe(Q(req, "udid"), Q(req, "recipeId"))); }
			});
			app.MapGet("/ResetCraftData", (HttpRequest req) => {
				lock (state)
				{
					state.ResetCraft(Q(req, "udid"));
					return Success(true);
				}
			});
			#endregion

			#region Channel follow check (the path TwitchQuest builds)
			app.MapGet("/kraken/users/{user}/follows/channels/{channel}", (string user, string channel) => {
				lock (state)
				{
					if (state.Follows(user, channel))
					{
						return Json(new JsonObject {
							["created_at"] = "2014-06-01T12:00:00Z",
							["notifications"] = false,
							["user"] = new JsonObject { ["name"] = user },
							["channel"] = new JsonObject { ["name"] = channel }
						});
					}
					return Json(new JsonObject {
						["error"] = "Not Found",
						["status"] = 404,
						["message"] = user + " is not following " + channel
					}, 404);
				}
			});
			#endregion

			#region Sign-in ticket flow (auth.example)
			app.MapPost("/v1/ticket", async (HttpRequest req) => {
				IFormCollection form = req.HasFormContentType ? await req.ReadFormAsync() : FormCollection.Empty;
				string sUser = form["username"].ToString();
				string sPassword = form["password"].ToString();
				lock (state)
				{
					if (sUser == string.Empty || sPassword == string.Empty) return Results.Text("username and password are required", "text/plain", null, 400);
					if (!state.AccountMatches(sUser, sPassword)) return Results.Text("bad credentials", "text/plain", null, 401);
					string sTgt = state.NewTicket("TGT");
					state.GrantingTickets[sTgt] = sUser;
					req.HttpContext.Response.Headers.Location = req.Scheme + "://" + req.Host + "/v1/ticket/" + sTgt;
					return Results.Text(sTgt, "text/plain", null, 201);
				}
			});
			app.MapPost("/v1/ticket/{tgt}", async (HttpRequest req, string tgt) => {
				IFormCollection form = req.HasFormContentType ? await req.ReadFormAsync() : FormCollection.Empty;
				lock (state)
				{
					if (!state.GrantingTickets.ContainsKey(tgt)) return Results.Text("unknown ticket", "text/plain", null, 404);
					if (form["service"].ToString() == string.Empty) return Results.Text("service is required", "text/plain", null, 400);
					string sSt = state.NewTicket("ST");
					state.bSignedIn = true;
					return Results.Text(sSt, "text/plain", null, 200);
				}
			});
			#endregion
		}

		#region Generated files
		/// <summary>A 4x4 opaque white PNG, encoded here.</summary>
		public static byte[] Png()
		{
			const int iSize = 4;
			byte[] raw = new byte[iSize * (1 + iSize * 4)];
			for (int i = 0; i < raw.Length; i++) raw[i] = (byte)(i % (1 + iSize * 4) == 0 ? 0 : 255);
			MemoryStream zipped = new MemoryStream();
			using (ZLibStream z = new ZLibStream(zipped, CompressionLevel.Optimal, true)) z.Write(raw, 0, raw.Length);
			MemoryStream png = new MemoryStream();
			png.Write(new byte[] { 137, 80, 78, 71, 13, 10, 26, 10 });
			Chunk(png, "IHDR", new byte[] { 0, 0, 0, iSize, 0, 0, 0, iSize, 8, 6, 0, 0, 0 });
			Chunk(png, "IDAT", zipped.ToArray());
			Chunk(png, "IEND", new byte[0]);
			return png.ToArray();
		}

		static void Chunk(Stream s, string sType, byte[] data)
		{
			byte[] typeAndData = new byte[4 + data.Length];
			for (int i = 0; i < 4; i++) typeAndData[i] = (byte)sType[i];
			data.CopyTo(typeAndData, 4);
			BigEndian(s, (uint)data.Length);
			s.Write(typeAndData);
			uint crc = 0xFFFFFFFF;
			foreach (byte b in typeAndData)
			{
				crc ^= b;
				for (int k = 0; k < 8; k++) crc = (crc & 1) != 0 ? 0xEDB88320 ^ (crc >> 1) : crc >> 1;
			}
			BigEndian(s, ~crc);
		}

		static void BigEndian(Stream s, uint u)
		{
			s.Write(new byte[] { (byte)(u >> 24), (byte)(u >> 16), (byte)(u >> 8), (byte)u });
		}

		/// <summary>A tenth of a second of silence: 8 kHz, 16-bit, mono.</summary>
		public static byte[] Wav()
		{
			const int iData = 1600;
			MemoryStream ms = new MemoryStream();
			BinaryWriter w = new BinaryWriter(ms);
			w.Write("RIFF".ToCharArray()); w.Write(36 + iData); w.Write("WAVEfmt ".ToCharArray());
			w.Write(16); w.Write((short)1); w.Write((short)1); w.Write(8000); w.Write(16000); w.Write((short)2); w.Write((short)16);
			w.Write("data".ToCharArray()); w.Write(iData); w.Write(new byte[iData]);
			w.Flush();
			return ms.ToArray();
		}

		/// <summary>An asset bundle: a zip of blank placeholder files with the names the seed lists.</summary>
		static byte[] Bundle(JsonArray names)
		{
			MemoryStream ms = new MemoryStream();
			using (ZipArchive zip = new ZipArchive(ms, ZipArchiveMode.Create, true))
			{
				foreach (JsonNode name in names)
				{
					string sName = name.ToString();
					byte[] data = sName.EndsWith(".png") ? Png() : sName.EndsWith(".wav") ? Wav() : new byte[0];
					using (Stream entry = zip.CreateEntry(sName).Open()) entry.Write(data);
				}
			}
			return ms.ToArray();
		}
		#endregion
	}
}
