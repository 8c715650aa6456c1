/*
 * Runs a timed enemy wave schedule. Start loads minion and boss prefabs from Resources, and Update
 * starts SomethingBorn on a 0.1 s repeat once the shared GameControl.enemyTimer reads 0. Each
 * SomethingBorn call advances that counter by one and picks a band of ticks. Within a band, each
 * EnemyProduce method fires when the counter is a multiple of its own divisor and places one
 * prefab on the top, left or right edge. At ticks 1230, 2630, 4230 and 6030 it spawns a boss and
 * cancels its own repeat, staying paused until bossDead becomes true and then resuming from the
 * next tick. Progress is shared through GameControl.enemyTimer, noDiamond and allMinionIsDead.
 */
using UnityEngine;

public class EnemyLair : MonoBehaviour
{
    /// <summary>
    /// Minion prefabs, filled once by Start. The number in a field name does not always match the
    /// EnemyProduce method that spawns it: for example, EnemyProduce05 instantiates minion06 and
    /// EnemyProduce06 instantiates minion03Lv2.
    /// </summary>
    GameObject minion01;
    GameObject minion02;
    GameObject minion03;
    GameObject minion03Lv2;
    GameObject minion04;
    GameObject minion05;
    GameObject minion06;
    GameObject minion07;
    GameObject minion08;

    /// <summary>
    /// Boss prefabs, instantiated directly by SomethingBorn, one at each of the ticks 1230, 2630,
    /// 4230 and 6030, in that order.
    /// </summary>
    GameObject boss01;
    GameObject boss02;
    GameObject boss03;
    GameObject boss04;
    /// <summary>
    /// Update polls this flag each frame. When it is true, Update clears it and restarts the paused
    /// schedule without touching enemyTimer.
    /// </summary>
    public bool bossDead;

    /// <summary>
    /// Counts Boss02Stage calls, one per 0.1 s, while the second boss is up. It is reset by
    /// ClearData and at tick 2631.
    /// </summary>
    int stageTimer;

    /// <summary>
    /// Start runs before the first Update, so the SomethingBorn repeat that Update starts can never
    /// fire before these prefab fields are set.
    /// </summary>
    void Start()
    {
        minion01 = Resources.Load<GameObject>("Enemy/Minion01");
        minion02 = Resources.Load<GameObject>("Enemy/Minion02");
        minion03 = Resources.Load<GameObject>("Enemy/Minion03");
        minion03Lv2 = Resources.Load<GameObject>("Enemy/Minion03Lv2");
        minion04 = Resources.Load<GameObject>("Enemy/Minion04");
        minion05 = Resources.Load<GameObject>("Enemy/Minion05");
        minion06 = Resources.Load<GameObject>("Enemy/Minion06");
        minion07 = Resources.Load<GameObject>("Enemy/Minion07");
        minion08 = Resources.Load<GameObject>("Enemy/Minion08");

        boss01 = Resources.Load<GameObject>("Enemy/boss01");
        boss02 = Resources.Load<GameObject>("Enemy/boss02");
        boss03 = Resources.Load<GameObject>("Enemy/boss03");
        boss04 = Resources.Load<GameObject>("Enemy/boss04");
    }

    /// <summary>
    /// Stops both repeating schedules and resets the boss-stage count, but leaves
    /// GameControl.enemyTimer as it is. Callers decide what the counter should read next.
    /// </summary>
    void ClearData()
    {
        CancelInvoke("SomethingBorn");
        CancelInvoke("Boss02Stage");
        stageTimer = 0;
    }

    void Update()
    {
        // While the shared counter is negative, the repeats are cancelled again on every frame,
        // which holds the spawner stopped until the counter is set back to 0.
        if (GameControl.enemyTimer < 0)
        {
            ClearData();
        }

        if (GameControl.enemyTimer == 0)
        {
            // Moving the counter off 0 first means this block runs only once per reset. The first
            // SomethingBorn call then raises it from 1 to 2.
            GameControl.enemyTimer = 1;
            ClearData();
            InvokeRepeating("SomethingBorn", 0.1f, 0.1f);
        }

        if (bossDead)
        {
            bossDead = false;
            // enemyTimer is not reset here, so a schedule paused at a boss tick continues with the
            // following tick; for example, 1230 is followed by 1231.
            InvokeRepeating("SomethingBorn", 0.1f, 0.1f);
        }
    }

