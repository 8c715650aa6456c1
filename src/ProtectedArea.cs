/*
 * Guard zone around a boss: while the player touches it, it spawns an expel effect, freezes the
 * player for setFreezingTime and moves them to setPosition. Then it switches itself off and spawns
 * a freezing effect at the player's new spot, so it stays inactive until other code turns it back
 * on.
 */
using UnityEngine;
using DG.Tweening;

public class ProtectedArea : MonoBehaviour {

	PlayerControl target;
	GameObject expelParticle;
	GameObject freezingParticle;

	//設定值：プレーヤー凍結時間
	public float setFreezingTime = 3;

	//設定値：移動先
	public Vector3 setPosition = new Vector3(0, -3, 0);

	//概念：噴射効果
	public string expelPath = "Particle/Enemy/Boss01/Boss01Expel";
	//概念：凍結効果
	public string freezingPath = "Particle/Enemy/Boss01/Boss01Freezing";

	void Start () {
		target = GameObject.FindGameObjectWithTag("Player").GetComponent <PlayerControl>();
		expelParticle = Resources.Load <GameObject>(expelPath);
		freezingParticle = Resources.Load <GameObject>(freezingPath);
	}

	void OnTriggerStay2D (Collider2D obj) {
		
		if (obj.gameObject.tag == "Player"){
			
			Instantiate(expelParticle, target.transform.position, Quaternion.identity); //噴出効果
			target.freezingTime = setFreezingTime; //動きを止める
			target.transform.position = setPosition; //設定値の位置移動

			if (target.transform.position == setPosition) {
				gameObject.SetActive (false);
				Instantiate(freezingParticle, obj.transform.position, Quaternion.identity); //移動后凍結効果
			}
		}
	}
}
