/*
 * A short-lived area that freezes the player and resets the combo on contact. It removes itself
 * after setDestroyTime seconds, or earlier when the round timer runs out.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class MinionAI06Explosion : MonoBehaviour
{
    private PlayerControl player;
    public float setDestroyTime;
    private GameObject freezingParticle;
    public float setFreezingTime = 1.5f;

    /// <summary>
    /// Start runs as a coroutine, so loading and the lifetime wait sit in one place.
    /// </summary>
    IEnumerator Start()
    {
        player = GameObject.FindGameObjectWithTag("Player").GetComponent<PlayerControl>();
        if (PlayerPrefs.GetInt("CurrentPlayer") == 3)
        {
            // When the stored player choice is 3, the freeze is cut to 70%, so the default 1.5
            // becomes 1.05 seconds.
            setFreezingTime = setFreezingTime * 0.7f;
        }
        freezingParticle = Resources.Load<GameObject>("Particle/Enemy/Minion07Freezing");
        yield return new WaitForSeconds(setDestroyTime);
        ClearDestroy();
    }

    private void Update()
    {
        if (GameControl.enemyTimer < 0)
        {
            ClearDestroy();
        }
    }

    private void ClearDestroy()
    {
        freezingParticle = null;
        Destroy(gameObject);
    }

    void OnTriggerEnter2D(Collider2D obj)
    {
        // There is no shield check here, so any player contact freezes the player and zeroes the
        // combo.
        if (obj.gameObject.tag == "Player")
        {
            player.freezingTime = setFreezingTime;
            PlayerCombo.combo = 0;
            Instantiate(freezingParticle, obj.transform.position, Quaternion.identity);
        }
    }
}
