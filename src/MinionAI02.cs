/*
 * Spawns a minion that shakes in place for setReadyTime, then launches itself at where the player
 * stood at that moment. Before launch, a shielded player can destroy it for combo and a chance at
 * a diamond. After launch, touching the player freezes them, resets the combo and destroys the
 * minion. Skills, walls and the crystal also destroy it, and every death adds one point.
 */
using UnityEngine;
using System.Collections;
using DG.Tweening;

public class MinionAI02 : MonoBehaviour {
	private PlayerControl player;
	bool shotMode;
	Vector3 dir;
	Vector3 move;
	public float setMoveSpeed = 350.0f;
	public float setReadyTime = 1.0f;
	public float setFreezingTime = 1.5f;
	Rigidbody2D minionRigidbody2D;
	GameObject diamond;
	public GameObject runReadyParticle;
	GameObject freezingParticle;
	public string freezingPath = "Particle/Enemy/Minion02Freezing";
	public string deadPath = "Particle/Enemy/Minion02Dead";
	GameObject deadParticle;
	public bool isBoss03;

	void Start () {
		//Initialization
		player = GameObject.FindGameObjectWithTag("Player").GetComponent<PlayerControl>();
		if (PlayerPrefs.GetInt("CurrentPlayer") == 3){
			// For this character the freeze is 30% shorter, so the default 1.5 seconds becomes
			// 1.05.
			setFreezingTime = setFreezingTime * 0.7f;
		}
		minionRigidbody2D = GetComponent<Rigidbody2D>();
		freezingParticle = Resources.Load<GameObject>(freezingPath);
		deadParticle = Resources.Load<GameObject>(deadPath);
		transform.DOShakeScale(0.3f, 1.0f, 10, 90);
		// The shake runs for setReadyTime, matching the wait in Shot, so it stops as the launch
		// begins.
		transform.DOShakePosition(setReadyTime, 0.5f, 50, 90, false);
		StartCoroutine(Shot());
	}
	
	void Update () {
		if(GameControl.allMinionIsDead){
			Dead();
		}

		if(GameControl.enemyTimer < 0){
			ClearDestroy();
		}
	}
	
	//Shot the player when stop in some seconds
	IEnumerator Shot(){
		yield return new WaitForSeconds(setReadyTime);
		shotMode = true;
		// Aims at the player's position at launch; the minion does not follow the player
		// afterwards.
		dir = player.transform.position - transform.position;
		dir.Normalize();
		move = dir * setMoveSpeed;	
		minionRigidbody2D.AddForce(move);
		Destroy(runReadyParticle);
	}
	
	void OnTriggerEnter2D(Collider2D obj){
		if(obj.gameObject.tag == "Player"){
			// Once launched, contact hurts the player whatever their shield state.
			if(shotMode){
				player.freezingTime = setFreezingTime;
				PlayerCombo.combo = 0;
				FeedbackControl.shakeCamera = 2;
				Instantiate(freezingParticle,obj.transform.position,Quaternion.identity);
				Dead();
			}else{
				if(player.shield){
					PlayerCombo.combo++;
					if(player.name == "Player03(Clone)"){
						player.skillCollection = true;
					}
					// Range(0,2) gives 0 or 1, so this is an even chance, and it applies only to
					// this shield kill, not to other deaths.
					if(!GameControl.noDiamond && Random.Range(0,2) == 0){
						diamond = Resources.Load<GameObject>("Item/Diamond");
						Instantiate(diamond,transform.position,Quaternion.identity);
					}
					Dead();
				}
			}
		}
		if(obj.gameObject.tag == "SkillDestroy" || obj.gameObject.tag == "SkillDamage"){
			PlayerCombo.combo++;
			Dead();
		}
		if(obj.gameObject.tag == "Wall" || obj.gameObject.tag == "Crystal"){
			Dead();
		}
	}
	
	void Dead(){
		GameControl.score++;
		FeedbackControl.scoreFeedback = true;
		FeedbackControl.shakeCamera = 2;
		Instantiate(deadParticle,transform.position,Quaternion.identity);
		MusicControl.seCall = 3;

		ClearDestroy();
	}
	
	void ClearDestroy(){
		freezingParticle = null;
		deadParticle = null;
		diamond = null;
		Destroy(gameObject);
	}
}
