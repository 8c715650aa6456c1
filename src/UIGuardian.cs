/*
 * Guardian detail screen for one of six characters. It shows the introduction, the model, the
 * skill level and upgrade button, the best score and the trophy. Start seeds the public
 * introductionChange from the saved CurrentPlayer. Update handles each nonzero request once:
 * FirstStep hides the variable elements, the matching IntroductionPlayer method sets select and
 * shows its parts, and FinalStep fills in the score and trophy. SkillLevelUpButton reads select to
 * know which skill to upgrade.
 */
using UnityEngine;

public class UIGuardian : MonoBehaviour {
	public int			introductionChange;
	public int			select;

	public GameObject	skillInfo;
	public GameObject	noSkill;
	public UISprite		uiSkill;
	public UILabel		uiSkillLevel;
	public UISprite		uiSkillLevelButton;
	public BoxCollider2D uiSkillLevelButtonTrigger;
	/// <summary>
	/// Must stay equal to the 750 that SkillLevelUpButton charges, so that an enabled button always
	/// matches an affordable upgrade.
	/// </summary>
	private int			setSkillLevelUpDiamonds = 750;
	public GameObject	introductionLabel01;
	public GameObject	introductionLabel02;
	public GameObject	introductionLabel03;
	public GameObject	introductionLabel04;
	public GameObject	introductionLabel05;
	public GameObject	introductionLabel06;
	public GameObject	player02;
	public GameObject	player03;
	public GameObject	player04;
	public GameObject	player05;
	public GameObject	player06;
	public UILabel		scoreLabel;
	public GameObject	noTrophy;
	public GameObject	trophy01;
	public GameObject	trophy02;
	public GameObject	trophy03;
	public GameObject	trophy04;

	private void Start () {
		// A CurrentPlayer outside 1 to 6, including the 0 default, leaves introductionChange at 0,
		// so nothing is filled in until it is set from outside.
		if (PlayerPrefs.GetInt ("CurrentPlayer") == 1) {
			introductionChange = 1;
		} else if (PlayerPrefs.GetInt ("CurrentPlayer") == 2) {
			introductionChange = 2;
		} else if (PlayerPrefs.GetInt ("CurrentPlayer") == 3) {
			introductionChange = 3;
		} else if (PlayerPrefs.GetInt ("CurrentPlayer") == 4) {
			introductionChange = 4;
		} else if (PlayerPrefs.GetInt ("CurrentPlayer") == 5) {
			introductionChange = 5;
		} else if (PlayerPrefs.GetInt ("CurrentPlayer") == 6) {
			introductionChange = 6;
		}
	}
	
	// Update is called once per frame
	private void Update () {
		// Resetting the field afterwards makes each request run once instead of every frame.
		if (introductionChange > 0) {
			// The order matters. FinalStep reads select, which only the introduction methods set,
			// and everything is hidden first so that only one trophy and one model end up active.
			FirstStep();
			if (introductionChange == 1) {
				IntroductionPlayer01();
			} else if (introductionChange == 2) {
				IntroductionPlayer02();
			} else if (introductionChange == 3) {
				IntroductionPlayer03();
			} else if (introductionChange == 4) {
				IntroductionPlayer04();
			} else if (introductionChange == 5) {
				IntroductionPlayer05();
			} else if (introductionChange == 6) {
				IntroductionPlayer06();
			}
			FinalStep();
			introductionChange = 0;
		}
	}

	// Setting the label to close.
	void FirstStep () {
		introductionLabel01.SetActive (false);
		introductionLabel02.SetActive (false);
		introductionLabel03.SetActive (false);
		introductionLabel04.SetActive (false);
		introductionLabel05.SetActive (false);
		introductionLabel06.SetActive (false);
		player02.SetActive (false);
		player03.SetActive (false);
		player04.SetActive (false);
		player05.SetActive (false);
		player06.SetActive (false);
		noTrophy.SetActive (false);
		trophy01.SetActive (false);
		trophy02.SetActive (false);
		trophy03.SetActive (false);
		trophy04.SetActive (false);
	}
	
