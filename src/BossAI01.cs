/*
 * Boss that cycles through three states: ClearArea shows the protected area and lights its fire
 * for one frame, Attack stays invincible while throwing five projectiles, and Idle rests with
 * invincibility off. Only then, or between hits, can shielded-player or skill triggers hurt it,
 * and each hit opens a short invincibility window. At zero HP it scores, drops diamonds, slows
 * time and unlocks an achievement; on enemy time-out it simply disappears.
 */
using UnityEngine;
using System.Collections;
using DG.Tweening;

public class BossAI01 : MonoBehaviour {

	//ボス状態
	enum StateType {Idle, ClearArea, Attack}
	StateType State;

	//時間変数
	float timer;

	//ターゲットタグ
	PlayerControl player;
	//スポーンタグ
	EnemyLair enemyLair;

	//背景付き保護領域
	public GameObject protectedArea;

	//攻撃エフェクト(親)
	GameObject attack;
	//攻撃エフェクト(クローン)
	GameObject attackTemp01;
	GameObject attackTemp02;
	GameObject attackTemp03;
	GameObject attackTemp04;
	GameObject attackTemp05;
	//攻撃エフェクトの移動先（生成時に決定）
	Vector2 target01, target02, target03, target04, target05;

	//ダイヤモンド報酬数
	public int diamondReward;
	//ダイヤモンド
	GameObject diamond;

	//ヒットエフェクト
	GameObject hitParticle;
	//消失効果
	GameObject deadParticle;

	//概念：ボス保護領域炎効果
	public ParticleSystem protectedFireParticle;
	//概念：ボス保護領域休止効果
	public ParticleSystem restParticle;

	//設定值：攻撃時間
	public float setAttackTime = 3;
	//設定值：休止時間
	public float setIdleTime = 7.5f;

	//撃破時の得点
	int score;
	//設定值：血量
	public float setHp = 50;

	//無敵モード
	bool invincibleMode = true;
	//設定值：無敵時間
	public float setInvincibleTime = 0.24f;

	//設定值：DOトゥイーン（ドトウイーン）修正時間
	public float setDoTweenFixTime = 0.3f;


	void Start () {
		
		//ターゲットタグ設定
		player = GameObject.FindGameObjectWithTag ("Player").GetComponent <PlayerControl>();
		//スポーンタグ設定
		enemyLair = GameObject.FindGameObjectWithTag ("MainCamera").GetComponent <EnemyLair>();

		//撃破時の得点
		score = (int)setHp;

		//プレーヤーがプレーヤー 4の場合、ボスの血量は 75％
		if (PlayerPrefs.GetInt("CurrentPlayer") == 4) {
			// Score was already taken from the full HP, so a weakened boss still pays in full: 50
			// HP gives 50 points but only 37.5 HP to remove.
			setHp *= 0.75f;
		}

		//攻撃エフェクト（親）用意
		attack = Resources.Load <GameObject>("Particle/Enemy/Boss01/Boss01Attack");
		//ヒットエフェクト用意
		hitParticle = Resources.Load <GameObject>("Particle/Hit");
		//消失効果用意
		deadParticle = Resources.Load <GameObject>("Particle/Enemy/Boss01/Boss01Dead");

		//出現時の揺れ効果
		transform.DOShakeScale(0.3f, 1f, 10, 90);

		State = StateType.ClearArea;
	}

	void Update () {

		switch (State) {
			case StateType.ClearArea:

				ClearArea ();
				State = StateType.Attack;
				break;

			case StateType.Attack:

				// Leaving Attack is where the state machine clears invincibility, and the
				// repeating camera shake started in Attack stops here.
				if (timer >= setAttackTime) {
					timer = 0;
					CancelInvoke ("Shake");
					invincibleMode = false;
					State = StateType.Idle;
				} else {
					Attack ();
				}
				break;

			case StateType.Idle:

				if (timer >= setIdleTime) {
					timer = 0;
					State = StateType.ClearArea;
				} else {
					Idle ();
				}
				break;
		}


		//血量が 0 以下、消失処理
		if (setHp <= 0) {
			Dead();
		}

		//時間切れ時削除
		if (GameControl.enemyTimer < 0) {
			ClearDestroy ();
		}

		//ボスが動かないこと、固定位置保証
		transform.position = new Vector2 (0, 4f);
	}

