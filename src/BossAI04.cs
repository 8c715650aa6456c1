/*
 * Runs a stationary boss that cycles through three phases on a timer. ClearArea raises the
 * protected area and fire particles. Attack starts one coroutine volley of projectile prefabs, and
 * the number and kinds of prefabs grow as hit points fall. Idle shows the rest particles while the
 * boss can be hurt. Damage arrives through trigger contact with the shielded player or skill
 * objects, and each hit is followed by a short invincible window and a scale reset. At zero hit
 * points the boss pays score and diamonds, flags the lair and trophy, slows time and destroys
 * itself; a negative enemy timer removes it with no reward.
 */
using UnityEngine;
using System.Collections;
using DG.Tweening;

public class BossAI04 : MonoBehaviour {
	enum StateType
	{
		Idle,
		ClearArea,
		Attack
	}
	
	private PlayerControl player;
	private EnemyLair enemyLair;
	/// <summary>
	/// Score reward, fixed from the starting hit points before any character-based reduction.
	/// </summary>
	private int score;
	/// <summary>
	/// Seconds spent in the current Attack or Idle phase; only those two phases add to it, and each
	/// phase change resets it to zero.
	/// </summary>
	float timer;
	StateType State;
	/// <summary>
	/// False until the spawn animation in Start finishes, so the phase switch in Update is skipped
	/// for the first second.
	/// </summary>
	bool start;
	public GameObject protectedArea;
	/// <summary>
	/// Each time this is found set during an attack phase, one fire is spawned and the flag is
	/// cleared.
	/// </summary>
	public bool hit;
	/// <summary>
	/// Set when a volley coroutine starts and cleared only on entering ClearArea, so each attack
	/// phase starts exactly one volley.
	/// </summary>
	bool doing;
	GameObject fire;
	GameObject gun;
	GameObject attackL;
	GameObject attackR;
	GameObject attackLU;
	GameObject attackLD;
	GameObject attackRU;
	GameObject attackRD;
	public float setAttackTime = 8.0f;
	public float setIdleTime = 7.5f;
	public float setHp = 100;
	/// <summary>
	/// Starts true so the boss cannot be hurt before its first idle phase.
	/// </summary>
	bool invincibleMode = true;
	public float setInvincibleTime = 0.24f;
	public float setDoTweenFixTime = 0.3f;
	public int diamondReward;
	GameObject diamond;
	GameObject hitParticle;
	GameObject deadParticle;
	public ParticleSystem protectedFireParticle;
	public ParticleSystem restParticle;

	IEnumerator Start() {
		//Initialization
		player = GameObject.FindGameObjectWithTag("Player").GetComponent<PlayerControl>();
		enemyLair = GameObject.FindGameObjectWithTag("MainCamera").GetComponent<EnemyLair>();
		// Taken before the reduction below, so 100 starting hp still pays 100 points even when the
		// boss starts at 75.
		score = (int)setHp;

		if (PlayerPrefs.GetInt("CurrentPlayer") == 4){
			// With 100 starting hp this gives 75, which still begins in the highest volley tier
			// (above 60).
			setHp *= 0.75f;
		}

		fire = Resources.Load<GameObject>("Particle/Enemy/Boss04/Boss04Fire");
		gun = Resources.Load<GameObject>("Particle/Enemy/Boss04/Boss04Gun");	
		attackL = Resources.Load<GameObject>("Particle/Enemy/Boss04/Boss04Left");	
		attackR = Resources.Load<GameObject>("Particle/Enemy/Boss04/Boss04Right");
		attackLU = Resources.Load<GameObject>("Particle/Enemy/Boss04/Boss04LeftUp");	
		attackLD = Resources.Load<GameObject>("Particle/Enemy/Boss04/Boss04LeftDown");
		attackRU = Resources.Load<GameObject>("Particle/Enemy/Boss04/Boss04RightUp");	
		attackRD = Resources.Load<GameObject>("Particle/Enemy/Boss04/Boss04RightDown");

		hitParticle = Resources.Load<GameObject>("Particle/Hit");
		deadParticle = Resources.Load<GameObject>("Particle/Enemy/Boss04/Boss04Dead");

		//Animation when birth
		transform.DOShakeScale(0.3f, 1.0f, 10, 90);
		yield return new WaitForSeconds(1.0f);

		//Start
		start = true;
		State = StateType.ClearArea;
	}
	
	void Update () {
		if(start){
			switch(State){
				// ClearArea lasts a single frame before handing over to Attack.
				case StateType.ClearArea:
					ClearArea();
					doing = false;
					State = StateType.Attack;
					break;
				case StateType.Attack:
					if(timer >= setAttackTime){
						timer = 0.0f;
						// Opens the damage window for Idle; Attack re-raises invincibility every
						// frame, so hits land only outside attack phases.
						invincibleMode = false;
						State = StateType.Idle;
					}else{
						Attack();
					}
					break;
				case StateType.Idle:
					if(timer >= setIdleTime){
						timer = 0.0f;
						State = StateType.ClearArea;
					}else{
						Idle();
					}
					break;
			}
		}
		
		//Check Hp
		if(setHp <= 0){
			Dead();
		}
		
		// A negative shared enemy timer removes the boss without score or diamonds.
		if(GameControl.enemyTimer < 0){
			ClearDestroy();
		}

		//Keep this place
		transform.position = new Vector2(0,4.0f);
	}
	
