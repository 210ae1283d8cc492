// Stand-in for the game's servers: the seed and the per-player state kept in memory, and the rules that change it.
using System;
using System.Collections.Generic;
using System.IO;
using System.Text.Json;
using System.Text.Json.Nodes;
using System.Text.RegularExpressions;

namespace GameServer
{
	public class PlayerState
	{
		public string sUdid;
		public string sSid;
		public HashSet<string> Completed = new HashSet<string>();
		public Dictionary<string, int> TriviaBest = new Dictionary<string, int>();
		public JsonObject Craft;
		public int iTrackNews;
		public int iTrackYouTube;
	}

	public class GameState
	{
		public JsonObject Seed;
		public Dictionary<string, PlayerState> Players = new Dictionary<string, PlayerState>();
		public Dictionary<string, PlayerState> Sessions = new Dictionary<string, PlayerState>();
		public Dictionary<string, string> GrantingTickets = new Dictionary<string, string>();
		public bool bSignedIn;
		int iTicket;

		public GameState(string sSeedPath)
		{
			JsonDocumentOptions options = new JsonDocumentOptions { CommentHandling = JsonCommentHandling.Skip };
			Seed = (JsonObject)JsonNode.Parse(File.ReadAllText(sSeedPath), null, options);
		}

		public static string Str(JsonNode node, string sKey)
		{
			JsonNode value = node == null ? null : node[sKey];
			return value == null ? string.Empty : value.ToString();
		}

		public static int Int(string s)
		{
			int i;
			return int.TryParse(s, out i) ? i : 0;
		}

		public static JsonObject Find(JsonNode list, string sKey, string sValue)
		{
			foreach (JsonNode node in (JsonArray)list)
			{
				if (Str(node, sKey) == sValue) return (JsonObject)node;
			}
			return null;
		}

		#region Players and sessions
		public PlayerState Player(string sUdid)
		{
			PlayerState p;
			if (!Players.TryGetValue(sUdid, out p))
			{
				p = new PlayerState { sUdid = sUdid, sSid = "sid-" + Guid.NewGuid().ToString("N").Substring(0, 16) };
				Players[sUdid] = p;
				Sessions[p.sSid] = p;
			}
			return p;
		}

		public PlayerState Session(string sSid)
		{
			PlayerState p;
			return Sessions.TryGetValue(sSid ?? string.Empty, out p) ? p : null;
		}

		public bool QuestExists(string sQuestId)
		{
			return Find(Seed["quests"], "quest_id", sQuestId) != null;
		}

		/// <summary>"1" when the caller's version is older than the seed's latest, else "0" (also when it has none).</summary>
		public string Update(string sVersion)
		{
			int[] caller = Version(sVersion);
			int[] latest = Version(Str(Seed, "latestVersion"));
			if (caller == null || latest == null) return "0";
			for (int i = 0; i < Math.Max(caller.Length, latest.Length); i++)
			{
				int a = i < caller.Length ? caller[i] : 0;
				int b = i < latest.Length ? latest[i] : 0;
				if (a != b) return a < b ? "1" : "0";
			}
			return "0";
		}

		static int[] Version(string s)
		{
			Match m = Regex.Match(s ?? string.Empty, @"\d+(\.\d+)*");
			if (!m.Success) return null;
			string[] parts = m.Value.Split('.');
			int[] v = new int[parts.Length];
			for (int i = 0; i < parts.Length; i++) v[i] = Int(parts[i]);
			return v;
		}

		/// <summary>player_data: every quest with the player's completed and locked, and the rewards of completed quests.</summary>
		public JsonObject PlayerData(PlayerState p)
		{
			JsonArray quests = new JsonArray();
			foreach (JsonNode seedQuest in (JsonArray)Seed["quests"])
			{
				JsonObject q = (JsonObject)seedQuest.DeepClone();
				string sDependency = Str(q, "dependency");
				bool bDone = p.Completed.Contains(Str(q, "quest_id"));
				bool bOpen = sDependency == "0" || sDependency == string.Empty || p.Completed.Contains(sDependency);
				q["completed"] = bDone ? "1" : "0";
				q["locked"] = bDone ? "2" : (bOpen ? "0" : "1");
				quests.Add(q);
			}
			JsonArray rewards = new JsonArray();
			foreach (JsonNode seedReward in (JsonArray)Seed["rewards"])
			{
				if (!p.Completed.Contains(Str(seedReward, "quest_id"))) continue;
				JsonObject r = (JsonObject)seedReward.DeepClone();
				r.Remove("quest_id");
				rewards.Add(r);
			}
			return new JsonObject {
				["udid"] = p.sUdid,
				["quest_lines"] = Seed["quest_lines"].DeepClone(),
				["quests"] = quests,
				["rewards"] = rewards
			};
		}
		#endregion