	//狀態 (1) 保護領域再表示
	void ClearArea () {

		//状態（1）保護領域表示
		protectedArea.SetActive(true);
		//状態（1）ボスは無敵
		invincibleMode = true;

		//状態（1）ボス保護領域を点火
		protectedFireParticle.enableEmission = true;
		//状態（1）ボス保護領域は休止できてない
		restParticle.enableEmission = false;
	}

	//狀態 (2) 攻撃をする
	void Attack () {

		//状態（2）攻撃時間定数加算
		timer += Time.deltaTime;

		//状態（2）ボス無敵
		invincibleMode = true;

		//0.25 秒ごとに攻撃エフェクトを生成し、ランダムな座標へ移動
		if (timer >=1 && Time.timeScale != 0) {

			// A clone and its random target (x from -2.4 to 2.4, y from 0.5 to 3) are made only
			// when the slot is empty; Unity reports a destroyed clone as null, so a clone still
			// alive from an earlier attack is moved again.
			if(attackTemp01 == null){
			attackTemp01 = Instantiate (attack, transform.position, Quaternion.identity) as GameObject;
			target01 = new Vector2 (Random.Range (-2.4f, 2.4f), Random.Range (0.5f, 3.0f));
			}
			// Lerp clamps its factor to 0..1, so (timer - 1) * 4 carries the clone from the boss
			// to its target in 0.25 s: halfway at 1.125, and on target from 1.25 on.
			attackTemp01.transform.position = new Vector2 (Mathf.Lerp (transform.position.x, target01.x, (timer - 1) * 4), Mathf.Lerp (transform.position.y, target01.y, (timer - 1) * 4));

			//攻撃中はカメラ振動
			if (!IsInvoking ("Shake")) {
				// Started once per attack, so the camera is nudged every 0.25 s from the first
				// throw until setAttackTime.
				InvokeRepeating ("Shake", 0, 0.25f);
			}
		}

		// Slots 2 to 5 repeat this, each 0.25 s later, so all five have landed by 2.25 s.
		if (timer >= 1.25 && Time.timeScale != 0) {

			if(attackTemp02 == null){
			attackTemp02 = Instantiate (attack, transform.position, Quaternion.identity) as GameObject;
			target02 = new Vector2 (Random.Range (-2.4f, 2.4f), Random.Range (0.5f, 3.0f));
			}
			attackTemp02.transform.position = new Vector2 (Mathf.Lerp (transform.position.x, target02.x, (timer - 1.25f) * 4), Mathf.Lerp (transform.position.y, target02.y, (timer - 1.25f) * 4));
		}
		if (timer >= 1.5 && Time.timeScale != 0) {

			if(attackTemp03 == null){
			attackTemp03 = Instantiate (attack, transform.position, Quaternion.identity) as GameObject;
			target03 = new Vector2 (Random.Range (-2.4f, 2.4f), Random.Range (0.5f, 3.0f));
			}
			attackTemp03.transform.position = new Vector2 (Mathf.Lerp (transform.position.x, target03.x, (timer - 1.5f) * 4), Mathf.Lerp (transform.position.y, target03.y, (timer - 1.5f) * 4));
		}

		if (timer >= 1.75 && Time.timeScale != 0) {

			if(attackTemp04 == null){
			attackTemp04 = Instantiate (attack, transform.position, Quaternion.identity) as GameObject;
			target04 = new Vector2 (Random.Range (-2.4f, 2.4f), Random.Range (0.5f, 3.0f));
			}
			attackTemp04.transform.position = new Vector2 (Mathf.Lerp (transform.position.x, target04.x, (timer - 1.75f) * 4), Mathf.Lerp (transform.position.y, target04.y, (timer - 1.75f) * 4));
		}
		if (timer >= 2 && Time.timeScale != 0) {

			if(attackTemp05 == null){
			attackTemp05 = Instantiate (attack, transform.position, Quaternion.identity) as GameObject;
			target05 = new Vector2 (Random.Range (-2.4f, 2.4f), Random.Range (0.5f, 3.0f));
			}
			attackTemp05.transform.position = new Vector2 (Mathf.Lerp (transform.position.x, target05.x, (timer - 2f) * 4), Mathf.Lerp (transform.position.y, target05.y, (timer - 2) * 4));
		}
	}

