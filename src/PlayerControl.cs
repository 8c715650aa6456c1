/*
 * Controls the player. A tap dashes the player toward the touch point with a physics force, then
 * stops it after a short time. Freezes block dashing, and combo tiers raise dash strength for a
 * while. The instance named Player03(Clone) also fills a skill gauge and releases its skill. Input
 * and requests arrive through static flags on GameControl and PlayerCombo. Feedback goes back out
 * through FeedbackControl.shakeCamera and MusicControl.seCall, and coroutines time the dash,
 * freeze and combo boost.
 */
using UnityEngine;
using System.Collections;

public class PlayerControl : MonoBehaviour {
	
	private Camera gameCamera;
	private Vector3 tapPosition;
    /// <summary>
    /// rushDirection stays public and keeps its last value after a dash ends, so other objects can
    /// read the facing.
    /// </summary>
    public Vector3 rushDirection;
    private Vector3 rush;
	public float setRushTime = 0.25f;
	public float setRushStrength = 1000;
	/// <summary>
	/// A value of 0 means no dash. A new dash sets it to setRushTime, RushTime lowers it by 0.01 so
	/// the start check matches only once, and RushTime clears it when the dash ends.
	/// </summary>
	private float rushTime;
    /// <summary>
    /// Set true only while a dash is running. RushStop clears it.
    /// </summary>
    public bool shield;
	public float setAura = 0.7f;
	/// <summary>
	/// When another script sets freezingTime above 0, a freeze of that many seconds starts.
	/// FreezingTime resets it to 0 when the freeze ends.
	/// </summary>
	public float freezingTime;
    private bool freezing;
    private Rigidbody2D playerRigidbody2D;
    private CircleCollider2D body;
	
	/// <summary>
	/// Each time this is set, one skill collection is counted on the next Update.
	/// </summary>
	public bool skillCollection;
	private UISprite skill03UI;
	/// <summary>
	/// This is the number of collections needed to fire skill 3. It starts at 12 and drops by one
	/// per saved Skill_3 level, down to 4 at level 8. Any other saved level keeps 12.
	/// </summary>
	private int setSkill03Lv1Count = 12;
	private int skillCount;
	private GameObject skill03Particle;
	private GameObject skill03ReadyParticle;

    public ParticleSystem rushParticle;
    public ParticleSystem rushParticle2;
    public ParticleSystem rushParticle3;
    public ParticleSystem rushParticle4;
	private GameObject tapParticle;
	private GameObject rushgroundParticle;

	/// <summary>
	/// Holds the dash strength from before any combo boost, so ComboLevel can restore it.
	/// </summary>
	private float rushStrInitial;
	private GameObject comboLv1;
	private GameObject comboLv2;
	private GameObject comboLv3;
	private GameObject comboTemp;
	