    void Boss02Stage()
    {
        // With the 0.1 s repeat, 30 calls are about 3 s of scaled game time, because
        // InvokeRepeating intervals follow Time.timeScale.
        stageTimer++;

        // Both this check and the next one use 30, so each 3 s step spawns one minion03Lv2 and one
        // minion05 together.
        if ((stageTimer % 30) == 0)
        {
            EnemyProduce06();
        }

        if ((stageTimer % 30) == 0)
        {
            EnemyProduce07();
        }
    }

    void SomethingBorn()
    {
        // Each call is one tick. Since the repeat interval is 0.1 s, tick 1230 is reached about
        // 123 s after the schedule starts, not counting time paused at bosses.
        GameControl.enemyTimer++;
        // The flag is cleared on every tick and set again only on a boss tick. After that tick the
        // repeat is cancelled, so it stays true for as long as the schedule is paused.
        GameControl.noDiamond = false;

        if (GameControl.enemyTimer > 20 && GameControl.enemyTimer <= 150)
        {
            // Ticks 21 to 150 spawn minion01 at 40, 60, 80, 100, 120 and 140, which is six spawns.
            // Tick 20 itself is excluded by the strict lower bound.
            if ((GameControl.enemyTimer % 20) == 0)
            {
                EnemyProduce01();
            }
        }

        else if (GameControl.enemyTimer > 150 && GameControl.enemyTimer <= 300)
        {
            // The divisors can coincide. At tick 300, both 15 and 50 divide the counter, so two
            // enemies spawn on that one tick.
            if ((GameControl.enemyTimer % 15) == 0)
            {
                EnemyProduce01();
            }
           
            if ((GameControl.enemyTimer % 50) == 0)
            {
                EnemyProduce02();
            }
        }

        else if (GameControl.enemyTimer > 300 && GameControl.enemyTimer <= 500)
        {
            if ((GameControl.enemyTimer % 15) == 0)
            {
                EnemyProduce01();
            }

            if ((GameControl.enemyTimer % 45) == 0)
            {
                EnemyProduce02();
            }

            if ((GameControl.enemyTimer % 55) == 0)
            {
                EnemyProduce03();
            }
        }

        else if (GameControl.enemyTimer > 500 && GameControl.enemyTimer <= 800)
        {
            if ((GameControl.enemyTimer % 15) == 0)
            {
                EnemyProduce01();
            }

            if ((GameControl.enemyTimer % 40) == 0)
            {
                EnemyProduce02();
            }

            if ((GameControl.enemyTimer % 50) == 0)
            {
                EnemyProduce03();
            }
        }

        else if (GameControl.enemyTimer > 800 && GameControl.enemyTimer <= 1200)
        {
            if ((GameControl.enemyTimer % 15) == 0)
            {
                EnemyProduce01();
            }

            if ((GameControl.enemyTimer % 40) == 0)
            {
                EnemyProduce02();
            }

            if ((GameControl.enemyTimer % 45) == 0)
            {
                EnemyProduce03();
            }
        }


        else if (GameControl.enemyTimer == 1229)
        {
            // Ticks 1201 to 1228 match no band, so about 2.8 s pass with no spawns before this
            // flag is raised. The flag is true for just the single tick before the boss tick
            // lowers it again.
            GameControl.allMinionIsDead = true;
        }

        else if (GameControl.enemyTimer == 1230)
        {
            GameControl.noDiamond = true;
            GameControl.allMinionIsDead = false;
            // This is the last tick until bossDead restarts the schedule. Cancelling here stops
            // the counter at 1230, so the band below starts at 1231.
            Instantiate(boss01, new Vector2(0, 4f), Quaternion.identity);
            CancelInvoke("SomethingBorn");
        }

        else if (GameControl.enemyTimer > 1230 && GameControl.enemyTimer <= 1500)
        {
           // Bands after the first boss add minion04 through EnemyProduce04. Each EnemyProduce
           // call spawns exactly one enemy, and overlapping multiples add to each other.
           if ((GameControl.enemyTimer % 15) == 0)
            {
                EnemyProduce01();
            }

            if ((GameControl.enemyTimer % 45) == 0)
            {
                EnemyProduce03();
            }

            if ((GameControl.enemyTimer % 50) == 0)
            {
                EnemyProduce04();
            }
        }

        else if (GameControl.enemyTimer > 1500 && GameControl.enemyTimer <= 2000)
        {
            if ((GameControl.enemyTimer % 15) == 0)
            {
                EnemyProduce01();
            }

            if ((GameControl.enemyTimer % 35) == 0)
            {
                EnemyProduce02();
            }
            if ((GameControl.enemyTimer % 40) == 0)
            {
                EnemyProduce03();
            }
            if ((GameControl.enemyTimer % 45) == 0)
            {
                EnemyProduce04();
            }
        }

        else if (GameControl.enemyTimer > 2000 && GameControl.enemyTimer <= 2600)
        {
            // From tick 2001, minion01 comes every 10 ticks (1 s). The two %40 checks make every
            // fortieth tick spawn both a minion03 and a minion04.
            if ((GameControl.enemyTimer % 10) == 0)
            {
                EnemyProduce01();
            }

            if ((GameControl.enemyTimer % 30) == 0)
            {
                EnemyProduce02();
            }
            if ((GameControl.enemyTimer % 40) == 0)
            {
                EnemyProduce03();
            }
            if ((GameControl.enemyTimer % 40) == 0)
            {
                EnemyProduce04();
            }
        }

        else if (GameControl.enemyTimer == 2629)
        {
            // Ticks 2601 to 2628 spawn nothing, which gives the same pre-boss pause as the one
            // before boss01.
            GameControl.allMinionIsDead = true;
        }

        else if (GameControl.enemyTimer == 2630)
        {
            GameControl.noDiamond = true;
            GameControl.allMinionIsDead = false;
            // The side spawner is started before this repeat cancels itself, so Boss02Stage keeps
            // running through the whole pause while the second boss is up.
            InvokeRepeating("Boss02Stage", 0.1f, 0.1f);
            Instantiate(boss02, new Vector2(0, 3.5f), Quaternion.identity);
            CancelInvoke("SomethingBorn");
        }

        else if (GameControl.enemyTimer == 2631)
        {
            // Tick 2631 is the first tick after the second boss, and it is caught before the range
            // below. It only stops Boss02Stage and resets its count, and spawns nothing.
            CancelInvoke("Boss02Stage");
            stageTimer = 0;
        }

        else if (GameControl.enemyTimer > 2631 && GameControl.enemyTimer <= 2900)
        {
            // From tick 2632, EnemyProduce05 (minion06) and EnemyProduce06 (minion03Lv2) join the
            // mix.
            if ((GameControl.enemyTimer % 15) == 0)
            {
                EnemyProduce01();
            }

            if ((GameControl.enemyTimer % 70) == 0)
            {
                EnemyProduce04();
            }

            if ((GameControl.enemyTimer % 85) == 0)
            {
                EnemyProduce05();
            }

            if ((GameControl.enemyTimer % 95) == 0)
            {
                EnemyProduce06();
            }
        }

        else if (GameControl.enemyTimer > 2900 && GameControl.enemyTimer <= 3400)
        {
            if ((GameControl.enemyTimer % 15) == 0)
            {
                EnemyProduce01();
            }

            if ((GameControl.enemyTimer % 60) == 0)
            {
                EnemyProduce03();
            }

            if ((GameControl.enemyTimer % 65) == 0)
            {
                EnemyProduce04();
            }

            if ((GameControl.enemyTimer % 80) == 0)
            {
                EnemyProduce05();
            }

            if ((GameControl.enemyTimer % 90) == 0)
            {
                EnemyProduce06();
            }
        }

        else if (GameControl.enemyTimer > 3400 && GameControl.enemyTimer <= 4200)
        {
            if ((GameControl.enemyTimer % 10) == 0)
            {
                EnemyProduce01();
            }

            if ((GameControl.enemyTimer % 50) == 0)
            {
                EnemyProduce02();
            }

            if ((GameControl.enemyTimer % 55) == 0)
            {
                EnemyProduce03();
            }

            if ((GameControl.enemyTimer % 70) == 0)
            {
                EnemyProduce04();
            }

            if ((GameControl.enemyTimer % 75) == 0)
            {
                EnemyProduce05();
            }

            if ((GameControl.enemyTimer % 90) == 0)
            {
                EnemyProduce06();
            }
        }

        else if (GameControl.enemyTimer == 4229)
        {
            // Ticks 4201 to 4228 spawn nothing, and then the flag is raised for one tick as before
            // the earlier bosses.
            GameControl.allMinionIsDead = true;
        }

        else if (GameControl.enemyTimer == 4230)
        {
            GameControl.noDiamond = true;
            GameControl.allMinionIsDead = false;
            // Unlike the first two bosses, this one spawns at the lair object's own position
            // rather than at a fixed point.
            Instantiate(boss03, transform.position, Quaternion.identity);
            CancelInvoke("SomethingBorn");
        }

        else if (GameControl.enemyTimer > 4230 && GameControl.enemyTimer <= 4600)
        {
            // From tick 4231, EnemyProduce08 adds minion07 every 90 ticks.
            if ((GameControl.enemyTimer % 15) == 0)
            {
                EnemyProduce01();
            }

            if ((GameControl.enemyTimer % 60) == 0)
            {
                EnemyProduce04();
            }

            if ((GameControl.enemyTimer % 65) == 0)
            {
                EnemyProduce05();
            }

            if ((GameControl.enemyTimer % 85) == 0)
            {
                EnemyProduce06();
            }

            if ((GameControl.enemyTimer % 90) == 0)
            {
                EnemyProduce08();
            }
        }

        else if (GameControl.enemyTimer > 4600 && GameControl.enemyTimer <= 5200)
        {
            if ((GameControl.enemyTimer % 12) == 0)
            {
                EnemyProduce01();
            }

            if ((GameControl.enemyTimer % 60) == 0)
            {
                EnemyProduce03();
            }

            if ((GameControl.enemyTimer % 70) == 0)
            {
                EnemyProduce04();
            }

            if ((GameControl.enemyTimer % 75) == 0)
            {
                EnemyProduce05();
            }

            if ((GameControl.enemyTimer % 85) == 0)
            {
                EnemyProduce06();
            }

            if ((GameControl.enemyTimer % 90) == 0)
            {
                EnemyProduce08();
            }
        }

        else if (GameControl.enemyTimer > 5200 && GameControl.enemyTimer <= 6000)
        {
            if ((GameControl.enemyTimer % 10) == 0)
            {
                EnemyProduce01();
            }

            if ((GameControl.enemyTimer % 45) == 0)
            {
                EnemyProduce02();
            }

            if ((GameControl.enemyTimer % 60) == 0)
            {
                EnemyProduce03();
            }

            if ((GameControl.enemyTimer % 70) == 0)
            {
                EnemyProduce04();
            }

            if ((GameControl.enemyTimer % 75) == 0)
            {
                EnemyProduce05();
            }

            if ((GameControl.enemyTimer % 85) == 0)
            {
                EnemyProduce06();
            }

            // Both checks use 85, so every eighty-fifth tick spawns a minion03Lv2 and a minion07
            // together.
            if ((GameControl.enemyTimer % 85) == 0)
            {
                EnemyProduce08();
            }
        }

        else if (GameControl.enemyTimer == 6029)
        {
            // Ticks 6001 to 6028 spawn nothing before the last boss.
            GameControl.allMinionIsDead = true;
        }

        else if (GameControl.enemyTimer == 6030)
        {
            GameControl.noDiamond = true;
            GameControl.allMinionIsDead = false;
            // No boss tick follows this one. After the restart, the schedule moves through the
            // remaining bands and then stays in the open-ended last band.
            Instantiate(boss04, transform.position, Quaternion.identity);
            CancelInvoke("SomethingBorn");
        }

        else if (GameControl.enemyTimer > 6030 && GameControl.enemyTimer <= 6400)
        {
             // From tick 6031, EnemyProduce09 adds minion08 to the mix.
             if ((GameControl.enemyTimer % 15) == 0)
            {
                EnemyProduce01();
            }

            if ((GameControl.enemyTimer % 60) == 0)
            {
                EnemyProduce04();
            }

            if ((GameControl.enemyTimer % 65) == 0)
            {
                EnemyProduce05();
            }

            if ((GameControl.enemyTimer % 80) == 0)
            {
                EnemyProduce06();
            }

            if ((GameControl.enemyTimer % 90) == 0)
            {
                EnemyProduce08();
            }

            if ((GameControl.enemyTimer % 85) == 0)
            {
                EnemyProduce09();
            }
        }

        else if (GameControl.enemyTimer > 6400 && GameControl.enemyTimer <= 7000)
        {
             if ((GameControl.enemyTimer % 12) == 0)
            {
                EnemyProduce01();
            }

            if ((GameControl.enemyTimer % 60) == 0)
            {
                EnemyProduce03();
            }

            if ((GameControl.enemyTimer % 70) == 0)
            {
                EnemyProduce04();
            }

            if ((GameControl.enemyTimer % 75) == 0)
            {
                EnemyProduce05();
            }

            if ((GameControl.enemyTimer % 80) == 0)
            {
                EnemyProduce06();
            }

            if ((GameControl.enemyTimer % 85) == 0)
            {
                EnemyProduce08();
            }

            if ((GameControl.enemyTimer % 80) == 0)
            {
                EnemyProduce09();
            }
        }

        else if (GameControl.enemyTimer > 7000)
        {
            // This band has no upper bound. It keeps spawning until Update stops the repeat
            // because the shared counter has gone negative or back to 0.
            if ((GameControl.enemyTimer % 15) == 0)
            {
                EnemyProduce01();
            }

            if ((GameControl.enemyTimer % 35) == 0)
            {
                EnemyProduce02();
            }

            if ((GameControl.enemyTimer % 40) == 0)
            {
                EnemyProduce03();
            }

            if ((GameControl.enemyTimer % 70) == 0)
            {
                EnemyProduce04();
            }

            if ((GameControl.enemyTimer % 75) == 0)
            {
                EnemyProduce05();
            }

             if ((GameControl.enemyTimer % 80) == 0)
            {
                EnemyProduce06();
            }

            if ((GameControl.enemyTimer % 75) == 0)
            {
                EnemyProduce08();
            }

            if ((GameControl.enemyTimer % 70) == 0)
            {
                EnemyProduce09();
            }
        }
    }



