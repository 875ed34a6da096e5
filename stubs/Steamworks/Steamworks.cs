// Stand-in for the Steam binding (Steamworks.NET) and, through it, the Steam client and its
// servers, which are not on this machine and are not rebuilt. Achievements and leaderboards are
// kept in memory for the process (SteamStore); calls that Steam answers later give a handle whose
// result SteamManager's Update delivers to the CallResult set on it. Nothing is made up: what comes
// back is what was stored. The local user's name is the STEAM_PERSONA_NAME setting, "Player" by
// default; nobody has an avatar.
using System;
using System.Collections.Generic;

namespace Steamworks
{
	public struct SteamAPICall_t { public ulong m_SteamAPICall; }

	public struct SteamLeaderboard_t { public ulong m_SteamLeaderboard; }

	public struct SteamLeaderboardEntries_t { public ulong m_SteamLeaderboardEntries; }

	public struct CSteamID { public ulong m_SteamID; }

	public enum ELeaderboardDataRequest
	{
		k_ELeaderboardDataRequestGlobal = 0,
		k_ELeaderboardDataRequestGlobalAroundUser = 1,
		k_ELeaderboardDataRequestFriends = 2,
	}

	public enum ELeaderboardUploadScoreMethod
	{
		k_ELeaderboardUploadScoreMethodNone = 0,
		k_ELeaderboardUploadScoreMethodKeepBest = 1,
		k_ELeaderboardUploadScoreMethodForceUpdate = 2,
	}

	public struct LeaderboardEntry_t
	{
		public CSteamID m_steamIDUser;
		public int m_nGlobalRank;
		public int m_nScore;
	}

	public struct LeaderboardFindResult_t
	{
		public SteamLeaderboard_t m_hSteamLeaderboard;
		public byte m_bLeaderboardFound;
	}

	public struct LeaderboardScoresDownloaded_t
	{
		public SteamLeaderboardEntries_t m_hSteamLeaderboardEntries;
		public int m_cEntryCount;
	}

	public struct LeaderboardScoreUploaded_t
	{
		public byte m_bSuccess;
	}

	/// <summary>
	/// The in-memory Steam servers: users, achievements, leaderboards and the answers waiting to be
	/// delivered.
	/// </summary>
	public static class SteamStore
	{
		internal static readonly CSteamID local_user = new CSteamID { m_SteamID = 76561190000000001 };
		internal static readonly Dictionary<string, bool> achievements = new Dictionary<string, bool>();
		internal static readonly List<string> board_names = new List<string>();
		internal static readonly List<Dictionary<ulong, int>> boards = new List<Dictionary<ulong, int>>();
		internal static readonly List<LeaderboardEntry_t[]> downloads = new List<LeaderboardEntry_t[]>();
		internal static readonly Dictionary<ulong, object> answers = new Dictionary<ulong, object>();
		internal static readonly List<CallResult> waiting = new List<CallResult>();
		static ulong next_call = 1;

		/// <summary>
		/// Forgets everything stored, as a new Steam account would start.
		/// </summary>
		public static void Clear()
		{
			achievements.Clear();
			board_names.Clear();
			boards.Clear();
			downloads.Clear();
			answers.Clear();
			waiting.Clear();
		}

		internal static SteamAPICall_t Answer(object result)
		{
			var call = new SteamAPICall_t { m_SteamAPICall = next_call++ };
			answers[call.m_SteamAPICall] = result;
			return call;
		}

		/// <summary>
		/// Delivers the answers whose CallResult is set; what a delivery sets waits for the next run.
		/// </summary>
		internal static void RunCallbacks()
		{
			foreach (CallResult pending in waiting.ToArray())
			{
				if (!answers.TryGetValue(pending.call.m_SteamAPICall, out object result)) continue;
				answers.Remove(pending.call.m_SteamAPICall);
				waiting.Remove(pending);
				pending.Deliver(result);
			}
		}

		/// <summary>
		/// The board's entries, lowest score first (the boards hold times), with global ranks.
		/// </summary>
		internal static List<LeaderboardEntry_t> Ranked(ulong board)
		{
			var ranked = new List<LeaderboardEntry_t>();
			foreach (var pair in boards[(int)board - 1])
				ranked.Add(new LeaderboardEntry_t { m_steamIDUser = new CSteamID { m_SteamID = pair.Key }, m_nScore = pair.Value });
			ranked.Sort((a, b) => a.m_nScore != b.m_nScore ? a.m_nScore.CompareTo(b.m_nScore) : a.m_steamIDUser.m_SteamID.CompareTo(b.m_steamIDUser.m_SteamID));
			for (int i = 0; i < ranked.Count; i++)
			{
				LeaderboardEntry_t e = ranked[i];
				e.m_nGlobalRank = i + 1;
				ranked[i] = e;
			}
			return ranked;
		}
	}

	public abstract class CallResult
	{
		internal SteamAPICall_t call;

		internal abstract void Deliver(object result);
	}

	public sealed class CallResult<T> : CallResult
	{
		public delegate void APIDispatchDelegate(T param, bool bIOFailure);

		APIDispatchDelegate handler;

		public static CallResult<T> Create(APIDispatchDelegate func) => new CallResult<T> { handler = func };

