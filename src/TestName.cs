/*
 * Reads Steam leaderboards for a stage into scoreboard UI slots, and uploads the player's score.
 * Every request goes through RetrieveLeaderboard, which looks up LeaderboardID asynchronously.
 * onLeaderboardFound then either uploads the score or downloads entries with RequestType and the
 * range. The shared my_type field selects the path: 0 upload, 1 around the player, 2 friends, 3
 * global top. A finished upload reloads the around-player view, and an empty around-player result
 * falls back to the global top. Downloaded rows fill RetrievedEntries, the numbered Text and
 * avatar objects, then LeaderboardLoaded fires.
 */
using UnityEngine;
using System.Collections.Generic;
using Steamworks;
using UnityEngine.UI;

public class TestName : MonoBehaviour
{
    /// <summary>
    /// Colour given to the local player's number, name and time texts. It is only ever applied,
    /// never reverted.
    /// </summary>
    public Color higlight_color;
    
    
    public string LeaderboardID;
    /// <summary>
    /// RequestType and the two range fields are overwritten by each Get method and passed unchanged
    /// to DownloadLeaderboardEntries.
    /// </summary>
    public ELeaderboardDataRequest RequestType = ELeaderboardDataRequest.k_ELeaderboardDataRequestGlobalAroundUser;
    public int RequestRangeMin;
    public int RequestRangeMax;

    /// <summary>
    /// The pending call results are kept in fields so their callback objects stay referenced until
    /// Steam answers.
    /// </summary>
    CallResult<LeaderboardFindResult_t> findResult;
    CallResult<LeaderboardScoresDownloaded_t> downloadResult;
    CallResult<LeaderboardScoreUploaded_t> m_callResultUploadScore;

    /// <summary>
    /// Created in Start, then cleared and refilled on each successful download, so it only holds
    /// the latest board's rows.
    /// </summary>
    public List<LeaderboardEntry_t> RetrievedEntries { get; private set; }
    public event System.EventHandler LeaderboardLoaded;
    /// <summary>
    /// Score cached by UploadUserScore so it can be sent once the asynchronous board lookup
    /// completes.
    /// </summary>
    public int my_score = 0;
    void Start()
    {
        RetrievedEntries = new List<LeaderboardEntry_t>();
    }

    void OnEnable()
    {
        if(SteamManager.Initialized)
        {
            // The upload call result is created only here, and only if Steam was already
            // initialized when the component was enabled. UploadScore uses it with no check.
            m_callResultUploadScore = CallResult<LeaderboardScoreUploaded_t>.Create(OnScoreUploadResult);
        }
    }

    void Update()
    {
    }

    public int my_type = 1;
    public void UploadUserScore()
    {
	my_type = 0;
	// The upload board comes from ScoreCounter.score_for_level, while the reads use
	// Level_selection.current_stage. For example, score_for_level 4 targets "LEADERBOARD_4".
	LeaderboardID = "LEADERBOARD_" + ScoreCounter.score_for_level.ToString();
	my_score  = ScoreCounter.score_count;
	RetrieveLeaderboard();
    }
    
    public void GetGlobalLeaderboardWithMe()
    {
        RequestType = ELeaderboardDataRequest.k_ELeaderboardDataRequestGlobalAroundUser;
        // Around-player range -2..3 asks for up to six rows: two above the player's row, the
        // player's row and three below.
        RequestRangeMin = -2;
        RequestRangeMax = 3;
        my_type = 1;
	LeaderboardID = "LEADERBOARD_" + Level_selection.current_stage.ToString();
        RetrieveLeaderboard();
    }
    public void GetGlobalLeaderboardFriends()
    {
        RequestType = ELeaderboardDataRequest.k_ELeaderboardDataRequestFriends;
        RequestRangeMin = -2;
        RequestRangeMax = 3;
        my_type = 2;
	LeaderboardID = "LEADERBOARD_" + Level_selection.current_stage.ToString();
        RetrieveLeaderboard();
    }
    public void GetGlobalLeaderboard()
    {
        RequestType = ELeaderboardDataRequest.k_ELeaderboardDataRequestGlobal;
        // An absolute range of ranks 1 to 6 inclusive, six rows, matching the six numbered slots
        // the other views fill.
        RequestRangeMin = 1;
        RequestRangeMax = 6;
        my_type = 3;
	LeaderboardID = "LEADERBOARD_" + Level_selection.current_stage.ToString();
        RetrieveLeaderboard();
    }

