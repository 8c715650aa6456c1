/*
 * A minion that sits shaking for setReadyTime seconds, is then launched hard toward the crystal,
 * and reacts differently before and after launch. Before launch shotMode is false, so only shield
 * or skill contact matters, and it dies through Dead for 1 point and a possible diamond. Once the
 * Shot coroutine sets shotMode, crystal, shield or skill contact make it explode through Explosion
 * for 2 points and no diamond. A shield hit in that phase also briefly freezes the player.
 * Update's global checks apply in both phases.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using DG.Tweening;

public class MinionAI05 : MonoBehaviour
{
    private Crystal crystal;
    private PlayerControl player;
    private Vector3 dir;
    private Vector3 move;
    private Rigidbody2D minionRigidbody2D;
    private bool shotMode;
    private GameObject diamond;
    private GameObject explosionParticle;
    private GameObject deadParticle;
    /// <summary>
    /// Assigned in the Inspector and destroyed at launch, so it only shows during the ready phase.
    /// </summary>
    public GameObject runReadyParticle;
    public float setMoveSpeed = 600;
    public float setReadyTime = 4;
    public float setFreezingTime = 0.1f;
    public string explosionParticlePath = "Particle/Enemy/Minion05Explosion";
    public string deadParticlePath = "Particle/Enemy/Minion05Dead";

    void Start()
    {
        crystal = GameObject.FindGameObjectWithTag("Crystal").GetComponent<Crystal>();
        player = GameObject.FindGameObjectWithTag("Player").GetComponent<PlayerControl>();
        minionRigidbody2D = GetComponent<Rigidbody2D>();
        explosionParticle = Resources.Load<GameObject>(explosionParticlePath);
        deadParticle = Resources.Load<GameObject>(deadParticlePath);
        transform.DOShakeScale(0.3f, 1, 10, 90);
        // The position shake runs for the same setReadyTime the Shot coroutine waits, so the
        // shaking ends as the minion launches.
        transform.DOShakePosition(setReadyTime, 0.5f, 50, 90, false);
        StartCoroutine(Shot());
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

    private IEnumerator Shot()
    {
        yield return new WaitForSeconds(setReadyTime);
        shotMode = true;
        // The direction is measured at launch time from the current position, not from where the
        // minion spawned.
        dir = crystal.transform.position - transform.position;
        dir.Normalize();
        // With the default 600, this one-off push is fifteen times the large minion's 40.
        move = dir * setMoveSpeed;
        minionRigidbody2D.AddForce(move);
        Destroy(runReadyParticle);
    }

    void OnTriggerEnter2D(Collider2D obj)
    {
        //射出モードならクリスタルもしくはプレイヤーと接触で爆発
        if (shotMode == true)
        {
            if (obj.gameObject.tag == "Crystal")
            {
                GameControl.crystalHP--;
                Explosion();
            }
            if (obj.gameObject.tag == "Player" && player.shield == true)
            {
                // Shield contact after launch freezes the player for setFreezingTime, 0.1 s by
                // default, and unlike skill contact it adds no combo.
                player.freezingTime = setFreezingTime;
                if (obj.name == "Player03(Clone)")
                {
                    obj.gameObject.GetComponent<PlayerControl>().skillCollection = true;
                }
                Explosion();
            }
            if (obj.gameObject.tag == "SkillDestroy" || obj.gameObject.tag == "SkillDamage")
            {
                PlayerCombo.combo++;
                Explosion();
            }
        }
        //射出モードでなければ死
        else
        {
            if (obj.gameObject.tag == "Player" && player.shield == true)
            {
                PlayerCombo.combo++;
                if (obj.name == "Player03(Clone)")
                {
                    player.skillCollection = true;
                }
                Dead();
            }
            if (obj.gameObject.tag == "SkillDestroy" || obj.gameObject.tag == "SkillDamage")
            {
                PlayerCombo.combo++;
                Dead();
            }
        }
    }

    //爆発
    private void Explosion()
    {
        // Worth 2 points against Dead's 1. It destroys the object directly, with no diamond roll.
        GameControl.score += 2;
        FeedbackControl.scoreFeedback = true;
        FeedbackControl.shakeCamera = 3;
        Instantiate(deadParticle, transform.position, Quaternion.identity);
        Instantiate(explosionParticle, transform.position, Quaternion.identity);
        MusicControl.seCall = 3;
        Destroy(gameObject);
    }

    //死
    private void Dead()
    {
        GameControl.score++;
        FeedbackControl.scoreFeedback = true;
        // Random.Range(0, 2) returns 0 or 1, so a diamond drops half the time when noDiamond is
        // off.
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
        explosionParticle = null;
        deadParticle = null;
        diamond = null;
        Destroy(gameObject);
    }
}
