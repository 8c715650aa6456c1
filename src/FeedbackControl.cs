using UnityEngine;
using DG.Tweening;

public class FeedbackControl : MonoBehaviour
{
    public static int shakeCamera;
    public static bool scoreFeedback;
    Transform scoreTransform;

    float timer;

    /// <summary>
    /// Turns the static request flags set by other scripts into DOTween effects. Each flag is
    /// cleared once it has been used.
    /// </summary>
    void Update()
    {
        // The score object exists only once the game UI has been created, so the lookup waits
        // until waves have begun.
        if (scoreTransform == null && GameControl.enemyTimer > 20)
        {
            scoreTransform = GameObject.Find("/UI Root/UI Game(Clone)/Score").GetComponent<Transform>();
        }

        // The level picks the shake strength: 1 is light, 2 is medium and 3 is strong, with longer
        // and stronger shakes.
        if (shakeCamera == 1)
        {
            shakeCamera = 0;
            transform.DOShakePosition(0.2f, 0.2f, 20, 90, false);
        }

        if (shakeCamera == 2)
        {
            shakeCamera = 0;
            transform.DOShakePosition(0.3f, 0.3f, 20, 90, false);
        }

        if (shakeCamera == 3)
        {
            shakeCamera = 0;
            transform.DOShakePosition(0.5f, 0.5f, 50, 90, false);
        }

        // Snaps the camera back to its rest position 0.3 s after it leaves it, in case a shake
        // does not end exactly there. Back at rest, the timer starts over unless a slow-down is
        // counting on it.
        if (transform.position != new Vector3(0, 0, -10))
        {
            timer += Time.deltaTime;
            if (timer >= 0.3f)
            {
                timer = 0;
                transform.position = new Vector3(0, 0, -10);
            }
        }
        else if (Time.timeScale == 1)
        {
            timer = 0;
        }

        if (scoreFeedback)
        {
            scoreFeedback = false;
            scoreTransform.DOShakeScale(0.15f, 2, 5, 90);
            // Once the shake is over, brings the scale back to 1 so the pulse does not leave the
            // score enlarged.
            scoreTransform.DOScale(new Vector3(1, 1, 1), 0.15f).SetDelay(0.15f);
        }

        // A slow-down lasts about 0.3 s. It shares its timer with the camera reset above, so when
        // both run at once, normal speed returns sooner.
        if (Time.timeScale != 1)
        {
            timer += Time.deltaTime;
            if (timer >= 0.3f)
            {
                timer = 0;
                Time.timeScale = 1;
            }
        }
    }
}