    SteamLeaderboard_t currentLeaderboard;

    public void RetrieveLeaderboard()
    {
        if(SteamManager.Initialized)
        {	    
            if (string.IsNullOrEmpty(LeaderboardID))
                return;
            SteamAPICall_t findLeaderboard = SteamUserStats.FindLeaderboard(LeaderboardID);
            findResult = CallResult<LeaderboardFindResult_t>.Create(onLeaderboardFound);
            findResult.Set(findLeaderboard);
        }
    }

    void onLeaderboardFound(LeaderboardFindResult_t param, bool isIoError)
    {
        findResult = null;//Crucial!

        // A failed lookup or an unknown board ends here silently. No upload or download happens,
        // "Loading" stays visible and LeaderboardLoaded never fires.
        if (!isIoError && param.m_bLeaderboardFound != 0)
        {
            currentLeaderboard = param.m_hSteamLeaderboard;
	    if (my_type == 0)
	    {
		UploadScore(my_score);
	    }
	    else
	    {
            SteamAPICall_t downloadLeaderboard = SteamUserStats.DownloadLeaderboardEntries(currentLeaderboard, RequestType, RequestRangeMin, RequestRangeMax);
            downloadResult = CallResult<LeaderboardScoresDownloaded_t>.Create(onLeaderboardScoresDownloaded);
            downloadResult.Set(downloadLeaderboard);
	    }
        }
    }