	// Final Step
	void FinalStep () {
		// Score_<select> reads as 0 when it was never saved.
		scoreLabel.text = "" + PlayerPrefs.GetInt ("Score_" + select);
		
		// A trophy value from 1 to 4 shows that trophy. Anything else, including 0 for no record,
		// shows noTrophy.
		if (PlayerPrefs.GetInt ("PlayerTrophy_" + select) == 1) {
			trophy01.SetActive (true);
		} else if (PlayerPrefs.GetInt ("PlayerTrophy_" + select) == 2) {
			trophy02.SetActive (true);
		} else if (PlayerPrefs.GetInt ("PlayerTrophy_" + select) == 3) {
			trophy03.SetActive (true);
		} else if (PlayerPrefs.GetInt ("PlayerTrophy_" + select) == 4) {
			trophy04.SetActive (true);
		} else {
			noTrophy.SetActive (true);
		}
	}
	
	// Player01's introduction.
	void IntroductionPlayer01 () {
		// Guardian 1 has no skill, so the skill panel is hidden and PlayerSkill is not called. It
		// also has no model object to show.
		uiSkill.spriteName = "stop";
		skillInfo.SetActive (false);
		noSkill.SetActive (true);
		select = 1;
		introductionLabel01.SetActive (true);
	}
	
	// Player02's introduction.
	void IntroductionPlayer02 () {
		uiSkill.spriteName = "skill02";
		select = 2;
		introductionLabel02.SetActive (true);
		player02.SetActive (true);
		PlayerSkill ();
	}
	// Player03's introduction.
	void IntroductionPlayer03 () {
		uiSkill.spriteName = "skill03";
		select = 3;
		introductionLabel03.SetActive (true);
		player03.SetActive (true);
		PlayerSkill ();
	}
	// Player04's introduction.
	void IntroductionPlayer04 () {
		uiSkill.spriteName = "skill04";
		select = 4;
		introductionLabel04.SetActive (true);
		player04.SetActive (true);
		PlayerSkill ();
	}
	// Player05's introduction.
	void IntroductionPlayer05 () {
		uiSkill.spriteName = "skill05";
		select = 5;
		introductionLabel05.SetActive (true);
		player05.SetActive (true);
		PlayerSkill ();
	}
	// Player06's introduction.
	void IntroductionPlayer06 () {
		uiSkill.spriteName = "skill06";
		select = 6;
		introductionLabel06.SetActive (true);
		player06.SetActive (true);
		PlayerSkill ();
	}
	
	void PlayerSkill () {
		skillInfo.SetActive (true);
		noSkill.SetActive (false);
		// The stored level starts at 0 and is shown one higher: 0 shows "Lv. 1" and 7 shows "Lv.
		// 8". From 8 on it shows the cap.
		if (PlayerPrefs.GetInt ("Skill_" + select) < 8) {
			uiSkillLevel.text = "Lv. " + (PlayerPrefs.GetInt ("Skill_" + select) + 1);
		} else {
			uiSkillLevel.text = "Lv. Max";
		}
		// The button is enabled only if the guardian is owned (GetPlayer_<select>, or the
		// IAPItem_2 purchase), its skill is below 8 and at least 750 diamonds are saved. This
		// check runs once per selection and is not polled.
		if (PlayerPrefs.GetInt ("GetPlayer_" + select) == 1 || PlayerPrefs.GetInt ("IAPItem_2") == 1) {
			if (PlayerPrefs.GetInt ("Skill_" + select) < 8 && PlayerPrefs.GetInt ("CurrentDiamond") >= setSkillLevelUpDiamonds) {
				uiSkillLevelButtonTrigger.enabled = true;
				uiSkillLevelButton.color = new Color (1, 0.51f, 0, 1);
			}else{
				uiSkillLevelButtonTrigger.enabled = false;
				uiSkillLevelButton.color = new Color (0.55f, 0.27f, 0, 1);
			}
		} else {
			uiSkillLevelButtonTrigger.enabled = false;
			uiSkillLevelButton.color = new Color (0.55f, 0.27f, 0, 1);
		}
	}
}