    /// <summary>
    /// Picks one of three edges with equal chance and places a minion01 there. On the top edge, x
    /// is random within ±2.4; on the sides, x is ±2.4 and y is between 1 and 4.6.
    /// </summary>
    void EnemyProduce01()
    {
        // The integer overload of Random.Range excludes its upper bound, so the result is 0, 1 or
        // 2 and exactly one branch below always runs.
        int rand1 = Random.Range(0, 3);

        if (rand1 == 0)
        {
            Instantiate(minion01, new Vector2(Random.Range(-2.4f, 2.4f), 4.6f), Quaternion.identity); //up
        }

        else if (rand1 == 1)
        {   
            Instantiate(minion01, new Vector2(-2.4f, Random.Range(1f, 4.6f)), Quaternion.identity); //left
        }

        else if (rand1 == 2)
        {
            Instantiate(minion01, new Vector2(2.4f, Random.Range(1f, 4.6f)), Quaternion.identity); //right
        }        
    }

    /// <summary>
    /// Works the same as EnemyProduce01 but uses a smaller box. On the top, y is 4 and x is within
    /// ±1.8; on the sides, x is ±1.8 and y is between 0 and 4.
    /// </summary>
    void EnemyProduce02()
    {
        int rand1 = Random.Range(0, 3);

        if (rand1 == 0)
        {
            Instantiate(minion02, new Vector2(Random.Range(-1.8f, 1.8f), 4f), Quaternion.identity); //up
        }

        else if (rand1 == 1)
        {   
            Instantiate(minion02, new Vector2(-1.8f, Random.Range(0f, 4f)), Quaternion.identity); //left
        }

        else if (rand1 == 2)
        {
            Instantiate(minion02, new Vector2(1.8f, Random.Range(0f, 4f)), Quaternion.identity); //right
        }        
    }

