/*
 * A slow minion that, when struck by the shielded player or a damaging skill, does not die at
 * once. It freezes in place, changes colour and explodes after setExplosionReady seconds. Injured
 * starts the ExplosionReady coroutine, which ends in Explosion. Crystal contact and SkillDestroy
 * contact instead end in Dead, which spawns a different particle and adds no score. All outcomes,
 * including the timer path in Update, finish in ClearDestroy.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using DG.Tweening;

public class MinionAI06 : MonoBehaviour
{
    private Crystal crystal;
    private PlayerControl player;
    private Vector3 dir;
    private Vector3 move;
    private Rigidbody2D minionRigidbody2D;
    private TweenColor tweenColor;
    private BoxCollider2D boxCollider2D;
    private GameObject diamond;
    private GameObject hitParticle;
    private GameObject deadParticle;
    private GameObject explosionParticle;
    public float setMoveSpeed = 20;
    public float setExplosionReady = 2;
    public string deadPath = "Particle/Enemy/Minion07Dead";
    public string explosionPath = "Particle/Enemy/Minion07Explosion";

    void Start()
    {
        crystal = GameObject.FindGameObjectWithTag("Crystal").GetComponent<Crystal>();
        player = GameObject.FindGameObjectWithTag("Player").GetComponent<PlayerControl>();
        minionRigidbody2D = GetComponent<Rigidbody2D>();
        dir = crystal.transform.position - transform.position;
        dir.Normalize();
        move = dir * setMoveSpeed;
        minionRigidbody2D.AddForce(move);
        // Cached so ExplosionReady can switch the colour tween on as the countdown starts.
        tweenColor = GetComponent<TweenColor>();
        boxCollider2D = GetComponent<BoxCollider2D>();
        hitParticle = Resources.Load<GameObject>("Particle/Hit");
        deadParticle = Resources.Load<GameObject>(deadPath);
        explosionParticle = Resources.Load<GameObject>(explosionPath);
        transform.DOShakeScale(0.3f, 1, 10, 90);
    }

    void Update()
    {
        if (GameControl.allMinionIsDead)
        {
            Dead();
        }
        if (GameControl.enemyTimer < 0)
        {
            ClearDestroy();
        }
    }

    void OnTriggerEnter2D(Collider2D obj)
    {
        if (obj.gameObject.tag == "Crystal")
        {
            GameControl.crystalHP--;
            Dead();
        }
        //ダメージ発生中ならプレイヤーもしくはスキルダメージ接触で爆発準備
        if (obj.gameObject.tag == "Player" && player.shield == true)
        {
            PlayerCombo.combo++;
            if (player.name == "Player03(Clone)")
            {
                player.skillCollection = true;
            }
            Injured();
        }
        // SkillDamage delays the death the same way shield contact does, while SkillDestroy below
        // kills outright.
        if (obj.gameObject.tag == "SkillDamage")
        {
            PlayerCombo.combo++;
            if (player.name == "Player03(Clone)")
            {
                player.skillCollection = true;
            }
            Injured();
        }
        //スキル破壊に接触で死
        if (obj.gameObject.tag == "SkillDestroy")
        {
            PlayerCombo.combo++;
            Dead();
        }
    }

    //爆発前
    private IEnumerator ExplosionReady()
    {
        // These steps run before the first yield, so they take effect inside the same Injured
        // call.
        tweenColor.enabled = true;
        // Disabling the collider stops further trigger calls, so a second hit cannot start another
        // countdown.
        boxCollider2D.enabled = false;
        // Zeroing the velocity holds the minion where it was hit for the whole countdown.
        minionRigidbody2D.velocity = Vector2.zero;
        // With the default 2, the explosion follows two seconds after the hit.
        yield return new WaitForSeconds(setExplosionReady);
        Explosion();
    }

    //攻撃を受けた時
    private void Injured()
    {
        transform.DOShakeScale(0.3f, 1, 10, 90);
        Instantiate(hitParticle, transform.position, Quaternion.identity);
        FeedbackControl.shakeCamera = 1;
        MusicControl.seCall = 2;
        StartCoroutine(ExplosionReady());
    }

    //爆発
    private void Explosion()
    {
        // Explosion is the scoring end: 2 points plus a 1 in 2 diamond chance.
        GameControl.score += 2;
        FeedbackControl.scoreFeedback = true;
        FeedbackControl.shakeCamera = 3;
        if (GameControl.noDiamond == false && Random.Range(0, 2) == 0)
        {
            diamond = Resources.Load<GameObject>("Item/Diamond");
            Instantiate(diamond, transform.position, Quaternion.identity);
        }
        Instantiate(explosionParticle, transform.position, Quaternion.identity);
        MusicControl.seCall = 3;
        ClearDestroy();
    }

    //死
    private void Dead()
    {
        // Unlike Explosion, Dead adds no score; it gives only shake, a possible diamond, the death
        // particle and sound.
        FeedbackControl.shakeCamera = 1;
        if (GameControl.noDiamond == false && Random.Range(0, 2) == 0)
        {
            diamond = Resources.Load<GameObject>("Item/Diamond");
            Instantiate(diamond, transform.position, Quaternion.identity);
        }
        Instantiate(deadParticle, transform.position, Quaternion.identity);
        MusicControl.seCall = 3;
        ClearDestroy();
    }

    private void ClearDestroy()
    {
        hitParticle = null;
        explosionParticle = null;
        deadParticle = null;
        diamond = null;
        Destroy(gameObject);
    }
}
