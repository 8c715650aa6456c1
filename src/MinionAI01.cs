/*
 * Spawns a minion that is pushed once toward the crystal and dies on reaching it, which costs one
 * crystal hit point. It also dies on contact with a shielded player or a skill object. Any death
 * adds one point, may drop a diamond, calls for a rune and plays effects. The all-minions flag
 * kills it the same way, while a negative enemy timer removes it without reward.
 */
using UnityEngine;
using DG.Tweening;

public class MinionAI01 : MonoBehaviour {
	private Crystal crystal;
	private PlayerControl player;
	Vector3 dir;
	Vector3 move;
	public float setMoveSpeed = 75.0f;
	Rigidbody2D minionRigidbody2D;
	GameObject diamond;
	GameObject deadParticle;

	void Start () {
		//Initialization
		crystal = GameObject.FindGameObjectWithTag("Crystal").GetComponent<Crystal>();
		player = GameObject.FindGameObjectWithTag("Player").GetComponent<PlayerControl>();
		minionRigidbody2D = GetComponent<Rigidbody2D>();
		dir = crystal.transform.position - transform.position;
		dir.Normalize();
		move = dir * setMoveSpeed;	
		// A single push at spawn; after this the rigidbody carries the minion with no further
		// steering.
		minionRigidbody2D.AddForce(move);
		deadParticle = Resources.Load<GameObject>("Particle/Enemy/Minion01Dead");
		transform.DOShakeScale(0.3f, 1.0f, 10, 90);
	}

	void Update () {
		if(GameControl.allMinionIsDead){
			Dead();
		}

		if(GameControl.enemyTimer < 0){
			ClearDestroy();
		}
	}
	
	void OnTriggerEnter2D(Collider2D obj){
		if(obj.gameObject.tag == "Crystal"){
			GameControl.crystalHP--;
			Dead();
		}
		if(obj.gameObject.tag == "Player"){
			if(player.shield){
				PlayerCombo.combo++;
				if(player.name == "Player03(Clone)"){
					player.skillCollection = true;
				}
				Dead();
			}
		}
		if(obj.gameObject.tag == "SkillDestroy" || obj.gameObject.tag == "SkillDamage"){
			PlayerCombo.combo++;
			Dead();
		}
	}

	void Dead(){	
		GameControl.score++;
		FeedbackControl.scoreFeedback = true;
		// Random.Range(0,3) yields 0, 1 or 2, so a diamond drops two times in three unless
		// diamonds are disabled.
		if(!GameControl.noDiamond && Random.Range(0,3) <= 1){
			diamond = Resources.Load<GameObject>("Item/Diamond");
			Instantiate(diamond,transform.position,Quaternion.identity);
		}
		GameControl.CallRune(transform.position);
		Instantiate(deadParticle,transform.position,Quaternion.identity);
		MusicControl.seCall = 3;

		ClearDestroy();
	}
	
	void ClearDestroy(){
		deadParticle = null;
		diamond = null;
		Destroy(gameObject);
	}
}