	//カメラの抖動
	void Shake () {
		FeedbackControl.shakeCamera = 1;
	}

	//状態（3）休止
	void Idle () {

		//状態（3）休止時間定数加算
		timer += Time.deltaTime;

		//状態（3）ボス保護領域を消火
		protectedFireParticle.enableEmission = false;
		//状態（3）ボス保護領域は休止
		restParticle.enableEmission = true;
	}

	//無敵モード
	IEnumerator Invincible () {
		
		invincibleMode = true;
		// WaitForSeconds uses scaled time, so this window lasts longer while timeScale is lowered.
		yield return new WaitForSeconds(setInvincibleTime);
		invincibleMode = false;
	}

	//DOトゥイーン（ドトウイーン）修正
	IEnumerator FixedDoTween () {
		
		yield return new WaitForSeconds(setDoTweenFixTime);
		// Restores unit scale after the 0.3 s hit shake, so overlapping shakes from rapid hits end
		// at normal size.
		transform.localScale = new Vector3(1, 1, 1);
	}

	//判定
	void OnTriggerStay2D (Collider2D obj) {

		//無敵モード
		if (!invincibleMode) {
			
			// Stay fires every physics step while touching, and the window opened by Injured is
			// what spaces out repeat hits.
			if (obj.gameObject.tag == "Player" && player.shield) { //プレーヤー側のスキルによるダメージ
				Injured();
			}

			if (obj.gameObject.tag == "SkillDamage") {Injured();}

			else if (obj.gameObject.tag == "SkillDestroy") { //プレーヤー側スキルによるダメージ
				Injured();
				// A SkillDestroy hit costs 11 HP in total: 1 in Injured plus these 10.
				setHp -= 10; //一気に血量減少
			}
		}
	}

	//傷
	void Injured () {

		setHp--;

		//コンボ加算
		PlayerCombo.combo ++;

		//プレーヤ_3
		if (player.name == "Player03(Clone)") {
			player.skillCollection = true;
		}

		//被弾時の揺れ効果
		transform.DOShakeScale(0.3f, 1f, 10, 90);
		Instantiate (hitParticle, transform.position, Quaternion.identity);
		FeedbackControl.shakeCamera = 1;
		MusicControl.seCall = 2;

		StartCoroutine (Invincible());
		StartCoroutine (FixedDoTween());
	}

	//消失
	void Dead() {

		//加点
		GameControl.score += score;
		FeedbackControl.scoreFeedback = true;

		diamond = Resources.Load <GameObject> ("Item/Diamond");
		// The int Range leaves out its maximum: a reward of 20 becomes 15 to 24 diamonds, and a
		// draw of zero or less spawns none.
		diamondReward = Random.Range (diamondReward - 5, diamondReward + 5);
		while (diamondReward > 0) {
			Instantiate (diamond, transform.position, Quaternion.identity);
			diamondReward--;
		}

		//消失効果発動
		Instantiate (deadParticle, transform.position, Quaternion.identity);
		MusicControl.seCall = 3;
		enemyLair.bossDead = true;
		// Sets quarter-speed slow motion on death; this class does not set it back.
		Time.timeScale = 0.25f;

		//トロフィー 1
		GameControl.getTrophy = 1;
		GPSManager.Instance.UnlockAchievement ("YOUR_ACHIEVEMENT_ID_BOSS01");

		//削除
		ClearDestroy();
	}

	void ClearDestroy() {

		attack = null;
		hitParticle = null;
		deadParticle = null;

		diamond = null;
		Destroy (gameObject);
	}
}