	//Clear screen
	void ClearArea(){
		protectedArea.SetActive(true);
		invincibleMode = true;
		//Particle
		protectedFireParticle.enableEmission = true;
		restParticle.enableEmission = false;
	}
	
	//Boss Attack
	IEnumerator BossAttack(){
		doing = true;
		Instantiate(gun, new Vector2(0.0f,0.0f), Quaternion.identity);
		// Every tier opens with the gun effect and a half-second wait, then fires three rounds 2.5
		// seconds apart, 5.5 seconds in all, which ends before the default 8-second attack phase.
		yield return new WaitForSeconds(0.5f);
		//Random
		if(setHp > 60){
			if(Random.Range(0,2) == 0){
				Instantiate(attackL, new Vector2(0.0f,0.0f), Quaternion.identity);
			}else{
				Instantiate(attackR, new Vector2(0.0f,0.0f), Quaternion.identity);
			}
			yield return new WaitForSeconds(2.5f);

			if(Random.Range(0,2) == 0){
				Instantiate(attackL, new Vector2(0.0f,0.0f), Quaternion.identity);
			}else{
				Instantiate(attackR, new Vector2(0.0f,0.0f), Quaternion.identity);
			}
			yield return new WaitForSeconds(2.5f);
			
			if(Random.Range(0,2) == 0){
				Instantiate(attackL, new Vector2(0.0f,0.0f), Quaternion.identity);
			}else{
				Instantiate(attackR, new Vector2(0.0f,0.0f), Quaternion.identity);
			}
		}else if(setHp > 30 && setHp <= 60){
			if(Random.Range(0,2) == 0){
				Instantiate(attackL, new Vector2(0.0f,0.0f), Quaternion.identity);
			}else{
				Instantiate(attackR, new Vector2(0.0f,0.0f), Quaternion.identity);
			}
			if(Random.Range(0,2) == 0){
				Instantiate(attackLU, new Vector2(0.0f,0.0f), Quaternion.identity);
			}else{
				Instantiate(attackLD, new Vector2(0.0f,0.0f), Quaternion.identity);
			}
			yield return new WaitForSeconds(2.5f);

			if(Random.Range(0,2) == 0){
				Instantiate(attackL, new Vector2(0.0f,0.0f), Quaternion.identity);
			}else{
				Instantiate(attackR, new Vector2(0.0f,0.0f), Quaternion.identity);
			}
			if(Random.Range(0,2) == 0){
				Instantiate(attackLU, new Vector2(0.0f,0.0f), Quaternion.identity);
			}else{
				Instantiate(attackLD, new Vector2(0.0f,0.0f), Quaternion.identity);
			}
			yield return new WaitForSeconds(2.5f);
			
			if(Random.Range(0,2) == 0){
				Instantiate(attackL, new Vector2(0.0f,0.0f), Quaternion.identity);
			}else{
				Instantiate(attackR, new Vector2(0.0f,0.0f), Quaternion.identity);
			}
			if(Random.Range(0,2) == 0){
				Instantiate(attackLU, new Vector2(0.0f,0.0f), Quaternion.identity);
			}else{
				Instantiate(attackLD, new Vector2(0.0f,0.0f), Quaternion.identity);
			}
		}else if(setHp <= 30){
			if(Random.Range(0,2) == 0){
				Instantiate(attackL, new Vector2(0.0f,0.0f), Quaternion.identity);
			}else{
				Instantiate(attackR, new Vector2(0.0f,0.0f), Quaternion.identity);
			}
			if(Random.Range(0,2) == 0){
				Instantiate(attackLU, new Vector2(0.0f,0.0f), Quaternion.identity);
			}else{
				Instantiate(attackLD, new Vector2(0.0f,0.0f), Quaternion.identity);
			}
			if(Random.Range(0,2) == 0){
				Instantiate(attackRU, new Vector2(0.0f,0.0f), Quaternion.identity);
			}else{
				Instantiate(attackRD, new Vector2(0.0f,0.0f), Quaternion.identity);
			}
			yield return new WaitForSeconds(2.5f);

			if(Random.Range(0,2) == 0){
				Instantiate(attackL, new Vector2(0.0f,0.0f), Quaternion.identity);
			}else{
				Instantiate(attackR, new Vector2(0.0f,0.0f), Quaternion.identity);
			}
			if(Random.Range(0,2) == 0){
				Instantiate(attackLU, new Vector2(0.0f,0.0f), Quaternion.identity);
			}else{
				Instantiate(attackLD, new Vector2(0.0f,0.0f), Quaternion.identity);
			}
			if(Random.Range(0,2) == 0){
				Instantiate(attackRU, new Vector2(0.0f,0.0f), Quaternion.identity);
			}else{
				Instantiate(attackRD, new Vector2(0.0f,0.0f), Quaternion.identity);
			}
			yield return new WaitForSeconds(2.5f);
			
			if(Random.Range(0,2) == 0){
				Instantiate(attackL, new Vector2(0.0f,0.0f), Quaternion.identity);
			}else{
				Instantiate(attackR, new Vector2(0.0f,0.0f), Quaternion.identity);
			}
			if(Random.Range(0,2) == 0){
				Instantiate(attackLU, new Vector2(0.0f,0.0f), Quaternion.identity);
			}else{
				Instantiate(attackLD, new Vector2(0.0f,0.0f), Quaternion.identity);
			}
			if(Random.Range(0,2) == 0){
				Instantiate(attackRU, new Vector2(0.0f,0.0f), Quaternion.identity);
			}else{
				Instantiate(attackRD, new Vector2(0.0f,0.0f), Quaternion.identity);
			}
		}
	}
	