		#region Trivia
		public JsonObject Trivia(string sTrivia)
		{
			return Find(Seed["trivia"], "trivia", sTrivia);
		}

		/// <summary>Keeps the best score and completes the trivia's quest when the pass mark is met.</summary>
		public bool CheckTrivia(PlayerState p, JsonObject trivia, int iRight)
		{
			string sTrivia = Str(trivia, "trivia");
			int iBest;
			p.TriviaBest.TryGetValue(sTrivia, out iBest);
			p.TriviaBest[sTrivia] = Math.Max(iBest, iRight);
			bool bPassed = iRight >= Int(Str(trivia, "pass"));
			if (bPassed) p.Completed.Add(Str(trivia, "quest_id"));
			return bPassed;
		}
		#endregion

		#region Crafting
		public JsonObject Craft(string sUdid)
		{
			PlayerState p = Player(sUdid);
			if (p.Craft == null) p.Craft = (JsonObject)Seed["crafting"].DeepClone();
			return p.Craft;
		}

		/// <summary>Marks the hint location found and adds one; false when unknown or already found.</summary>
		public bool AddIngredient(string sUdid, string sIngredientId, string sLocation)
		{
			JsonObject ingredient = Find(Craft(sUdid)["ingredients"], "id", sIngredientId);
			int iLocation;
			if (ingredient == null || !int.TryParse(sLocation, out iLocation)) return false;
			JsonArray found = (JsonArray)ingredient["Found"];
			if (iLocation < 0 || iLocation >= found.Count || found[iLocation].ToString() == "True") return false;
			found[iLocation] = "True";
			ingredient["AmountYouHave"] = (Int(Str(ingredient, "AmountYouHave")) + 1).ToString();
			return true;
		}

		public bool UnlockRecipe(string sUdid, string sRecipeId)
		{
			JsonObject recipe = Find(Craft(sUdid)["recipes"], "id", sRecipeId);
			if (recipe == null || Str(recipe, "state") != "Locked") return false;
			recipe["state"] = "Unlocked";
			return true;
		}

		/// <summary>Spends the needed ingredients when there are enough: Unlocked becomes Crafted.</summary>
		public bool CraftRecipe(string sUdid, string sRecipeId)
		{
			JsonObject craft = Craft(sUdid);
			JsonObject recipe = Find(craft["recipes"], "id", sRecipeId);
			if (recipe == null || Str(recipe, "state") != "Unlocked") return false;
			List<JsonObject> needed = new List<JsonObject>();
			foreach (JsonNode row in (JsonArray)craft["neededIngredients"])
			{
				if (Str(row, "recipe_id") == sRecipeId) needed.Add((JsonObject)row);
			}
			foreach (JsonObject row in needed)
			{
				JsonObject ingredient = Find(craft["ingredients"], "id", Str(row, "id"));
				if (ingredient == null || Int(Str(ingredient, "AmountYouHave")) < Int(Str(row, "amount"))) return false;
			}
			foreach (JsonObject row in needed)
			{
				JsonObject ingredient = Find(craft["ingredients"], "id", Str(row, "id"));
				ingredient["AmountYouHave"] = (Int(Str(ingredient, "AmountYouHave")) - Int(Str(row, "amount"))).ToString();
			}
			recipe["state"] = "Crafted";
			return true;
		}

		public void ResetCraft(string sUdid)
		{
			Player(sUdid).Craft = null;
		}
		#endregion

		#region Channel follows and sign-in
		public bool Follows(string sUser, string sChannel)
		{
			JsonNode stream = Seed["stream"];
			if (!string.Equals(Str(stream, "channel"), sChannel, StringComparison.OrdinalIgnoreCase)) return false;
			foreach (JsonNode follower in (JsonArray)stream["followers"])
			{
				if (string.Equals(follower.ToString(), sUser, StringComparison.OrdinalIgnoreCase)) return true;
			}
			return false;
		}

		public bool AccountMatches(string sUser, string sPassword)
		{
			foreach (JsonNode account in (JsonArray)Seed["accounts"])
			{
				if (Str(account, "username") == sUser && Str(account, "password") == sPassword) return true;
			}
			return false;
		}

		public string NewTicket(string sPrefix)
		{
			iTicket++;
			return sPrefix + "-" + iTicket + "-" + Guid.NewGuid().ToString("N").Substring(0, 20);
		}
		#endregion
	}
}
