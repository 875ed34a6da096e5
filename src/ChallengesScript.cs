/*
 * Runs the challenge selection screen, where each page holds up to ten stages and the unlocked
 * count for each page comes from PlayerPrefs. The player picks a stage, changes page or enters a
 * level. Handlers act only while the preview animator is in CareerUIShownPreview. A page change
 * updates current_page and starts animations, then FixedUpdate runs LoadPage and CreateDecoy
 * through flags once the preview reaches the right point. Entering a level fades Shadow, and
 * FixedUpdate loads the scene once Shadow reaches IDLE_A.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using UnityEngine.EventSystems;

public class ChallengesScript : MonoBehaviour {

//internals
static public int current_page = 1;
/// <summary>
/// Static, so the page survives scene loads; do_on_start lets only the first Start in a run reset
/// it to 1, and later visits reopen the last page viewed.
/// </summary>
static public bool do_on_start = true;

//externals
public int max_current_challenge_pages = 1;
public int selected_stage = 1;

/// <summary>
/// challenge_titles and challenge_subtitles_locked are indexed by page; images, subtitles and
/// descriptions are indexed by (page*10)-10+stage, so page 2, stage 3 reads element 13.
/// </summary>
public Sprite[] challenge_images;
public string[] challenge_titles;
public string[] challenge_subtitles;
public string[] challenge_subtitles_locked;
public string[] challenge_descriptions;

/// <summary>
/// stage_texts is read at indices 1 to 10, so it needs 11 entries; stage numbers map directly to
/// indices.
/// </summary>
public Transform[] stage_texts;
public Transform[] stage_buttons;

/// <summary>
/// CreateDecoy copies each original onto the decoy at the same index, so each decoy array must be
/// at least as long as its original.
/// </summary>
public Transform[] original_texts;
public Transform[] decoy_texts;
public Transform[] original_buttons;
public Transform[] decoy_buttons;
public Transform[] original_images;
public Transform[] decoy_images;

//others
private bool load_new_page = false;
private bool create_decoy = false;
public int unlocked_levels = 1;

/// <summary>
/// Set by LoadLevel so the level is entered only once; FixedUpdate then waits for the fade before
/// loading.
/// </summary>
private bool load_level = false;

// Use this for initialization
void Start ()
{
	if(do_on_start == true){
		do_on_start = false;
		current_page = 1;
	}
	// LoadPage runs before CreateDecoy so the decoy copies the page that was just filled in.
	LoadPage();
	CreateDecoy();
	ProcessEnterPosition();
	ArrowsUpdate();
	GameObject.Find("Challenges_LevelName_ChallengeName_Shadow").GetComponent <Text>().text = challenge_titles[current_page];
	GameObject.Find("Challenges_LevelName_ChallengeName").GetComponent <Text>().text = challenge_titles[current_page];
}

void FixedUpdate ()
{
	if(load_level == true){
		if(GameObject.Find("Shadow").GetComponent <Animator>().GetCurrentAnimatorStateInfo(0).IsName("IDLE_A")){
			// For example, page 2, stage 4 loads lof_stage4; only pages 1 to 3 map to a scene.
			if(current_page == 1){
				SceneManager.LoadScene("sbs_stage" + selected_stage.ToString());
			} else if(current_page == 2) {
				SceneManager.LoadScene("lof_stage" + selected_stage.ToString());
			} else if(current_page == 3) {
				SceneManager.LoadScene("cc_stage" + selected_stage.ToString());
			}
		}
	}
	if(load_new_page == true){
		// Refills the page contents only once preview_state is outside 0.4 to 0.6.
		if(GameObject.Find("ChallengesLevelPreview").GetComponent <UI_preview_manualcontrol>().preview_state < 0.4 || GameObject.Find("ChallengesLevelPreview").GetComponent <UI_preview_manualcontrol>().preview_state > 0.6){
			load_new_page = false;
			LoadPage();
		}
	}
	if(create_decoy == true){
		// Until the preview is shown again, the decoy keeps the previous page's contents.
		if(GameObject.Find("ChallengesLevelPreview").GetComponent <Animator>().GetCurrentAnimatorStateInfo(0).IsName("CareerUIShownPreview")){
			create_decoy = false;
			CreateDecoy();
		}
	}
	// The title changes partway through the text transition and is rewritten every fixed step
	// while that state lasts.
	if(GameObject.Find("LevelNameParentChallenges").GetComponent <Animator>().GetCurrentAnimatorStateInfo(0).IsName("ChallengeTextTransition_Middle")){
		GameObject.Find("Challenges_LevelName_ChallengeName_Shadow").GetComponent <Text>().text = challenge_titles[current_page];
		GameObject.Find("Challenges_LevelName_ChallengeName").GetComponent <Text>().text = challenge_titles[current_page];
	}
}

void LoadPage()
{
// GetInt returns 0 for a missing key, so a page that was never saved shows every stage locked.
unlocked_levels = PlayerPrefs.GetInt("challenges_page_" + current_page.ToString() + "_unlocked");
GameObject.Find("Challenges_ChallengeName").GetComponent <Text>().text = "\" " + challenge_titles[current_page] + " \"";
GameObject.Find("Challenges_ChallengeName_Shadow").GetComponent <Text>().text = "\" " + challenge_titles[current_page] + " \"";
foreach (Transform child in stage_buttons)
{
child.GetComponent <Button>().interactable = false;
child.transform.Find("Text").GetComponent <Text>().text = "locked";
}
// Unlocks stages 1 to unlocked_levels; the stored count must stay below stage_buttons.Length.
for (int i = 1; i <= unlocked_levels; i++)
{
Transform child = stage_buttons[i];
child.GetComponent <Button>().interactable = true;
child.transform.Find("Text").GetComponent <Text>().text = "select";
}
// Selects the highest unlocked stage, so 3 unlocked stages select stage 3.
selected_stage = unlocked_levels;
ReselectedItem();
}

void ReselectedItem()
{
// Resets all ten labels and their _Shadow twins, found by name, before putting a bullet on the
// selected stage.
for (int i = 1; i <= 10; i++)
	{
	Transform stage_text = stage_texts[i];
	stage_text.GetComponent <Text>().text = "stage " + i.ToString();
	GameObject.Find(stage_text.gameObject.name + "_Shadow").GetComponent <Text>().text = "stage " + i.ToString();
	}
// With nothing unlocked, selected_stage is 0, so the page's locked subtitle and stage 1's
// description and image are shown instead.
if(unlocked_levels != 0){
	stage_texts[selected_stage].GetComponent <Text>().text = "• stage " + selected_stage.ToString();
	GameObject.Find(stage_texts[selected_stage].gameObject.name + "_Shadow").GetComponent <Text>().text = "• stage " + selected_stage.ToString();
GameObject.Find("Challenges_StageName").GetComponent <Text>().text = challenge_subtitles[(current_page * 10) - 10 + selected_stage];
GameObject.Find("Challenges_StageName_Shadow").GetComponent <Text>().text = challenge_subtitles[(current_page * 10) - 10 + selected_stage];
GameObject.Find("Challenges_LevelInfo").GetComponent <Text>().text = challenge_descriptions[(current_page * 10) - 10 + selected_stage];
GameObject.Find("Challenges_LevelInfo_Shadow").GetComponent <Text>().text = challenge_descriptions[(current_page * 10) - 10 + selected_stage];
GameObject.Find("Challenges_LevelIcon").GetComponent <Image>().sprite = challenge_images[(current_page * 10) - 10 + selected_stage];
} else {
GameObject.Find("Challenges_StageName").GetComponent <Text>().text = challenge_subtitles_locked[current_page];
GameObject.Find("Challenges_StageName_Shadow").GetComponent <Text>().text = challenge_subtitles_locked[current_page];
GameObject.Find("Challenges_LevelInfo").GetComponent <Text>().text = challenge_descriptions[(current_page * 10) - 10 + 1];
GameObject.Find("Challenges_LevelInfo_Shadow").GetComponent <Text>().text = challenge_descriptions[(current_page * 10) - 10 + 1];
GameObject.Find("Challenges_LevelIcon").GetComponent <Image>().sprite = challenge_images[(current_page * 10) - 10 + 1];
}
}

public void SelectButtonPressed(int button_id)
{
// Ignored while the preview is animating; pressing the stage that is already selected enters it.
if(GameObject.Find("ChallengesLevelPreview").GetComponent <Animator>().GetCurrentAnimatorStateInfo(0).IsName("CareerUIShownPreview")){
	if(selected_stage == button_id){
		LoadLevel();
	} else {
		selected_stage = button_id;
		ReselectedItem();
		CreateDecoy();
	}
}
}

public void NextPagePressed()
{
if(GameObject.Find("ChallengesLevelPreview").GetComponent <Animator>().GetCurrentAnimatorStateInfo(0).IsName("CareerUIShownPreview")){
	current_page++;
	ArrowsUpdate();
	// On the last page the right arrow has just been disabled, so controller focus moves to the
	// left arrow.
	if(GameObject.Find("Challenges_Button_Right").GetComponent <Button>().interactable == false){
		if(ControllerControlClass.controller_mode == true){
			EventSystem.current.GetComponent <EventSystem>().SetSelectedGameObject(GameObject.Find("Challenges_Button_Left"));
		}	
	}
	// These animations run now, and the page contents are swapped later through the flags set
	// below.
	GameObject.Find("ChallengesLevelPreviewDecoy").GetComponent <Animator>().Play("CareerUIHidePreview");
	GameObject.Find("ChallengesLevelPreview").GetComponent <Animator>().Play("CareerUIProceedBackwards");
	GameObject.Find("LevelNameParentChallenges").GetComponent <Animator>().Play("ChallengeTextTransition");
	ProcessEnterPosition();
	load_new_page = true;
	create_decoy = true;
	
}
}

public void PreviousPagePressed()
{
if(GameObject.Find("ChallengesLevelPreview").GetComponent <Animator>().GetCurrentAnimatorStateInfo(0).IsName("CareerUIShownPreview")){
	current_page--;
	ArrowsUpdate();
	if(GameObject.Find("Challenges_Button_Left").GetComponent <Button>().interactable == false){
		if(ControllerControlClass.controller_mode == true){
			EventSystem.current.GetComponent <EventSystem>().SetSelectedGameObject(GameObject.Find("Challenges_Button_Right"));
		}	
	}
	// Same as NextPagePressed, with the decoy and preview animations reversed.
	GameObject.Find("ChallengesLevelPreviewDecoy").GetComponent <Animator>().Play("CareerUIProceed");
	GameObject.Find("ChallengesLevelPreview").GetComponent <Animator>().Play("CareerUIShowPreview");
	GameObject.Find("LevelNameParentChallenges").GetComponent <Animator>().Play("ChallengeTextTransition");
	ProcessEnterPosition();
	load_new_page = true;
	create_decoy = true;
}
}

void CreateDecoy()
{
for (int i = 0; i < original_texts.Length; i++)
{
decoy_texts[i].GetComponent <Text>().text = original_texts[i].GetComponent <Text>().text;
}
for (int i = 0; i < original_buttons.Length; i++)
{
decoy_buttons[i].GetComponent <Button>().interactable = original_buttons[i].GetComponent <Button>().interactable;
}
for (int i = 0; i < original_images.Length; i++)
{
decoy_images[i].GetComponent <Image>().sprite = original_images[i].GetComponent <Image>().sprite;
}
}

void ProcessEnterPosition()
{
}

public void ArrowsUpdate()
{
// With only one page, both arrows are disabled.
if(current_page == 1){
	GameObject.Find("Challenges_Button_Left").GetComponent <Button>().interactable = false;
} else {
	GameObject.Find("Challenges_Button_Left").GetComponent <Button>().interactable = true;
}
if(current_page == max_current_challenge_pages){
	GameObject.Find("Challenges_Button_Right").GetComponent <Button>().interactable = false;
} else {
	GameObject.Find("Challenges_Button_Right").GetComponent <Button>().interactable = true;
}
}

public void LoadLevel()
{
if(GameObject.Find("ChallengesLevelPreview").GetComponent <Animator>().GetCurrentAnimatorStateInfo(0).IsName("CareerUIShownPreview")){
if(load_level == false){
load_level = true;
	GameObject.Find("ChallengesEnterParent").GetComponent <Animator> ().Play("CareerUIHideEnter");
	GameObject.Find("ChallengesLevelPreview").GetComponent <Animator>().Play("CareerUIProceed");
	GameObject.Find("ChallengesEverythingElse").GetComponent <Animator>().Play("CareerUIHide");
	GameObject.Find("Shadow").GetComponent <Animator>().Play("FadeIn");
	// Requires an SFX_Controlls component on this object.
	GetComponent <SFX_Controlls>().sound_fadeout = true;
	if(ControllerControlClass.controller_mode == true){
		EventSystem.current.GetComponent <EventSystem>().SetSelectedGameObject(null);
	}
}
}
}


}
