/*
 * A small minion pushed once toward the crystal, which dies on crystal, shielded-player or skill
 * contact. Start launches a coroutine that clears awakeInvincible after setAwakeInvincibleTime,
 * and until then shield contact is ignored. Dead adds score, may drop a diamond and sets the sound
 * cue before ClearDestroy destroys the object.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using DG.Tweening;

public class MinionAI04Small : MonoBehaviour
{
    private Crystal crystal;
    private PlayerControl player;
    private Vector3 dir;
    private Vector3 move;
    private Rigidbody2D minionRigidbody2D;
    private BoxCollider2D boxCollider2D;
    private GameObject diamond;
    private GameObject deadParticle;
    public float setMoveSpeed = 50;
    /// <summary>
    /// This flag only gates shield contact; crystal and skill contacts destroy the minion even
    /// while it is true.
    /// </summary>
    bool awakeInvincible = true;
    public float setAwakeInvincibleTime = 0.5f;

    void Start()
    {
        crystal = GameObject.FindGameObjectWithTag("Crystal").GetComponent<Crystal>();
        player = GameObject.FindGameObjectWithTag("Player").GetComponent<PlayerControl>();
        minionRigidbody2D = GetComponent<Rigidbody2D>();
        StartCoroutine(AwakeInvincible());
        dir = crystal.transform.position - transform.position;
        dir.Normalize();
        move = dir * setMoveSpeed;
        minionRigidbody2D.AddForce(move);
        deadParticle = Resources.Load<GameObject>("Particle/Enemy/Minion04SmallDead");
        transform.DOShakeScale(0.3f, 1, 10, 90);
    }

    IEnumerator AwakeInvincible()
    {
        // At the default 0.5, shield contact starts counting half a second after Start.
        yield return new WaitForSeconds(setAwakeInvincibleTime);
        awakeInvincible = false;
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
            // Costs the crystal 1 HP, where the large minion costs 4.
            GameControl.crystalHP--;
            Dead();
        }

        if (obj.gameObject.tag == "Player" && awakeInvincible == false && player.shield == true)
        {
            PlayerCombo.combo++;
            if (player.name == "Player03(Clone)")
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

    private void Dead()
    {
        GameControl.score++;
        FeedbackControl.scoreFeedback = true;
        // The integer Random.Range excludes its upper bound, so it returns 0 to 4. Values 0, 1 or
        // 2 give a 3 in 5 drop chance whenever noDiamond is off.
        if (GameControl.noDiamond == false && Random.Range(0, 5) <= 2)
        {
            diamond = Resources.Load<GameObject>("Item/Diamond");
            Instantiate(diamond, transform.position, Quaternion.identity);
        }
        Instantiate(deadParticle, transform.position, Quaternion.identity);
        // Sound cue 3 here, against 2 for the large minion's death.
        MusicControl.seCall = 3;
        ClearDestroy();
    }

    private void ClearDestroy()
    {
        deadParticle = null;
        diamond = null;
        Destroy(gameObject);
    }
}
