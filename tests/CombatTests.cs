/*
 * xUnit tests that run the game frame by frame through Host and check combat: spawning on the
 * enemy timer, boss fights and their rewards, the player's debut, rush, shield and freeze, combo
 * boosts, skills and cooldowns, and diamond and rune pickups. Each test forces a state by writing
 * static counters, prefs or prefab fields, then advances time with Host.Frame, Run or Tick and
 * asserts on object counts, positions and statics.
 */
using UnityEngine;
using GooglePlayGames;
using Xunit;

public class CombatTests : World
{
	/// <summary>
	/// Waits in timer units, not seconds; a timer that never reaches t, such as the -1 after a lost
	/// round, stops only at the 99999-frame cap.
	/// </summary>
	static void Tick(int t) { for (int i = 0; i < 99999 && GameControl.enemyTimer < t; i++) Host.Frame(); }
	static void Tap(float x, float y)
	{
		// The world point goes through the main camera, so the press lands on screen where (x, y)
		// is drawn; the Attack button must accept it.
		Host.SetMouse(Camera.main.WorldToScreenPoint(new Vector3(x, y, 0)));
		Assert.True(UICamera.Press(Find("/UI Root/UI Game(Clone)/Attack"), true));
	}
	static GameObject Hit(float x, float y, string tag = "SkillDamage")
	{
		// A 0.1-radius trigger left at (x, y), striking whatever overlaps that point until it is
		// destroyed; Kill passes SkillDestroy instead of the default SkillDamage.
		GameObject g = Scenes.Make("Hit", null, tag);
		g.transform.position = new Vector3(x, y, 0);
		g.AddComponent<CircleCollider2D>().radius = 0.1f;
		return g;
	}
	// A round past the opening lull, so kills pulse a score label that exists.
	static PlayerControl Live() { PlayerControl p = Round(); Tick(21); return p; }

	[Fact]
	public void FirstMinionAfterLull()
	{
		Round();
		Tick(39);
		Assert.Equal(0, Count("Minion01(Clone)"));
		Tick(40);
		Assert.Equal(1, Count("Minion01(Clone)"));
		Tick(60);
		Assert.Equal(2, Count("Minion01(Clone)"));
	}

	[Fact]
	public void BossTicksFreezeAndResumeTimer()
	{
		Round();
		// Tick only compares the timer, so setting it just short of 1230 skips straight to the
		// boss.
		GameControl.enemyTimer = 1226;
		GameObject m = Spawn("Enemy/Minion01", 2, 4);
		Tick(1229);
		Run(0.05f);
		Assert.False(m);
		Tick(1230);
		Assert.Equal(1, Count("Boss01(Clone)"));
		Assert.True(GameControl.noDiamond);
		Assert.False(GameControl.allMinionIsDead);
		// With the boss alive the timer stays at 1230 for a whole second; only the lair's bossDead
		// flag lets it run on to 1250.
		Run(1);
		Assert.Equal(1230, GameControl.enemyTimer);
		Object.FindObjectOfType<EnemyLair>().bossDead = true;
		Tick(1250);
		Assert.False(GameControl.noDiamond);
		Assert.Equal(1, Count("Minion04(Clone)"));
	}