    /// <summary>
    /// Uses the same three-edge pick for minion03. Side spawns start at y 2 rather than 1, which
    /// keeps them in the upper part of the edge.
    /// </summary>
    void EnemyProduce03()
    {
        int rand1 = Random.Range(0, 3);

        if (rand1 == 0)
        {
            Instantiate(minion03, new Vector2(Random.Range(-2.4f, 2.4f), 4.6f), Quaternion.identity); //up
        }

        else if (rand1 == 1)
        {   
            Instantiate(minion03, new Vector2(-2.4f, Random.Range(2f, 4.6f)), Quaternion.identity); //left
        }

        else if (rand1 == 2)
        {
            Instantiate(minion03, new Vector2(2.4f, Random.Range(2f, 4.6f)), Quaternion.identity); //right
        }        
    }

    /// <summary>
    /// Uses the same edges and ranges as EnemyProduce03, but spawns minion04.
    /// </summary>
    void EnemyProduce04()
    {
        int rand1 = Random.Range(0, 3);

        if (rand1 == 0)
        {
            Instantiate(minion04, new Vector2(Random.Range(-2.4f, 2.4f), 4.6f), Quaternion.identity); // up
        }

        else if (rand1 == 1)
        {   
            Instantiate(minion04, new Vector2(-2.4f, Random.Range(2f, 4.6f)), Quaternion.identity); // left
        }

        else if (rand1 == 2)
        {
            Instantiate(minion04, new Vector2(2.4f, Random.Range(2f, 4.6f)), Quaternion.identity); // right
        }        
    }