	void Start ()
	{
		gameCamera = GameObject.FindGameObjectWithTag ("MainCamera").GetComponent<Camera>();
		playerRigidbody2D = GetComponent <Rigidbody2D> ();
		body = GetComponent <CircleCollider2D> ();
		
		// Only this instance name loads the skill-3 gauge and particles. On other players these
		// stay null, and the skillCollection branch in Update reads them.
		if (name == "Player03(Clone)")
		{
			skill03UI = GameObject.Find ("/UI Root/UI Game(Clone)/Skill Ice Demon/Skill Ice Demon bg").GetComponent <UISprite> ();
			skill03Particle = Resources.Load <GameObject> ("Player/Skill/Skill03");
			skill03ReadyParticle = Resources.Load <GameObject> ("Player/Skill/Skill03Ready");
			skill03UI.fillAmount = 0;
			
			if (PlayerPrefs.GetInt ("Skill_3") == 1)
				setSkill03Lv1Count = 11;
			else if (PlayerPrefs.GetInt ("Skill_3") == 2)
				setSkill03Lv1Count = 10;
			else if (PlayerPrefs.GetInt ("Skill_3") == 3)
				setSkill03Lv1Count = 9;
			else if (PlayerPrefs.GetInt ("Skill_3") == 4)
				setSkill03Lv1Count = 8;
			else if (PlayerPrefs.GetInt ("Skill_3") == 5)
				setSkill03Lv1Count = 7;
			else if (PlayerPrefs.GetInt ("Skill_3") == 6)
				setSkill03Lv1Count = 6;
			else if (PlayerPrefs.GetInt ("Skill_3") == 7)
				setSkill03Lv1Count = 5;
			else if (PlayerPrefs.GetInt ("Skill_3") == 8)
				setSkill03Lv1Count = 4;
		}
		
		tapParticle = Resources.Load <GameObject> ("Particle/Tap");
		rushgroundParticle = Resources.Load <GameObject> ("Particle/RushGround");
		
		// This must be read before any combo boost changes setRushStrength.
		rushStrInitial = setRushStrength;
		comboLv1 = Resources.Load <GameObject> ("Player/Skill/ComboLv1");
		comboLv2 = Resources.Load <GameObject> ("Player/Skill/ComboLv2");
		comboLv3 = Resources.Load <GameObject> ("Player/Skill/ComboLv3");
	}
	
	void Update ()
	{
		// The z of 10 is the distance in front of the camera at which the screen point is mapped
		// into the world.
		tapPosition = gameCamera.ScreenToWorldPoint (new Vector3(Input.mousePosition.x, Input.mousePosition.y, 10));
		
		// The tap flag is used up only at normal time scale, so a tap made while paused stays
		// pending until time runs again.
		if (GameControl.playerAttack && Time.timeScale == 1)
		{
			GameControl.playerAttack = false;
			Instantiate (tapParticle, tapPosition, Quaternion.identity);
			
            // Only an idle, unfrozen player starts a dash. Taps during a dash still spawn the tap
            // effect but are otherwise ignored.
            if (rushTime == 0 && !freezing)
            {
				// Velocity is cleared first so the force is not added on top of earlier motion.
				// With strength 1000 and a normalized direction, the push always has magnitude
				// 1000.
				playerRigidbody2D.velocity = Vector2.zero;
                rushTime = setRushTime; shield = true;
                rushDirection = tapPosition - transform.position;
                rushDirection.Normalize ();
                rush = rushDirection * setRushStrength;
                
                playerRigidbody2D.AddForce (rush);
				Instantiate (rushgroundParticle, transform.position, Quaternion.identity);
				
                if (rushParticle != null)
                    rushParticle.enableEmission = true;
                if (rushParticle2 != null)
                    rushParticle2.enableEmission = true;
                if (rushParticle3 != null)
                    rushParticle3.enableEmission = true;
                if (rushParticle4 != null)
                    rushParticle4.enableEmission = true;
				
				MusicControl.seCall = 4;
				GameControl.tapCount ++;
            }
			
			// A tap while frozen only shakes the camera and plays the ice sound.
			if (freezing)
			{
				FeedbackControl.shakeCamera = 1;
				MusicControl.seCall = 6;
			}
        }

        // rushTime equals setRushTime only on the frame a dash begins, so the coroutine starts
        // once per dash.
        if (rushTime == setRushTime)
            StartCoroutine (RushTime ());
		
		if (freezingTime > 0 && !freezing)
			StartCoroutine (FreezingTime ());
        
        // RushStop runs every frozen frame, which keeps the player stopped and the dash effects
        // off.
        if (freezing)
            RushStop ();
		
		// Unity's null check turns true once the previous combo effect is destroyed, so a new tier
		// and boost can start only after that. A combo of 16 to 49 picks tier 1, 50 to 99 tier 2,
		// and 100 or more tier 3.
		if (comboTemp == null)
		{
			if (PlayerCombo.combo > 15 && PlayerCombo.combo <= 49)
			{
				comboTemp = Instantiate (comboLv1, transform.position, Quaternion.identity) as GameObject;
				StartCoroutine (ComboLevel (1));
			}
			else if (PlayerCombo.combo > 49 && PlayerCombo.combo <= 99)
			{
				comboTemp = Instantiate (comboLv2, transform.position, Quaternion.identity) as GameObject;
				StartCoroutine (ComboLevel (2));
			}
			else if (PlayerCombo.combo > 99)
			{
				comboTemp = Instantiate (comboLv3, transform.position, Quaternion.identity) as GameObject;
				StartCoroutine (ComboLevel (3));
			}
		}
		
		if (skillCollection)
		{
			skillCollection = false;
			skillCount ++;
			
			// Example with 12 needed: collections 1 to 10 fill the gauge to count/11, the 11th
			// fills it completely, and the 12th fires the skill and resets the gauge to 0.
			if (skillCount >= setSkill03Lv1Count)
			{
				skillCount = 0;
				skill03UI.fillAmount = 0;
				Instantiate (skill03Particle, transform.position, Quaternion.identity);
				
				FeedbackControl.shakeCamera = 3;
				MusicControl.seCall = 8;
			}
			else
			{
				if (skillCount == setSkill03Lv1Count -1)
					skill03UI.fillAmount = 1;
				else
					skill03UI.fillAmount = (float)skillCount / (setSkill03Lv1Count - 1);
				
				Instantiate (skill03ReadyParticle, transform.position, Quaternion.identity);
			}
		}
		
		// Once enemyTimer goes negative, the cached prefab references are dropped and the player
		// removes itself.
		if (GameControl.enemyTimer < 0)
		{
			skill03Particle = null;
			skill03ReadyParticle = null;
			tapParticle = null;
			rushgroundParticle = null;
			comboLv1 = null;
			comboLv2 = null;
			comboLv3 = null;
			
			Destroy (gameObject);
		}
	}
	