	[Fact]
	public void RushShieldFreezeComboAndCharge()
	{
		Pref("CurrentPlayer", 3);
		Menu();
		Click("/UI Root/Start");
		Run(0.5f);
		PlayerControl p = Object.FindObjectOfType<PlayerControl>();
		CircleCollider2D c = p.GetComponent<CircleCollider2D>();
		// During the debut the collider is off and the player is still below its final spot; about
		// 1.1 s in, PlayerDebut is gone and it stands near y = -1.6.
		Assert.False(c.enabled);
		Assert.InRange(p.transform.position.y, -5.9f, -1.6f);
		Run(0.6f);
		Assert.True(c.enabled && Find("Debut 2").activeSelf);
		Assert.Null(p.GetComponent<PlayerDebut>());
		Assert.InRange(p.transform.position.y, -1.7f, -1.5f);
		GameControl.crystalHP = 99;
		Transform sw = Find("Player03(Clone)/Sword").transform;
		float y0 = p.transform.position.y;
		Tap(0, 1.5f);
		Run(0.1f);
		Assert.True(p.shield);
		Assert.True(p.transform.position.y > y0 + 0.5f);
		Run(0.3f);
		Assert.False(p.shield);
		Vector3 at = p.transform.position;
		Run(0.2f);
		Assert.Equal(at, p.transform.position);
		// Frozen, the player ignores a sideways tap; |w| above 0.999 keeps the sword within about
		// 5 degrees of unturned, since w is the cosine of half the angle.
		p.freezingTime = 1;
		Host.Frame();
		Tap(2, at.y);
		Run(0.2f);
		Assert.False(p.shield);
		Assert.Equal(at, p.transform.position);
		Assert.True(Mathf.Abs(sw.rotation.w) > 0.999f);
		// A boost lasts 4.9 s; the next one waits for the last effect to go.
		PlayerCombo.combo = 16;
		Host.Frame();
		// Asserts to one decimal: combo 16 gives 1100 over the base 1000, and combo 50 gives 1250
		// once the earlier boost has ended.
		Assert.Equal(1100, p.setRushStrength, 1);
		Run(4.95f);
		Assert.Equal(1000, p.setRushStrength, 1);
		PlayerCombo.combo = 50;
		Run(0.2f);
		Assert.Equal(1250, p.setRushStrength, 1);
		UISprite bar = Find("Skill Ice Demon bg").GetComponent<UISprite>();
		GameObject m = Spawn("Enemy/Minion01", 1, 3);
		// The bar fills in steps of 1/11 (6 collections give 0.545); the eleventh fills it and the
		// twelfth casts Skill03 and empties it.
		for (int i = 1; i <= 12; i++)
		{
			Assert.Equal(0, Count("Skill03(Clone)"));
			p.skillCollection = true;
			Host.Frame();
			if (i < 12) Assert.Equal(i / 11f, bar.fillAmount, 3);
		}
		Assert.Equal(0, bar.fillAmount);
		Assert.Equal(1, Count("Skill03(Clone)"));
		Run(0.1f);
		Assert.False(m);
	}

	[Fact]
	public void MinionsKilledFreezeAndHitCrystal()
	{
		PlayerControl p = Live();
		GameObject m = Spawn("Enemy/Minion01", 0, 0.5f);
		Tap(0, 1.5f);
		Run(0.3f);
		Assert.False(m);
		Assert.Equal(1, GameControl.score);
		Assert.Equal(1, PlayerCombo.combo);
		Vector3 at = p.transform.position;
		m = Spawn("Enemy/Minion02", at.x + 1.5f, at.y);
		Run(0.9f);
		Assert.Equal(1, PlayerCombo.combo);
		// The combo outlives 0.9 s, so its reset comes with Minion02's removal in the next 0.4 s,
		// which also leaves a 1.5 s freeze.
		Run(0.4f);
		Assert.False(m);
		Assert.Equal(0, PlayerCombo.combo);
		Assert.Equal(1.5f, p.freezingTime);
		p.transform.position = new Vector3(0, -2, 0);
		Spawn("Enemy/Minion01", 0, -2);
		Run(0.4f);
		// One Minion01 at y = -2 takes crystal HP to 0, which ends the round: the timer goes to -1
		// and the game-over UI appears.
		Assert.Equal(0, GameControl.crystalHP);
		Assert.Equal(-1, GameControl.enemyTimer);
		Assert.NotNull(Find("UI GameOver(Clone)"));
	}

	[Fact]
	public void Boss1CycleRewards()
	{
		PlayerControl p = Round();
		SignIn();
		GameControl.enemyTimer = 1228;
		Tick(1230);
		BossAI01 b = Object.FindObjectOfType<BossAI01>();
		b.setHp = 3;
		Run(0.5f);
		p.transform.position = new Vector3(0, 3.5f, 0);
		Run(0.1f);
		Assert.Equal(new Vector3(0, -3, 0), p.transform.position);
		Assert.Equal(3, p.freezingTime);
		Assert.False(b.protectedArea.activeSelf);
		Run(2);
		// An attack clone stays where it went.
		Transform arrow = Find("Boss01Attack(Clone)").transform;
		Vector3 at = arrow.position;
		Host.Frame();
		Assert.Equal(at, arrow.position);
		Hit(0, 4.3f);
		Run(0.25f);
		Assert.Equal(3, b.setHp);
		int s = 0;
		// s is read before each frame, so it holds the score from just before the killing frame
		// and the +3 is the kill's alone.
		for (int i = 0; i < 120 && b; i++) { s = GameControl.score; Host.Frame(); }
		Assert.False(b);
		Assert.Equal(s + 3, GameControl.score);
		Assert.InRange(Count("Diamond(Clone)"), 5, 14);
		Assert.Equal(1, GameControl.getTrophy);
		Assert.True(PlayGamesPlatform.achievements.ContainsKey("YOUR_ACHIEVEMENT_ID_BOSS01"));
		Assert.Equal(0.25f, Time.timeScale);
		Assert.True(Object.FindObjectOfType<EnemyLair>().bossDead);
	}

