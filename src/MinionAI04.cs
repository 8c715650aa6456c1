/*
 * A large minion that gets one push toward the crystal. When it dies by any route other than the
 * round timer, it splits into three small minions loaded from Resources. Start caches the crystal,
 * the player, the body and the prefabs before giving that single push, so afterwards the body
 * moves under its own physics. Trigger contacts and the global GameControl flags polled in Update
 * all lead to Dead or ClearDestroy. Dead reports score, feedback and sound through static fields
 * before ClearDestroy removes the object.
 */
using UnityEngine;
using DG.Tweening;

public class MinionAI04 : MonoBehaviour
{
    private Crystal crystal;
    private PlayerControl player;
    private Vector3 dir;
    private Vector3 move;
    private Rigidbody2D minionRigidbody2D;
    private GameObject minion04Small;
    private GameObject deadParticle;
    public float setMoveSpeed = 40;
    public float setSplitRange = 1;

    void Start()
    {
        crystal = GameObject.FindGameObjectWithTag("Crystal").GetComponent<Crystal>();
        player = GameObject.FindGameObjectWithTag("Player").GetComponent<PlayerControl>();
        minionRigidbody2D = GetComponent<Rigidbody2D>();
        minion04Small = Resources.Load<GameObject>("Enemy/Minion04(Small)");
        dir = crystal.transform.position - transform.position;
        dir.Normalize();
        // Normalising first makes the push the same size, setMoveSpeed, however far the spawn
        // point is from the crystal.
        move = dir * setMoveSpeed;
        // The force is added once here and never again, so the minion does not steer if it is
        // knocked off course.
        minionRigidbody2D.AddForce(move);
        deadParticle = Resources.Load<GameObject>("Particle/Enemy/Minion04Dead");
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
            // Reaching the crystal costs it 4 HP, and the minion still splits afterwards because
            // Dead does the splitting.
            GameControl.crystalHP -= 4;
            Dead();
        }
        // Touching the player only counts while the shield is up; without it the contact is
        // ignored.
        if (obj.gameObject.tag == "Player" && player.shield == true)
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
        Instantiate(deadParticle, transform.position, Quaternion.identity);
        FeedbackControl.shakeCamera = 1;
        MusicControl.seCall = 2;
        // Each child lands at an x within setSplitRange either side and a y between 0.3 and
        // setSplitRange above. At (2, 3) with range 1, that is x from 1 to 3 and y from 3.3 to 4.
        Instantiate(minion04Small, new Vector2(Random.Range(transform.position.x - setSplitRange, transform.position.x + setSplitRange), Random.Range(transform.position.y + 0.3f, transform.position.y + setSplitRange)), Quaternion.identity);
        Instantiate(minion04Small, new Vector2(Random.Range(transform.position.x - setSplitRange, transform.position.x + setSplitRange), Random.Range(transform.position.y + 0.3f, transform.position.y + setSplitRange)), Quaternion.identity);
        Instantiate(minion04Small, new Vector2(Random.Range(transform.position.x - setSplitRange, transform.position.x + setSplitRange), Random.Range(transform.position.y + 0.3f, transform.position.y + setSplitRange)), Quaternion.identity);
        ClearDestroy();
    }

    private void ClearDestroy()
    {
        // A timer expiry comes straight here, so the minion is removed with no score, effects or
        // split.
        minion04Small = null;
        deadParticle = null;
        Destroy(gameObject);
    }
}