		public void Set(SteamAPICall_t api_call)
		{
			SteamStore.waiting.Remove(this);
			call = api_call;
			SteamStore.waiting.Add(this);
		}

		internal override void Deliver(object result) => handler((T)result, false);
	}

	public static class SteamUserStats
	{
		public static bool GetAchievement(string name, out bool achieved)
		{
			achieved = SteamStore.achievements.TryGetValue(name, out bool set) && set;
			return true;
		}

		public static bool SetAchievement(string name)
		{
			SteamStore.achievements[name] = true;
			return true;
		}

		public static bool StoreStats() => true;

		public static bool RequestCurrentStats() => true;

		public static bool ResetAllStats(bool achievements_too)
		{
			if (achievements_too) SteamStore.achievements.Clear();
			return true;
		}

		/// <summary>
		/// Finds the board by name, making it on first use.
		/// </summary>
		public static SteamAPICall_t FindLeaderboard(string name)
		{
			int index = SteamStore.board_names.IndexOf(name);
			if (index < 0)
			{
				SteamStore.board_names.Add(name);
				SteamStore.boards.Add(new Dictionary<ulong, int>());
				index = SteamStore.boards.Count - 1;
			}
			return SteamStore.Answer(new LeaderboardFindResult_t
			{
				m_hSteamLeaderboard = new SteamLeaderboard_t { m_SteamLeaderboard = (ulong)index + 1 },
				m_bLeaderboardFound = 1,
			});
		}

		/// <summary>
		/// Stores the local user's score; KeepBest keeps the lower of the old and the new.
		/// </summary>
		public static SteamAPICall_t UploadLeaderboardScore(SteamLeaderboard_t board, ELeaderboardUploadScoreMethod method, int score, int[] details, int detail_count)
		{
			Dictionary<ulong, int> scores = SteamStore.boards[(int)board.m_SteamLeaderboard - 1];
			ulong me = SteamStore.local_user.m_SteamID;
			bool keep_old = method == ELeaderboardUploadScoreMethod.k_ELeaderboardUploadScoreMethodKeepBest && scores.TryGetValue(me, out int old) && old <= score;
			if (!keep_old) scores[me] = score;
			return SteamStore.Answer(new LeaderboardScoreUploaded_t { m_bSuccess = 1 });
		}

		/// <summary>
		/// Global takes the ranks start..end; GlobalAroundUser the ranks from start to end around the
		/// user's own (nothing when the user has no score); Friends the user's entry.
		/// </summary>
		public static SteamAPICall_t DownloadLeaderboardEntries(SteamLeaderboard_t board, ELeaderboardDataRequest request, int start, int end)
		{
			List<LeaderboardEntry_t> ranked = SteamStore.Ranked(board.m_SteamLeaderboard);
			int mine = ranked.FindIndex(e => e.m_steamIDUser.m_SteamID == SteamStore.local_user.m_SteamID);
			var picked = new List<LeaderboardEntry_t>();
			if (request == ELeaderboardDataRequest.k_ELeaderboardDataRequestFriends)
			{
				if (mine >= 0) picked.Add(ranked[mine]);
			}
			else
			{
				int first = start, last = end;
				if (request == ELeaderboardDataRequest.k_ELeaderboardDataRequestGlobalAroundUser)
				{
					if (mine < 0) { first = 1; last = 0; }
					else { first = mine + 1 + start; last = mine + 1 + end; }
				}
				for (int rank = Math.Max(1, first); rank <= Math.Min(ranked.Count, last); rank++) picked.Add(ranked[rank - 1]);
			}
			SteamStore.downloads.Add(picked.ToArray());
			return SteamStore.Answer(new LeaderboardScoresDownloaded_t
			{
				m_hSteamLeaderboardEntries = new SteamLeaderboardEntries_t { m_SteamLeaderboardEntries = (ulong)SteamStore.downloads.Count },
				m_cEntryCount = picked.Count,
			});
		}

		public static bool GetDownloadedLeaderboardEntry(SteamLeaderboardEntries_t entries, int index, out LeaderboardEntry_t entry, int[] details, int details_max)
		{
			LeaderboardEntry_t[] list = SteamStore.downloads[(int)entries.m_SteamLeaderboardEntries - 1];
			bool found = index >= 0 && index < list.Length;
			entry = found ? list[index] : default(LeaderboardEntry_t);
			return found;
		}
	}

	public static class SteamUser
	{
		public static CSteamID GetSteamID() => SteamStore.local_user;
	}

	public static class SteamFriends
	{
		public static string GetPersonaName() => Environment.GetEnvironmentVariable("STEAM_PERSONA_NAME") ?? "Player";

		/// <summary>
		/// Only the local user is known here; Steam names anyone else "[unknown]".
		/// </summary>
		public static string GetFriendPersonaName(CSteamID user)
			=> user.m_SteamID == SteamStore.local_user.m_SteamID ? GetPersonaName() : "[unknown]";

		/// <summary>
		/// 0: no avatar.
		/// </summary>
		public static int GetMediumFriendAvatar(CSteamID user) => 0;
	}

	public static class SteamUtils
	{
		public static bool GetImageSize(int image, out uint width, out uint height)
		{
			width = 0;
			height = 0;
			return false;
		}

		public static bool GetImageRGBA(int image, byte[] dest, int dest_size) => false;
	}
}