	/// <summary>
	/// Multiplies the current dash strength by the tier factor, then restores the saved base after
	/// 4.9 seconds. Example: 1000 becomes 1100, 1250 or 1400 for tiers 1, 2 or 3.
	/// </summary>
	IEnumerator ComboLevel (int lv)
	{
		if (lv == 1)
			setRushStrength = setRushStrength * 1.1f;
		else if (lv == 2)
			setRushStrength = setRushStrength * 1.25f;
		else if (lv == 3)
			setRushStrength = setRushStrength * 1.4f;
		
		FeedbackControl.shakeCamera = 3;
		MusicControl.seCall = 8;
		yield return new WaitForSeconds (4.9f);
		
		setRushStrength = rushStrInitial;
	}
	
	/// <summary>
	/// Enlarges the collider to setAura for the dash. It lowers rushTime right away so Update does
	/// not start a second copy, then ends the dash after setRushTime seconds.
	/// </summary>
	IEnumerator RushTime ()
	{
		body.radius = setAura;
        rushTime -= 0.01f;
        yield return new WaitForSeconds (setRushTime);
        rushTime = 0;
        RushStop ();
    }

	/// <summary>
	/// The freezing flag blocks new dashes for the whole wait. Resetting freezingTime to 0 keeps
	/// Update from starting the freeze again.
	/// </summary>
	IEnumerator FreezingTime ()
	{
		freezing = true;
		yield return new WaitForSeconds (freezingTime);
		freezing = false;
		freezingTime = 0;
	}

	/// <summary>
	/// Halts movement, drops the shield and shrinks the collider back to 0.1. It runs both when a
	/// dash ends and on each frozen frame.
	/// </summary>
	private void RushStop ()
	{
		playerRigidbody2D.velocity = Vector2.zero;
        shield = false;
        body.radius = 0.1f;
        
        if (rushParticle != null)
            rushParticle.enableEmission = false;
        if (rushParticle2 != null)
            rushParticle2.enableEmission = false;
        if (rushParticle3 != null)
            rushParticle3.enableEmission = false;
        if (rushParticle4 != null)
            rushParticle4.enableEmission = false;
	}
}
