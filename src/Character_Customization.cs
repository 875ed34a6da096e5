using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Hat picker of the character screen. Stepping changes Stored_Data.selected_hat and shows it on
/// "H_customization"; only an unlocked hat is saved, and MenuControl reloads the saved one when the
/// screen is left. Hat 1 is always unlocked, hat N once Unlockables has set "hat_N" to 1.
/// </summary>
public class Character_Customization : MonoBehaviour {

	public GameObject[] secondary_climbers;

	public void Head_arr_apply () {
		if (Stored_Data.selected_hat == 1 || PlayerPrefs.GetInt("hat_" + Stored_Data.selected_hat.ToString()) == 1){
			GameObject.Find("H_customization").GetComponent<Game_LoadHat>().UpdateHat();
		} else {
			GameObject.Find("H_customization").GetComponent<Game_LoadHat>().UpdateHatLocked();
		}
	}

	public void ArrowsUpdate () {
		GameObject.Find("Character_Button_Left").GetComponent<Button>().interactable = Stored_Data.selected_hat > 1;
		GameObject.Find("Character_Button_Right").GetComponent<Button>().interactable = Stored_Data.selected_hat < Stored_Data.overall_hat_count;
	}

	public void Head_arr_next () {
		Head_arr_step(1);
	}

	public void Head_arr_previous () {
		Head_arr_step(-1);
	}

	void Head_arr_step (int step) {
		int hat = Stored_Data.selected_hat + step;
		if (hat < 1 || hat > Stored_Data.overall_hat_count){
			return;
		}
		Stored_Data.selected_hat = hat;
		Head_arr_apply();
		ArrowsUpdate();
		if (hat == 1 || PlayerPrefs.GetInt("hat_" + hat.ToString()) == 1){
			Stored_Data.SaveSELECTEDHAT();
		}
	}

	public void UpdateSecondaryClimbers () {
		foreach (GameObject climber in secondary_climbers){
			climber.GetComponent<Game_LoadHat>().UpdateHat();
		}
	}
}
