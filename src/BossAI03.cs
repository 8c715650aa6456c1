/*
 * Boss with the same three-state loop as BossAI01, but its attack is two lasting effects, fire and
 * ice, that are respawned at the boss whenever either is missing during the seven-second Attack
 * state. ClearArea also raises a protective wall, which Idle lowers while the boss rests. Damage,
 * hit invincibility, scoring and diamond drops follow BossAI01, and every removal also destroys
 * destroyObj.
 */
using UnityEngine;
using System.Collections;
using DG.Tweening;

public class BossAI03 : MonoBehaviour {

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
	//背景付き保護壁
	public GameObject protectedWall;

	//攻撃エフェクト(親)
	GameObject attack01;
	GameObject attack02;
	//攻撃エフェクト(クローン)(親)
	GameObject attack01Temp;
	GameObject attack02Temp;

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

	//ボスと一緒に削除するオブジェクト
	public GameObject destroyObj;

	//設定值：攻撃時間
	public float setAttackTime = 7;
	//設定值：休止時間
	public float setIdleTime = 7.5f;

	//撃破時の得点
	int score;
	//設定值：血量
	public float setHp = 80;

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
			// Score keeps the full 80 even when HP is cut to 60 here.
			setHp *= 0.75f;
		}

		//攻撃エフェクト（親）用意
		attack01 = Resources.Load <GameObject>("Particle/Enemy/Boss03/Boss03AttackFire");
		attack02 = Resources.Load <GameObject>("Particle/Enemy/Boss03/Boss03AttackIce");
		//ヒットエフェクト用意
		hitParticle = Resources.Load <GameObject>("Particle/Hit");
		//消失効果用意
		deadParticle = Resources.Load <GameObject>("Particle/Enemy/Boss03/Boss03Dead");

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

				if (timer >= setAttackTime) {
					timer = 0;
					// Invincibility is cleared only on leaving Attack, so Idle stays open to
					// damage apart from the short windows after hits.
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
	}

	//狀態 (1) 保護領域再表示
	void ClearArea () {

		//状態（1）保護領域表示
		protectedArea.SetActive(true);
		//状態（1）保護壁表示
		protectedWall.SetActive(true);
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

		//攻撃エフェクト常在
		if(attack01Temp == null){
			// This runs every Attack frame, so a destroyed effect is replaced at the boss's
			// current position on the next frame.
			attack01Temp = Instantiate (attack01, transform.position, Quaternion.identity) as GameObject;
		}
		if(attack02Temp == null){
			attack02Temp = Instantiate (attack02, transform.position, Quaternion.identity) as GameObject;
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

		//状態（3）保護壁を非表示
		protectedWall.SetActive(false);
		//状態（3）ボス保護領域を消火
		protectedFireParticle.enableEmission = false;
		//状態（3）ボス保護領域は休止
		restParticle.enableEmission = true;
	}

	//無敵モード
	IEnumerator Invincible () {

		invincibleMode = true;
		yield return new WaitForSeconds(setInvincibleTime);
		invincibleMode = false;
	}

	//DOトゥイーン（ドトウイーン）修正
	IEnumerator FixedDoTween () {
		
		yield return new WaitForSeconds(setDoTweenFixTime);
		// Resets scale after the 0.3 s hit shake, so overlapping shakes end at unit size.
		transform.localScale = new Vector3(1, 1, 1);
	}

	//判定
	void OnTriggerStay2D (Collider2D obj) {

		//無敵モード
		if (!invincibleMode) {

			// While touching, this runs each physics step; the window started by Injured keeps one
			// contact from draining HP every step.
			if (obj.gameObject.tag == "Player" && player.shield) { //プレーヤー側のスキルによるダメージ
				Injured();
			}

			if (obj.gameObject.tag == "SkillDamage") {Injured();}

			else if (obj.gameObject.tag == "SkillDestroy") { //プレーヤー側スキルによるダメージ
				Injured();
				// SkillDestroy takes 11 HP per hit: 1 in Injured and 10 here.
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
		// The int Range leaves out the top: a reward of 10 gives 5 to 14 diamonds, and a draw of
		// zero or less gives none.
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

		//トロフィー 3
		GameControl.getTrophy = 3;
		GPSManager.Instance.UnlockAchievement ("YOUR_ACHIEVEMENT_ID_BOSS03");

		//削除
		ClearDestroy();
	}

	void ClearDestroy() {

		attack01 = null;
		attack02 = null;
		hitParticle = null;
		deadParticle = null;

		diamond = null;
		Destroy (gameObject);
		// destroyObj goes with the boss, also on time-out, where no score or diamonds are given.
		Destroy (destroyObj);
	}
}
