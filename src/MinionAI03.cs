/*
 * Drives a multi-hit enemy that either drifts toward the crystal as a minion or, with isBoss set,
 * stays pinned at the top centre as a boss. Trigger contact with a shielded player or skills deals
 * damage, followed by a short invincible window. Reaching the crystal costs one crystal hit point
 * and kills the enemy at once. Death pays score fixed at spawn plus diamonds; as a boss it also
 * flags the lair, slows time and grants the trophy.
 */
using UnityEngine;
using System.Collections;
using DG.Tweening;

public class MinionAI03 : MonoBehaviour {
	private PlayerControl player;
	private Crystal crystal;
	Vector3 dir;
	Vector3 move;
	public float setMoveSpeed = 35.0f;
	public float setHp = 4;
	int score;
	Rigidbody2D minionRigidbody2D;
	bool invincibleMode;
	public float setInvincibleTime = 0.25f;
	public float setDoTweenFixTime = 0.3f;
	public bool isBoss;
	private EnemyLair enemyLair;
	public int diamondReward;
	GameObject diamond;
	GameObject hitParticle;
	GameObject deadParticle;
	public string deadParticlePath = "Particle/Enemy/Minion03Dead";

	void Start () {
		//Initialization
		crystal = GameObject.FindGameObjectWithTag("Crystal").GetComponent<Crystal>();
		player = GameObject.FindGameObjectWithTag("Player").GetComponent<PlayerControl>();
		// Half the starting hp, truncated, taken before the reduction below: the default 4 hp
		// gives 2 points and, for character 4, only 3 hp to take.
		score = (int)(setHp * 0.5f);

		if (PlayerPrefs.GetInt("CurrentPlayer") == 4){
			setHp *= 0.75f;
		}

		// The boss variant gets no push and is held in place by Update instead.
		if(isBoss){
			enemyLair = GameObject.FindGameObjectWithTag("MainCamera").GetComponent<EnemyLair>();
		}else{
			minionRigidbody2D = GetComponent<Rigidbody2D>();
			dir = crystal.transform.position - transform.position;
			dir.Normalize();
			move = dir * setMoveSpeed;	
			minionRigidbody2D.AddForce(move);
		}

		hitParticle = Resources.Load<GameObject>("Particle/Hit");
		deadParticle = Resources.Load<GameObject>(deadParticlePath);
		transform.DOShakeScale(0.3f, 1.0f, 10, 90);
	}
	
	void Update () {
		//Check Hp
		if(setHp <= 0){
			Dead();
		}else if(GameControl.allMinionIsDead){
			Dead();
		}

		if(GameControl.enemyTimer < 0){
			ClearDestroy();
		}

		//Keep Boss in the middle 
		if(isBoss){
			transform.position = new Vector2(0,3.5f);
		}
	}
	
	//Invincible when boss be injured
	IEnumerator Invincible(){
		invincibleMode = true;
		yield return new WaitForSeconds(setInvincibleTime);
		invincibleMode = false;
	}
	
	//Ensure DoTween is success
	IEnumerator FixedDoTween(){
		yield return new WaitForSeconds(setDoTweenFixTime);
		transform.localScale = new Vector3(0.8f,0.8f,1.0f);
	}
	
	void OnTriggerStay2D(Collider2D obj){
		// Checked before and regardless of invincibility, so crystal contact ends this enemy even
		// during an invincible window.
		if(obj.gameObject.tag == "Crystal"){
			GameControl.crystalHP--;
			Dead();
		}
		if(!invincibleMode){
			if(obj.gameObject.tag == "Player"){
				if(player.shield){
					Injured();
				}
			}else if(obj.gameObject.tag == "SkillDamage"){
				Injured();
			}else if(obj.gameObject.tag == "SkillDestroy"){
				Injured();
				// This adds to Injured's one point, so a destroy skill takes 11 hp and kills the
				// default 4-hp enemy in one hit.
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
	
	//Dead
	void Dead(){
		GameControl.score += score;
		FeedbackControl.scoreFeedback = true;
		diamond = Resources.Load<GameObject>("Item/Diamond");
		//The boss will create a lot of gems
		if(isBoss){
			// Random.Range excludes the upper bound, so a reward of 10 becomes 5 to 14 diamonds;
			// the boss ignores the noDiamond flag.
			diamondReward = Random.Range(diamondReward-5, diamondReward+5);
			while(diamondReward > 0){
				Instantiate(diamond,transform.position,Quaternion.identity);
				diamondReward--;
			}
		}else{
			if(!GameControl.noDiamond){
				// A regular enemy drops its full diamondReward with no randomness.
				while(diamondReward > 0){
					Instantiate(diamond,transform.position,Quaternion.identity);
					diamondReward--;
				}
			}
		}
		Instantiate(deadParticle,transform.position,Quaternion.identity);
		FeedbackControl.shakeCamera = 1;
		MusicControl.seCall = 3;
		
		//Clear if it is a boss
		if(isBoss){
			enemyLair.bossDead = true;
			Time.timeScale = 0.25f;
			GameControl.getTrophy = 2;
			GPSManager.Instance.UnlockAchievement("ACHIEVEMENT_ID_BOSS_02");
		}
		ClearDestroy();
	}
	
	void ClearDestroy(){
		hitParticle = null;
		deadParticle = null;
		diamond = null;
		Destroy(gameObject);
	}
}