    public Texture2D m_LargeAvatar;
    
    
    void onLeaderboardScoresDownloaded(LeaderboardScoresDownloaded_t param, bool isIoError)
    {
        downloadResult = null;

        // On an I/O error the previous entries and UI stay as they were, and no event fires.
        if (!isIoError)
        {
            RetrievedEntries.Clear();
	    
	    // On an empty result, around-player mode switches to the global top (my_type becomes 3)
	    // and returns before hiding "Loading". The other modes run the loop zero times and still
	    // fire the event.
	    if (param.m_cEntryCount == 0)
	    {
		if (my_type == 1)
		{
		    GetGlobalLeaderboard();
		    return;
		}
		else if (my_type == 2)
		{
		    if (GameObject.Find("Loading"))
			GameObject.Find("Loading").SetActive(false);
		}
	    }

	    // GameObject.Find returns only active objects, so once "Loading" is hidden the check fails
	    // and nothing is called.
	    if (GameObject.Find("Loading"))
		GameObject.Find("Loading").SetActive(false);
	    

	    
	    for (int i = 0; i < param.m_cEntryCount; i++)
            {
                LeaderboardEntry_t entry;
		// A null detail array with count 0 requests no per-entry detail integers.
		int[] detail = null;
		
                if(SteamUserStats.GetDownloadedLeaderboardEntry(param.m_hSteamLeaderboardEntries, i, out entry, detail, 0))
                {
		    // Slots are 1-based: entry i = 0 writes "Story_ScoreBoard_Num_1", "Avatar1" and so on.
		    // An entry that fails to read leaves its slot showing whatever was there before.
		    int num = i +1;
                    RetrievedEntries.Add(entry);
		    // Friends mode writes under "ScoreBoard_TextObjectsFriends" and the "FAvatar" objects.
		    // Every other mode writes under "ScoreBoard_TextObjects" and "Avatar".
		    if (my_type != 2)
		    {
			int rank = entry.m_nGlobalRank;
			// Ranks are zero-padded to four digits: 7 gives "#0007", 42 gives "#0042", 315 gives
			// "#0315" and 1234 gives "#1234". Each text and its "_shadow" twin get the same
			// string.
			if (rank < 10)
			{
			    GameObject.Find("ScoreBoard_TextObjects").transform.Find("Story_ScoreBoard_Num_"+num.ToString()).GetComponent<Text>().text = "#000" + rank;
			    GameObject.Find("ScoreBoard_TextObjects").transform.Find("Story_ScoreBoard_Num_"+num.ToString()+"_shadow").GetComponent<Text>().text = "#000" + rank;
			}
			else if (rank < 100)
			{
			    GameObject.Find("ScoreBoard_TextObjects").transform.Find("Story_ScoreBoard_Num_"+num.ToString()).GetComponent<Text>().text = "#00" + rank;
			    GameObject.Find("ScoreBoard_TextObjects").transform.Find("Story_ScoreBoard_Num_"+num.ToString()+"_shadow").GetComponent<Text>().text = "#00" + rank;			    
			}
			else if (rank < 1000)
			{
			    GameObject.Find("ScoreBoard_TextObjects").transform.Find("Story_ScoreBoard_Num_"+num.ToString()).GetComponent<Text>().text = "#0" + rank;
			    GameObject.Find("ScoreBoard_TextObjects").transform.Find("Story_ScoreBoard_Num_"+num.ToString()+"_shadow").GetComponent<Text>().text = "#0" + rank;			    
			}
			else
			{
			    GameObject.Find("ScoreBoard_TextObjects").transform.Find("Story_ScoreBoard_Num_"+num.ToString()).GetComponent<Text>().text = "#" + rank;
			    GameObject.Find("ScoreBoard_TextObjects").transform.Find("Story_ScoreBoard_Num_"+num.ToString()+"_shadow").GetComponent<Text>().text = "#" + rank;
			}
			string player_name = SteamFriends.GetFriendPersonaName(entry.m_steamIDUser).ToString();
			// The player's row is found by the account id, as two players may share a name. This
			// method only ever sets the highlight and never restores a slot's colour.
			if (entry.m_steamIDUser.m_SteamID == SteamUser.GetSteamID().m_SteamID)
			{
			    GameObject.Find("ScoreBoard_TextObjects").transform.Find("Story_ScoreBoard_Num_"+num.ToString()).GetComponent<Text>().color = higlight_color;
			    GameObject.Find("ScoreBoard_TextObjects").transform.Find("Story_ScoreBoard_Name_"+num.ToString()).GetComponent<Text>().color = higlight_color;
			    GameObject.Find("ScoreBoard_TextObjects").transform.Find("Story_ScoreBoard_Time_"+num.ToString()).GetComponent<Text>().color = higlight_color;
			    // The "ToBeFlushed" tag marks the three highlighted objects of the player's row,
			    // in addition to the colour change.
			    GameObject.Find("ScoreBoard_TextObjects").transform.Find("Story_ScoreBoard_Num_"+num.ToString()).tag = "ToBeFlushed";
			    GameObject.Find("ScoreBoard_TextObjects").transform.Find("Story_ScoreBoard_Name_"+num.ToString()).tag = "ToBeFlushed";
			    GameObject.Find("ScoreBoard_TextObjects").transform.Find("Story_ScoreBoard_Time_"+num.ToString()).tag = "ToBeFlushed";
			}
			// Only the shown name is cut to 15 characters.
			if (player_name.Length > 15)
			    player_name = player_name.Substring(0,15);
			GameObject.Find("ScoreBoard_TextObjects").transform.Find("Story_ScoreBoard_Name_"+num.ToString()).GetComponent<Text>().text = player_name;
			GameObject.Find("ScoreBoard_TextObjects").transform.Find("Story_ScoreBoard_Name_"+num.ToString()+"_shadow").GetComponent<Text>().text = player_name;
			// The score is shown through TimeBoard.ScoreToTime rather than as the raw number. The
			// same string goes to the text and its shadow.
			string time_text = TimeBoard.ScoreToTime(entry.m_nScore);
			GameObject.Find("ScoreBoard_TextObjects").transform.Find("Story_ScoreBoard_Time_"+num.ToString()).GetComponent<Text>().text = time_text;
			GameObject.Find("ScoreBoard_TextObjects").transform.Find("Story_ScoreBoard_Time_"+num.ToString()+"_shadow").GetComponent<Text>().text = time_text;
		    
			// Reset for every row, so one entry's texture is never carried over to the next row's
			// slot.
			m_LargeAvatar = null;
			int iFriend = SteamFriends.GetMediumFriendAvatar( entry.m_steamIDUser );
			uint ImageWidth;
			uint ImageHeight;
			bool success = SteamUtils.GetImageSize(iFriend,out ImageWidth,out ImageHeight);
			if (success && ImageHeight > 0 && ImageWidth > 0)
			{
			    // The buffer holds four bytes per pixel, RGBA. For example, a 64 by 64 avatar
			    // needs 16384 bytes, the same size passed to GetImageRGBA.
			    byte[] Image = new byte[ImageWidth * ImageHeight * 4];
			    
			    success = SteamUtils.GetImageRGBA(iFriend, Image,(int)( ImageWidth * ImageHeight * 4));
			    
			    if (success)
			    {
				// A texture with no mipmaps, linear colour and the same size as the buffer, so
				// LoadRawTextureData fills it exactly. Apply then uploads it to the GPU.
				m_LargeAvatar = new Texture2D((int)ImageWidth, (int)ImageHeight, TextureFormat.RGBA32, false, true);
				m_LargeAvatar.LoadRawTextureData(Image);
				m_LargeAvatar.Apply();
				
			    }
			}
			// If the avatar could not be read, the slot gets no texture.
			GameObject.Find("Avatar"+num).GetComponent<RawImage>().texture = m_LargeAvatar;
			// The avatar RawImage and its shadow, which is a plain Image, are enabled only when a
			// row is filled. Unused slots keep their previous enabled state.
			GameObject.Find("Avatar"+num).GetComponent<RawImage>().enabled = true;
			GameObject.Find("Avatar"+num+"_shadow").GetComponent<Image>().enabled = true;
		    }
		    else
		    {
			// Mirrors the branch above for the friends board. It still shows the global rank, not
			// the position among friends.
			int rank = entry.m_nGlobalRank;
			if (rank < 10)
			{
			    GameObject.Find("ScoreBoard_TextObjectsFriends").transform.Find("Story_ScoreBoard_Num_"+num.ToString()).GetComponent<Text>().text = "#000" + rank;
			    GameObject.Find("ScoreBoard_TextObjectsFriends").transform.Find("Story_ScoreBoard_Num_"+num.ToString()+"_shadow").GetComponent<Text>().text = "#000" + rank;
			}
			else if (rank < 100)
			{
			    GameObject.Find("ScoreBoard_TextObjectsFriends").transform.Find("Story_ScoreBoard_Num_"+num.ToString()).GetComponent<Text>().text = "#00" + rank;
			    GameObject.Find("ScoreBoard_TextObjectsFriends").transform.Find("Story_ScoreBoard_Num_"+num.ToString()+"_shadow").GetComponent<Text>().text = "#00" + rank;			    
			}
			else if (rank < 1000)
			{
			    GameObject.Find("ScoreBoard_TextObjectsFriends").transform.Find("Story_ScoreBoard_Num_"+num.ToString()).GetComponent<Text>().text = "#0" + rank;
			    GameObject.Find("ScoreBoard_TextObjectsFriends").transform.Find("Story_ScoreBoard_Num_"+num.ToString()+"_shadow").GetComponent<Text>().text = "#0" + rank;			    
			}
			else
			{
			    GameObject.Find("ScoreBoard_TextObjectsFriends").transform.Find("Story_ScoreBoard_Num_"+num.ToString()).GetComponent<Text>().text = "#" + rank;
			    GameObject.Find("ScoreBoard_TextObjectsFriends").transform.Find("Story_ScoreBoard_Num_"+num.ToString()+"_shadow").GetComponent<Text>().text = "#" + rank;
			}
			string player_name = SteamFriends.GetFriendPersonaName(entry.m_steamIDUser).ToString();
			if (entry.m_steamIDUser.m_SteamID == SteamUser.GetSteamID().m_SteamID)
			{
			    GameObject.Find("ScoreBoard_TextObjectsFriends").transform.Find("Story_ScoreBoard_Num_"+num.ToString()).GetComponent<Text>().color = higlight_color;
			    GameObject.Find("ScoreBoard_TextObjectsFriends").transform.Find("Story_ScoreBoard_Name_"+num.ToString()).GetComponent<Text>().color = higlight_color;
			    GameObject.Find("ScoreBoard_TextObjectsFriends").transform.Find("Story_ScoreBoard_Time_"+num.ToString()).GetComponent<Text>().color = higlight_color;
			    GameObject.Find("ScoreBoard_TextObjectsFriends").transform.Find("Story_ScoreBoard_Num_"+num.ToString()).tag = "ToBeFlushed";
			    GameObject.Find("ScoreBoard_TextObjectsFriends").transform.Find("Story_ScoreBoard_Name_"+num.ToString()).tag = "ToBeFlushed";
			    GameObject.Find("ScoreBoard_TextObjectsFriends").transform.Find("Story_ScoreBoard_Time_"+num.ToString()).tag = "ToBeFlushed";
			}
			if (player_name.Length > 15)
			    player_name = player_name.Substring(0,15);
			GameObject.Find("ScoreBoard_TextObjectsFriends").transform.Find("Story_ScoreBoard_Name_"+num.ToString()).GetComponent<Text>().text = player_name;
			GameObject.Find("ScoreBoard_TextObjectsFriends").transform.Find("Story_ScoreBoard_Name_"+num.ToString()+"_shadow").GetComponent<Text>().text = player_name;
			string time_text = TimeBoard.ScoreToTime(entry.m_nScore);
			GameObject.Find("ScoreBoard_TextObjectsFriends").transform.Find("Story_ScoreBoard_Time_"+num.ToString()).GetComponent<Text>().text = time_text;
			GameObject.Find("ScoreBoard_TextObjectsFriends").transform.Find("Story_ScoreBoard_Time_"+num.ToString()+"_shadow").GetComponent<Text>().text = time_text;
		    
			m_LargeAvatar = null;
			int iFriend = SteamFriends.GetMediumFriendAvatar( entry.m_steamIDUser );
			uint ImageWidth;
			uint ImageHeight;
			bool success = SteamUtils.GetImageSize(iFriend,out ImageWidth,out ImageHeight);
			if (success && ImageHeight > 0 && ImageWidth > 0)
			{
			    byte[] Image = new byte[ImageWidth * ImageHeight * 4];
			    
			    success = SteamUtils.GetImageRGBA(iFriend, Image,(int)( ImageWidth * ImageHeight * 4));
			    
			    if (success)
			    {
				m_LargeAvatar = new Texture2D((int)ImageWidth, (int)ImageHeight, TextureFormat.RGBA32, false, true);
				m_LargeAvatar.LoadRawTextureData(Image);
				m_LargeAvatar.Apply();
				
			    }
			}
			GameObject.Find("FAvatar"+num).GetComponent<RawImage>().texture = m_LargeAvatar;
			GameObject.Find("FAvatar"+num).GetComponent<RawImage>().enabled = true;
			GameObject.Find("FAvatar"+num+"_shadow").GetComponent<Image>().enabled = true;
		    }
                }
            }
            // The handler is copied to a local so an unsubscribe between the null check and the
            // call cannot leave a null delegate to invoke.
            var handler = LeaderboardLoaded;
            if (handler != null)
                handler(this, System.EventArgs.Empty);
        }
    }


    private void OnScoreUploadResult(LeaderboardScoreUploaded_t pCallback, bool failure) {
        // Either way the view around the player is reloaded, so a failed upload still clears
        // "Loading" and shows the stored scores.
        GetGlobalLeaderboardWithMe();
    }

    public bool UploadScore( int score)
    {
        // KeepBest has Steam keep the better of the stored and the new score by the board's sort
        // order. The handle is currentLeaderboard from the latest lookup, so this must run after
        // onLeaderboardFound. It returns true whatever the outcome; the result arrives in
        // OnScoreUploadResult.
        SteamAPICall_t hSteamAPICall = SteamUserStats.UploadLeaderboardScore(currentLeaderboard, ELeaderboardUploadScoreMethod.k_ELeaderboardUploadScoreMethodKeepBest, score, null, 0);
        m_callResultUploadScore.Set(hSteamAPICall);
        return true;
    }
}
