/*
 * Shows a level's finish time on a results panel and keeps a best time per level in PlayerPrefs
 * under the key "time_s" followed by the level number. ProcessScore takes the score in hundredths
 * of a second and compares it with the stored value. It sets the heading and time texts, each
 * paired with a shadow copy, and uses ScoreToTime for the formatting. NextWindow hides the panel
 * and hands control to ScoreBoard_Story.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

public class TimeBoard : MonoBehaviour {

	// Use this for initialization
	void Start () {
	}
	
	// Update is called once per frame
	void Update () {
	}

	public void NextWindow(){
		this.gameObject.GetComponent<Animator>().Play("CareerUIHidePreview");
		GameObject.Find("ScoreBoard").GetComponent<ScoreBoard_Story>().AlreadyShownLeaderBoards();
		if (ControllerControlClass.controller_mode){
		// In controller mode the close button gets focus so the gamepad can carry on.
		EventSystem.current.GetComponent<EventSystem>().SetSelectedGameObject(GameObject.Find("ScoreBoard_Button_Close"));
		}
	}
	public void ProcessScore(int level_number,int score){
		int current_record = PlayerPrefs.GetInt("time_s"+level_number.ToString());
		// GetInt gives 0 for a missing key, so 0 means no record yet; a lower score is a better
		// time.
		if ((current_record == 0)||(score < current_record)){
			GameObject.Find("TimeBoard-Name").GetComponent<Text>().text = "New record!";
			GameObject.Find("TimeBoard-Name_Shadow").GetComponent<Text>().text = "New record!";
			PlayerPrefs.SetInt("time_s"+level_number.ToString(),score);
		} else {
			GameObject.Find("TimeBoard-Name").GetComponent<Text>().text = "Your time:";
			GameObject.Find("TimeBoard-Name_Shadow").GetComponent<Text>().text = "Your time:";
		}
		GameObject.Find("TimeBoard-Time").GetComponent<Text>().text = ScoreToTime(score);
		GameObject.Find("TimeBoard-Time_Shadow").GetComponent<Text>().text = ScoreToTime(score);
	}
	public static string ScoreToTime(int score){
		int minutes = 0;
		int seconds = 0;
		int hundredths = 0;
		// The string is built as minutes, seconds and hundredths, each padded to at least two
		// digits and joined by colons; minutes above 99 print in full.
		string time_string = string.Empty;

		// transforming to competition time

		minutes = (score/6000);
		score -= minutes*6000;
		seconds = (score/100);
		score -= seconds*100;
		hundredths = score;

		// forming string

		if (minutes == 0){
			time_string += "00:";
		} else if (minutes <= 9){
			time_string += "0";
			time_string += minutes.ToString();
			time_string += ":";
		} else {
			time_string += minutes.ToString();
			time_string += ":";
		}

		if (seconds == 0){
			time_string += "00:";
		} else if (seconds <= 9){
			time_string += "0";
			time_string += seconds.ToString();
			time_string += ":";
		} else {
			time_string += seconds.ToString();
			time_string += ":";
		}

		if (hundredths == 0){
			time_string += "00";
		} else if (hundredths <= 9){
			time_string += "0";
			time_string += hundredths.ToString();
			time_string += "";
		} else {
			time_string += hundredths.ToString();
			time_string += "";
		}
		return time_string;
	}
}
