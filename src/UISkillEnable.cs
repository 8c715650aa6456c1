/*
 * Shows the skill panel that matches the saved CurrentPlayer. Values 1 to 6 each activate one
 * object. Any other value, including an unset key read as 0, shows none.
 */
using UnityEngine;

public class UISkillEnable : MonoBehaviour {
	
	public GameObject noSkill;
	public GameObject skill02;
	public GameObject skill03;
	public GameObject skill04;
	public GameObject skill05;
	public GameObject skill06;
	
	void Start ()
	{
		if (PlayerPrefs.GetInt ("CurrentPlayer") == 1)
			noSkill.SetActive (true);
		else if (PlayerPrefs.GetInt ("CurrentPlayer") == 2)
			skill02.SetActive (true);
		else if (PlayerPrefs.GetInt ("CurrentPlayer") == 3)
			skill03.SetActive (true);
		else if (PlayerPrefs.GetInt ("CurrentPlayer") == 4)
			skill04.SetActive (true);
		else if (PlayerPrefs.GetInt ("CurrentPlayer") == 5)
			skill05.SetActive (true);
		else if (PlayerPrefs.GetInt ("CurrentPlayer") == 6)
			skill06.SetActive (true);
	}
}
