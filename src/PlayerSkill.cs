/*
 * Skill button with a cooldown. A click spawns up to two prefabs loaded from Resources and starts
 * the cooldown. Update then shows the cooldown's progress as the sprite's fill and turns the
 * collider off until the cooldown ends. The cooldown length comes from the saved skill level for
 * setPlayerNumber.
 */
using UnityEngine;

public class PlayerSkill : MonoBehaviour {
	
	public int setPlayerNumber;
	public string path = "Player/Skill/";
	public string path2 = string.Empty;
	/// <summary>
	/// This is the cooldown in seconds. Saved levels 1 to 8 lower it from 115 to 60. Any other
	/// level keeps the inspector value.
	/// </summary>
	public float setLv1Cooldown = 120;
	private GameObject creatSomething;
	private GameObject creatSomething2;
    private bool isReady = true;
	private float timer;
	private UISprite uiSprite;
	private BoxCollider2D boxCollider2D;
	
	void Start ()
	{
		// An empty path skips loading, and the matching spawn in OnClick is skipped while its
		// prefab is null.
		if (path != string.Empty)
			creatSomething = Resources.Load <GameObject> (path);
		if (path2 != string.Empty)
			creatSomething2 = Resources.Load <GameObject> (path2);
		
		uiSprite = GetComponent <UISprite> ();
		boxCollider2D = GetComponent <BoxCollider2D> ();

		if (PlayerPrefs.GetInt ("Skill_" + setPlayerNumber) == 1)
			setLv1Cooldown = 115;
		else if (PlayerPrefs.GetInt ("Skill_" + setPlayerNumber) == 2)
			setLv1Cooldown = 110;
		else if (PlayerPrefs.GetInt ("Skill_" + setPlayerNumber) == 3)
			setLv1Cooldown = 105;
		else if (PlayerPrefs.GetInt ("Skill_" + setPlayerNumber) == 4)
			setLv1Cooldown = 100;
		else if (PlayerPrefs.GetInt ("Skill_" + setPlayerNumber) == 5)
			setLv1Cooldown = 90;
		else if (PlayerPrefs.GetInt ("Skill_" + setPlayerNumber) == 6)
			setLv1Cooldown = 80;
		else if (PlayerPrefs.GetInt ("Skill_" + setPlayerNumber) == 7)
			setLv1Cooldown = 70;
		else if (PlayerPrefs.GetInt ("Skill_" + setPlayerNumber) == 8)
			setLv1Cooldown = 60;
	}
	
	void Update ()
	{	
		// Example: with a 60 second cooldown, after 30 seconds the fill is 0.5 and the tint is
		// white. At 60 the timer resets and the button becomes ready.
		if (!isReady)
		{
			timer += Time.deltaTime;
			if (timer >= setLv1Cooldown)
			{
				timer = 0;
				isReady = true;
			}
			
			uiSprite.fillAmount = timer / setLv1Cooldown;
			uiSprite.color = new Color (1, 1, 1, 1);
			// Turning the collider off is what stops further clicks during the cooldown.
			boxCollider2D.enabled = false;
		}
		else
		{
			// When ready, the fill is full, the tint is yellow and the collider is back on.
			uiSprite.fillAmount = 1;
			uiSprite.color = new Color (1, 1, 0, 1);
			boxCollider2D.enabled = true;
		}
	}
	
	/// <summary>
	/// Starts the cooldown before spawning, so Update disables the collider on the next frame.
	/// </summary>
	void OnClick ()
	{
		isReady = false;
		
		if (creatSomething != null)
			Instantiate (creatSomething, transform.position, Quaternion.identity);
		if (creatSomething2 != null)
			Instantiate (creatSomething2, transform.position, Quaternion.identity);
	}
}