    /// <summary>
    /// Uses the smaller box of EnemyProduce02, but the prefab it spawns is minion06.
    /// </summary>
    void EnemyProduce05()
    {
        int rand1 = Random.Range(0, 3);

        if (rand1 == 0)
        {
            Instantiate(minion06, new Vector2(Random.Range(-1.8f, 1.8f), 4f), Quaternion.identity); // up
        }

        else if (rand1 == 1)
        {   
            Instantiate(minion06, new Vector2(-1.8f, Random.Range(0f, 4f)), Quaternion.identity); // left
        }

        else if (rand1 == 2)
        {
            Instantiate(minion06, new Vector2(1.8f, Random.Range(0f, 4f)), Quaternion.identity); // right
        }        
    }

    /// <summary>
    /// Spawns minion03Lv2 on the left or right side only, with 0 or 1 from the exclusive range
    /// picking the side. x is ±2.25 and y is between 2 and 3.
    /// </summary>
    void EnemyProduce06()
    {
        int rand1 = Random.Range(0, 2);

        if (rand1 == 0)
        {
            Instantiate(minion03Lv2, new Vector2(-2.25f, Random.Range(2f, 3f)), Quaternion.identity);
        }

        else if (rand1 == 1)
        {
            Instantiate(minion03Lv2, new Vector2(2.25f, Random.Range(2f, 3f)), Quaternion.identity);
        }
    }