	//Boss Atatck
	void Attack(){
		// Counts toward setAttackTime; Update switches to Idle once it is reached.
		timer += Time.deltaTime;
		// Re-raised every frame so the end of an Invincible coroutine cannot open a damage window
		// mid-attack.
		invincibleMode = true;
		//Attack
		if(!doing){
			StartCoroutine(BossAttack());
		}
		//Put fire when get the damage		
		if(hit){
			hit = false;
			if(Random.Range(0,2) == 0){
				Instantiate(fire, new Vector2(-1.5f,3.5f), Quaternion.identity);
			}else{
				Instantiate(fire, new Vector2(1.5f,3.5f), Quaternion.identity);
			}
		}
	}
	
	//Boss Idle
	void Idle(){
		// Counts toward setIdleTime; Update returns to ClearArea once it is reached.
		timer += Time.deltaTime;
		//Particle
		protectedFireParticle.enableEmission = false;
		restParticle.enableEmission = true;
	}
	
	/// <summary>
	/// OnTriggerStay2D fires every frame of contact, so this blocks further damage for
	/// setInvincibleTime after each hit.
	/// </summary>
	IEnumerator Invincible(){
		invincibleMode = true;
		yield return new WaitForSeconds(setInvincibleTime);
		invincibleMode = false;
	}
	
	//Ensure DoTween is success
	IEnumerator FixedDoTween(){
		yield return new WaitForSeconds(setDoTweenFixTime);
		// Puts the scale back to 1 after the hit shake, which starts at the same moment and lasts
		// 0.3 seconds.
		transform.localScale = new Vector3(1.0f,1.0f,1.0f);
	}
	
	void OnTriggerStay2D(Collider2D obj){
		if(!invincibleMode){
			if(obj.gameObject.tag == "Player"){
				// Touching the player hurts the boss only while the player's shield is up.
				if(player.shield){
					Injured();
				}
			}else if(obj.gameObject.tag == "SkillDamage"){
				Injured();
			}else if(obj.gameObject.tag == "SkillDestroy"){
				Injured();
				// This is on top of Injured's single point, so a destroy skill removes 11 hp per
				// hit.
				setHp -= 10;
			}
		}
	}

	void Injured(){
		//Setting
		setHp--;
		PlayerCombo.combo++;
		if(player.name == "Player03(Clone)"){
			player.skillCollection = true;
		}
		transform.DOShakeScale(0.3f, 1.0f, 10, 90);
		Instantiate(hitParticle,transform.position,Quaternion.identity);
		FeedbackControl.shakeCamera = 1;
		MusicControl.seCall = 2;
		StartCoroutine(Invincible());
		StartCoroutine(FixedDoTween());
	}
	
	void Dead(){
		GameControl.score += score;
		FeedbackControl.scoreFeedback = true;
		diamond = Resources.Load<GameObject>("Item/Diamond");
		// Integer Random.Range excludes the upper bound, so a reward of 20 spawns between 15 and
		// 24 diamonds, and a result of zero or less spawns none.
		diamondReward = Random.Range(diamondReward-5, diamondReward+5);
		while(diamondReward > 0){
			Instantiate(diamond,transform.position,Quaternion.identity);
			diamondReward--;
		}
		Instantiate(deadParticle,transform.position,Quaternion.identity);
		MusicControl.seCall = 3;

		//Clear
		enemyLair.bossDead = true;
		// Slows the game to a quarter speed; the boss object itself is destroyed right after.
		Time.timeScale = 0.25f;

		GameControl.getTrophy = 4;
		GPSManager.Instance.UnlockAchievement("ACHIEVEMENT_ID_BOSS_04");
		ClearDestroy();
	}
	
	void ClearDestroy(){
		fire = null;
		gun = null;
		attackL = null;
		attackR = null;
		attackLU = null;
		attackLD = null;
		attackRU = null;
		attackRD = null;
		hitParticle = null;
		deadParticle = null;
		diamond = null;
		Destroy(gameObject);
	}
}
