/*
 * Drives one boss projectile: on start it finds the crystal and the player, shakes its scale and,
 * after a ready delay, pushes itself once toward the crystal. A trigger hit on the crystal costs
 * crystal HP; a hit on a shielded player or a skill collider raises the combo instead. Each of
 * these ends in Dead, which scores one point and plays effects. When the shared enemy timer runs
 * out, the projectile is removed without scoring.
 */
using UnityEngine;
using System.Collections;
using DG.Tweening;

public class Boss01Attack : MonoBehaviour {

	//クリスタルタグ
	Crystal crystal;
	//プレーヤータグ
	PlayerControl player;
	//箭移動方向
	Vector3 dir;
	//移動力
	Vector3 move;
	//箭Rigidbody2D
	Rigidbody2D minionRigidbody2D;
	//消失効果
	GameObject deadParticle;

	//効果：発射準備
	public GameObject runReadyParticle;
	//設定值：移動スピード
	public float setMoveSpeed = 1.5f;
	//設定值：発射準備時間
	public float setReadyTime = 1.5f;

	void Start () {
		
		//タグ設定
		crystal = GameObject.FindGameObjectWithTag ("Crystal").GetComponent <Crystal>();
		player = GameObject.FindGameObjectWithTag ("Player").GetComponent <PlayerControl>();
		//コンポーネント
		minionRigidbody2D = gameObject.GetComponent <Rigidbody2D>();
		//消失効果用意
		deadParticle = Resources.Load <GameObject>("Particle/Enemy/Boss01/Boss01AttackDead");
		//出現時の揺れ効果
		transform.DOShakeScale(0.3f, 1f, 10, 90);

		StartCoroutine(Shot());
	}

	void Update () {
		
		//時間切れ時削除
		if (GameControl.enemyTimer < 0) {
			ClearDestroy();
		}
	}

	IEnumerator Shot() {

		yield return new WaitForSeconds(setReadyTime); //発射準備

		// The direction is taken once, after the wait, so the projectile does not follow a crystal
		// that moves later.
		dir = crystal.transform.position - transform.position;
		dir.Normalize();
		move = dir * setMoveSpeed;

		//発射
		minionRigidbody2D.AddForce(move, ForceMode2D.Force);
		//発射準備効果除去
		Destroy (runReadyParticle);
	}

	//判定
	void OnTriggerEnter2D (Collider2D obj) {

		if (obj.gameObject.tag == "Crystal") {
			GameControl.crystalHP --;
			Dead();
		}

		if (obj.gameObject.tag == "Player" && player.shield) {
			PlayerCombo.combo ++;
			if (player.name == "Player03(Clone)") {
				player.skillCollection = true;
			}
			Dead();
		}

		if (obj.gameObject.tag == "SkillDestroy" || obj.gameObject.tag == "SkillDamage") {
			PlayerCombo.combo ++;
			Dead();
		}
	}

	void Dead() {
		
		GameControl.score ++;
		FeedbackControl.scoreFeedback = true;
		Instantiate (deadParticle, transform.position, Quaternion.identity);
		MusicControl.seCall = 3;

		ClearDestroy();
	}

	void ClearDestroy() {
		
		deadParticle = null;
		Destroy (gameObject);
	}
}