	[Fact]
	public void DiamondsAttractedAndPicked()
	{
		PlayerControl p = Round();
		Transform pt = p.transform;
		pt.position = new Vector3(2.4f, 1, 0);
		Transform a = Spawn("Item/Diamond", 0, 3.5f).transform;
		Host.Frame();
		// The magnet prefs come after diamond a has run a frame, so a stays put with the player
		// 1.2 away, while b, spawned later, is collected from that distance.
		Pref("RuneMagnetON", 1);
		Pref("RuneMagnet", 4);
		Transform b = Spawn("Item/Diamond", 0, -2.5f).transform;
		Run(1.1f);
		Vector3 ap = a.position;
		pt.position = ap + new Vector3(1.2f, 0, 0);
		Run(0.3f);
		Assert.Equal(ap, a.position);
		pt.position = b.position + new Vector3(1.2f, 0, 0);
		Run(1);
		Assert.False(b);
		Assert.Equal(1, GameControl.getDiamond);
		GameObject l = Find("Get Diamond(Clone)");
		Assert.Equal("+ 1", l.GetComponent<UILabel>().text);
		// IAPItem_3 doubles a pickup: the total goes from 1 to 3 and a new label reads + 2.
		Pref("IAPItem_3", 1);
		Spawn("Item/Diamond", pt.position.x, pt.position.y);
		Run(2);
		Assert.Equal(3, GameControl.getDiamond);
		Assert.False(l);
		Assert.Equal("+ 2", Find("Get Diamond(Clone)").GetComponent<UILabel>().text);
		Assert.True(a);
	}

	[Fact]
	public void RunePickupsOnKills()
	{
		PlayerControl p = Live();
		Pref("RuneSwordON", 1);
		Hit(2, 2);
		for (int i = 0; i < 5; i++) { Spawn("Enemy/Minion01", 2, 2); Run(0.1f); }
		Assert.Equal(5, GameControl.score);
		Assert.Empty(Object.FindObjectsOfType<Tech>());
		// With RuneLaser at 100 and switched on, the very next kill drops a RuneLaser pickup,
		// where five sword-rune kills dropped none.
		Pref("RuneLaser", 100);
		Pref("RuneLaserON", 1);
		Spawn("Enemy/Minion01", 2, 2);
		Run(0.1f);
		Tech t = Object.FindObjectOfType<Tech>();
		Assert.Equal("RuneLaser(Clone)", t.name);
		p.transform.position = t.transform.position;
		Run(0.5f);
		Assert.True(t);
		Run(0.5f);
		Assert.False(t);
		// Pickup and effect share the name RuneLaser(Clone), so with t destroyed Find returns the
		// effect.
		GameObject fx = Find("RuneLaser(Clone)");
		Assert.Equal(Vector3.zero, fx.transform.position);
		GameObject m = Spawn("Enemy/Minion01", -1, 3);
		Run(0.1f);
		Assert.False(m);
		Run(1);
		Assert.False(fx);
	}