    /// <summary>
    /// Spawns minion05 on one of two mirrored sides chosen by a coin flip, with y between 3 and 4.
    /// It is called only from Boss02Stage.
    /// </summary>
    void EnemyProduce07()
    {
        int rand1 = Random.Range(0, 2);

        if (rand1 == 0)
        {
            Instantiate(minion05, new Vector2(Random.Range(-1.5f, -2f), Random.Range(3f, 4f)), Quaternion.identity);
        }

        else if (rand1 == 1)
        {
            Instantiate(minion05, new Vector2(Random.Range(1.5f, 2f), Random.Range(3f, 4f)), Quaternion.identity);
        }
    }

    /// <summary>
    /// Uses the same three-edge pick and ranges as EnemyProduce03 and EnemyProduce04, but spawns
    /// minion07.
    /// </summary>
    void EnemyProduce08()
    {
        int rand1 = Random.Range(0, 3);

        if (rand1 == 0)
        {
            Instantiate(minion07, new Vector2(Random.Range(-2.4f, 2.4f), 4.6f), Quaternion.identity); // up
        }

        else if (rand1 == 1)
        {   
            Instantiate(minion07, new Vector2(-2.4f, Random.Range(2f, 4.6f)), Quaternion.identity); // left
        }

        else if (rand1 == 2)
        {
            Instantiate(minion07, new Vector2(2.4f, Random.Range(2f, 4.6f)), Quaternion.identity); // right
        }        
    }

      /// <summary>
      /// Uses the same three-edge pick and ranges as EnemyProduce08, but spawns minion08. It is
      /// called only in the bands after tick 6030.
      /// </summary>
      void EnemyProduce09()
    {
        int rand1 = Random.Range(0, 3);

        if (rand1 == 0)
        {
            Instantiate(minion08, new Vector2(Random.Range(-2.4f, 2.4f), 4.6f), Quaternion.identity); // up
        }

        else if (rand1 == 1)
        {   
            Instantiate(minion08, new Vector2(-2.4f, Random.Range(2f, 4.6f)), Quaternion.identity); // left
        }

        else if (rand1 == 2)
        {
            Instantiate(minion08, new Vector2(2.4f, Random.Range(2f, 4.6f)), Quaternion.identity); // right
        }        
    }
}