	[Fact]
	public void SkillButtonCooldown()
	{
		Pref("CurrentPlayer", 2);
		Pref("Skill_2", 8);
		Round();
		GameControl.crystalHP = 999;
		Assert.Null(Find("No Skill"));
		Assert.Null(Find("Skill Ice Demon"));
		GameObject k = Find("/UI Root/UI Game(Clone)/Skill02");
		GameObject m = Spawn("Enemy/Minion01", 1, 3);
		Click(k);
		Assert.Equal(3, FeedbackControl.shakeCamera);
		Assert.Equal(7, MusicControl.seCall);
		Assert.Equal(1, Count("Skill02(Clone)"));
		Run(0.1f);
		Assert.False(m);
		// Level 8 gives a 60 s cooldown: at 30 s the fill is 30 / 60 = 0.5, at 59.8 s the button
		// still refuses, and at 60.1 s it casts.
		Run(30);
		Assert.False(UICamera.Click(k));
		Assert.Equal(0.5f, k.GetComponent<UISprite>().fillAmount, 1);
		Run(29.8f);
		Assert.False(UICamera.Click(k));
		Run(0.3f);
		Click(k);
		Assert.Equal(1, Count("Skill02(Clone)"));
	}

	[Fact]
	public void CooldownFallsWithEveryLevel()
	{
		// Starting above any cooldown lets level 0 pass; each level must come in strictly lower,
		// from 120 at level 0 to 60 at level 8.
		float last = 999;
		for (int lv = 0; lv <= 8; lv++)
		{
			Pref("Skill_1", lv);
			PlayerSkill k = Ui<PlayerSkill>();
			k.setPlayerNumber = 1;
			Host.Frame();
			Assert.True(k.setLv1Cooldown < last, "level " + lv);
			last = k.setLv1Cooldown;
			if (lv == 0) Assert.Equal(120, last);
		}
		Assert.Equal(60, last);
	}

	[Fact]
	public void BombExplodesAfterItsDelay()
	{
		Live();
		MinionAI06 m = Spawn("Enemy/Minion07", 1.5f, 2).GetComponent<MinionAI06>();
		m.setExplosionReady = 0.5f;
		Hit(1.5f, 1.9f);
		TweenColor tc = m.GetComponent<TweenColor>();
		for (int i = 0; i < 30 && !tc.enabled; i++) Host.Frame();
		Assert.True(tc.enabled);
		// 0.45 and 0.55 s bracket the 0.5 s delay, timing the explosion to within 0.1 s.
		Run(0.45f);
		Assert.True(m);
		Assert.Equal(0, GameControl.score);
		Run(0.1f);
		Assert.False(m);
		Assert.Equal(2, GameControl.score);
		Assert.Equal(1, Count("Minion07Explosion(Clone)"));
	}

	[Fact]
	public void LaterBossesAttackAndPayTheirTrophies()
	{
		PlayerControl p = Live();
		SignIn();
		GameControl.crystalHP = 99;
		Resources.Load<GameObject>("Enemy/boss02").GetComponent<MinionAI03>().setHp = 1;
		Resources.Load<GameObject>("Enemy/boss03").GetComponent<BossAI03>().setHp = 1;
		Resources.Load<GameObject>("Enemy/boss04").GetComponent<BossAI04>().setHp = 1;
		// The trophy counter should match the boss number after each kill: 2, 3, then 4.
		Kill("Enemy/boss02", 2, "ACHIEVEMENT_ID_BOSS_02", () => { });
		Kill("Enemy/boss03", 3, "YOUR_ACHIEVEMENT_ID_BOSS03", () =>
		{
			Assert.True(Find("Boss03AttackFire(Clone)/1") && Find("Boss03AttackIce(Clone)/1"));
		});
		PlayerCombo.combo = 5;
		Kill("Enemy/boss04", 4, "ACHIEVEMENT_ID_BOSS_04", () =>
		{
			Assert.Equal(0, PlayerCombo.combo);
			Assert.True(p.freezingTime > 0);
			Assert.NotEqual(0, Count("Boss04Fire(Clone)"));
		});
	}

	// Spawns a boss, checks it mid-attack, then kills it in its damage window.
	static void Kill(string path, int trophy, string id, System.Action midAttack)
	{
		GameObject b = Spawn(path, 0, 0);
		Run(3);
		Assert.True(b);
		midAttack();
		GameObject h = Hit(b.transform.position.x, b.transform.position.y, "SkillDestroy");
		for (int i = 0; i < 1200 && b; i++) Host.Frame();
		Assert.False(b);
		Assert.Equal(trophy, GameControl.getTrophy);
		Assert.True(PlayGamesPlatform.achievements.ContainsKey(id));
		// Every boss spawns at the origin, so the marker is removed before the next one.
		Object.Destroy(h);
	}
}
