/*
 * Covers the loading and story scenes, cloud saving through GPSManager, compensation gifts, Play
 * Games sign-in, language, the back button, pausing, sharing, and small timed and placement helper
 * scripts. Each test builds its objects by hand, mostly through Ui and the local Go and Gps
 * helpers. It then uses Run to let time pass and asserts on player prefs, Scenes.current, labels
 * and the records kept by Host, PlayGamesPlatform and the Android wrappers. Several checks sit on
 * both sides of a time window to pin down when a delayed effect happens.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using GooglePlayGames;
using Xunit;

public class ServiceTests : World
{
	/// <summary>
	/// Adds a GPSManager to a new GameObject; tests then reach it through GPSManager.Instance.
	/// </summary>
	static GPSManager Gps() { return new GameObject("GPS").AddComponent<GPSManager>(); }
	/// <summary>
	/// Shorthand for Scenes.Make with no third argument and the on flag passed through.
	/// </summary>
	static GameObject Go(string n, GameObject p = null, bool on = true) { return Scenes.Make(n, p, null, on); }

	[Fact]
	public void LoadingPicksLanguageSignsInThenStoryOrGame()
	{
		// With Traditional Chinese as the system language and no stored choice, the loading scene
		// stores zh_TW and signs in within 0.1 s.
		Host.systemLanguage = SystemLanguage.ChineseTraditional;
		Host.LoadScene("Loading");
		Run(0.1f);
		Assert.Equal("zh_TW", PlayerPrefs.GetString("CurrentLanguage"));
		Assert.True(GPSManager.Instance.Authenticated);
		// The scene change lands between 4.9 and 5.1 s, and with StoryViewed unset the next scene
		// is Story.
		Run(4.8f);
		Assert.Equal("Loading", Scenes.current);
		Run(0.2f);
		Assert.Equal("Story", Scenes.current);
		// Once the story has been viewed, loading goes to Game, and a stored language wins over
		// the system one.
		Pref("StoryViewed", 1);
		PlayerPrefs.SetString("CurrentLanguage", "zh_CN");
		Host.LoadScene("Loading");
		Run(5.1f);
		Assert.Equal("Game", Scenes.current);
		Assert.Equal("zh_CN", PlayerPrefs.GetString("CurrentLanguage"));
	}

	[Fact]
	public void StoryRestoresCloudSaveThenGameAndReportsFailedRead()
	{
		Host.LoadScene("Story");
		SignIn();
		Pref("CurrentDiamond", 321);
		Pref("HighestScore", 50);
		Pref("RuneSword", 2);
		// The values are pushed to the cloud and then wiped locally, so only a cloud restore can
		// bring them back.
		GPSManager.Instance.SaveToCloud();
		PlayerPrefs.DeleteAll();
		// By 10.5 s the story scene has restored all three values and set StoryViewed and
		// CloudLoad to 1.
		Run(10.5f);
		Assert.Equal(new[] { 321, 50, 2, 1, 1 }, new[] { "CurrentDiamond", "HighestScore", "RuneSword", "StoryViewed", "CloudLoad" }.Select(Pref));
		Assert.Null(Find("Transition Out"));
		// The exit transition appears between 10.5 and 14.2 s, and the switch to Game follows by
		// 15.2 s.
		Run(3.7f);
		Assert.NotNull(Find("Transition Out"));
		Assert.Equal("Story", Scenes.current);
		Run(1);
		Assert.Equal("Game", Scenes.current);
		PlayerPrefs.DeleteAll();
		PlayerPrefs.SetString("CurrentLanguage", "en_US");
		Pref("CurrentDiamond", 5);
		// With reads failing, one Connection Response message is shown and local prefs stay as
		// they were: diamonds remain 5 and neither flag is set.
		PlayGamesPlatform.readFails = true;
		GPSManager.cloudLoading = false;
		Host.LoadScene("Story");
		Run(0.5f);
		Assert.Equal("Connection Response", Assert.Single(AndroidMessage.shown).title);
		Assert.Equal(5, Pref("CurrentDiamond"));
		Assert.Equal(0, Pref("StoryViewed"));
		Assert.Equal(0, Pref("CloudLoad"));
	}

	[Fact]
	public void CloudSaveRoundTripsEveryKey()
	{
		// Seven shared keys, plus score and trophy for characters 1 to 6 and GetPlayer and Skill
		// for 2 to 6, give 7 + 12 + 10 = 29 keys.
		List<string> k = new List<string> { "CurrentDiamond", "HighestScore", "RuneMagnet", "RuneLaser", "RuneElectric", "RuneSword", "RuneShield" };
		for (int i = 1; i <= 6; i++)
		{
			k.Add("Score_" + i);
			k.Add("PlayerTrophy_" + i);
			if (i > 1) { k.Add("GetPlayer_" + i); k.Add("Skill_" + i); }
		}
		Gps();
		SignIn();
		// Each key gets a distinct value from 100 to 128, so a value restored into the wrong key
		// fails the comparison.
		for (int i = 0; i < k.Count; i++) Pref(k[i], 100 + i);
		GPSManager.Instance.SaveToCloud();
		PlayerPrefs.DeleteAll();
		// LoadFromCloud completes before the assertion, without any Run.
		GPSManager.Instance.LoadFromCloud();
		Assert.Equal(Enumerable.Range(100, k.Count), k.Select(Pref));
	}

	/// <summary>
	/// Builds a compensation worth 100 diamonds at version 2, with its deadline on the first day of
	/// the given year, then lets it start for 0.05 s.
	/// </summary>
	static Compensation Comp(int year, bool all)
	{
		Compensation c = Ui<Compensation>("Comp", false);
		c.uiLabel = c.GetComponent<UILabel>();
		c.forEveryone = all;
		c.diamonds = 100;
		c.ver = 2;
		c.year = year;
		c.month = c.day = 1;
		Run(0.05f);
		return c;
	}

	[Fact]
	public void CompensationPaysOnceBeforeItsDeadline()
	{
		Pref("CurrentDiamond", 5);
		// No version is stored yet and the deadline is far off, so 5 + 100 = 105, version 2 is
		// recorded, and the object stays to show its label.
		Compensation c = Comp(2099, true);
		Assert.Equal(105, Pref("CurrentDiamond"));
		Assert.Equal(2, Pref("CompensationVersion"));
		Assert.Equal("x 100", c.uiLabel.text);
		Assert.True(c);
		// A false result means the object destroyed itself. Here that happens first because
		// version 2 is already stored, then because the deadline has passed, then because
		// forEveryone is off, and none of these pay.
		Assert.False(Comp(2099, true));
		Pref("CompensationVersion", 1);
		Assert.False(Comp(2015, true));
		Pref("CompensationVersion", 1);
		Assert.False(Comp(2099, false));
		Assert.Equal(105, Pref("CurrentDiamond"));
	}

	[Fact]
	public void PlayGamesLoginScreensAndAchievements()
	{
		Gps();
		LoginLogout ll = Ui<LoginLogout>("LL");
		ll.buttonTri = ll.GetComponent<BoxCollider2D>();
		ll.uiSprite = ll.GetComponent<UISprite>();
		UILabel label = ll.uiLabel = ll.gameObject.AddComponent<UILabel>();
		CallGPSUI g = Ui<CallGPSUI>("G");
		g.isLeaderboardMenuUI = g.isAchievementsUI = true;
		// The achievement created before sign-in is never reported; only the later one appears.
		new GameObject("A1").AddComponent<UnlockAchievements>().id = "off";
		Run(0.1f);
		Assert.Equal("Login", label.text);
		// A failed sign-in leaves the button on Login.
		PlayGamesPlatform.signInFails = true;
		Click(ll.gameObject);
		Run(0.05f);
		Assert.False(GPSManager.Instance.Authenticated);
		Assert.Equal("Login", label.text);
		PlayGamesPlatform.signInFails = false;
		Click(ll.gameObject);
		Run(0.05f);
		Assert.Equal("Logout", label.text);
		// With both flags set, the leaderboards screen is shown and then achievements, in that
		// order.
		Click(g.gameObject);
		Assert.Equal(new[] { "leaderboards", "achievements" }, PlayGamesPlatform.screensShown);
		// Created while signed in, this achievement reports 100 for its id.
		new GameObject("A2").AddComponent<UnlockAchievements>().id = "on";
		Run(0.05f);
		Assert.Equal(new[] { "on" }, PlayGamesPlatform.achievements.Keys);
		Assert.Equal(100, PlayGamesPlatform.achievements["on"]);
		// Tapping again signs out. With only the leaderboard flag left, the G button then signs in
		// again but shows no new screen.
		Click(ll.gameObject);
		Run(0.05f);
		Assert.Equal("Login", label.text);
		g.isAchievementsUI = false;
		Click(g.gameObject);
		Assert.True(GPSManager.Instance.Authenticated);
		Assert.Equal(2, PlayGamesPlatform.screensShown.Count);
	}

	[Fact]
	public void LanguageButtonAndLabel()
	{
		SetCurrentLanguage b = Ui<SetCurrentLanguage>("B");
		AutoLanguageLabel l = Ui<AutoLanguageLabel>("L", false);
		// The @ in each text becomes a newline, and the label follows whichever language the
		// button last stored.
		l.en_US = "Hi@there";
		l.zh_TW = "TW";
		l.zh_CN = "你好@世界";
		b.languageName = "zh_CN";
		Run(0.05f);
		Click(b.gameObject);
		Run(0.05f);
		Assert.Equal("zh_CN", PlayerPrefs.GetString("CurrentLanguage"));
		Assert.Equal("你好\n世界", l.GetComponent<UILabel>().text);
		b.languageName = "en_US";
		Click(b.gameObject);
		Run(0.05f);
		Assert.Equal("Hi\nthere", l.GetComponent<UILabel>().text);
	}

	[Fact]
	public void StatusLabelsShowVersionAndDiamonds()
	{
		Menu();
		// The version label is v followed by Host.version, and the diamond label picks up a pref
		// change within 0.1 s.
		Assert.Equal("v" + Host.version, Find("/UI Root/Version").GetComponent<UILabel>().text);
		Pref("CurrentDiamond", 77);
		Run(0.1f);
		Assert.Equal("77", Find("/UI Root/Diamonds").GetComponent<UILabel>().text);
	}

	[Fact]
	public void BackButtonOpensQuitPanelOnceUnlessLocked()
	{
		GameObject quit = Host.NewPrefab("Others/UI Quit", "UI Quit");
		quit.AddComponent<BoxCollider2D>();
		quit.AddComponent<AndroidQuitGame>();
		new GameObject("Back").AddComponent<AndroidBackButton>().uiString = "Others/UI Quit";
		Run(0.05f);
		// Two Escape presses open only one quit panel and make one sound call.
		for (int i = 0; i < 2; i++) { Host.PressKey(KeyCode.Escape); Run(0.05f); }
		Assert.Equal(1, Count("UI Quit(Clone)"));
		Assert.Equal(1, MusicControl.seCall);
		// Tapping the panel quits the app.
		Click("UI Quit(Clone)");
		Assert.True(Host.quit);
		Object.Destroy(Find("UI Quit(Clone)"));
		// While the lock object is active, Escape opens nothing; clicking it releases the lock.
		AndroidBackButtonControl lk = Ui<AndroidBackButtonControl>("Lock");
		Run(0.05f);
		Host.PressKey(KeyCode.Escape);
		Run(0.05f);
		Assert.Equal(0, Count("UI Quit(Clone)"));
		Click(lk.gameObject);
		Host.PressKey(KeyCode.Escape);
		Run(0.05f);
		Assert.Equal(1, Count("UI Quit(Clone)"));
	}

	[Fact]
	public void BackgroundPausesOnlyARunningRound()
	{
		Menu();
		// On the menu, going to the background shows no pause panel.
		Host.ApplicationPause(true);
		Run(0.05f);
		Assert.Equal(0, Count("UI Pause(Clone)"));
		Round();
		GameObject m = Spawn("Enemy/Minion01", 2, 4);
		// A pause, a resume and another pause in a row still give only one panel.
		Host.ApplicationPause(true);
		Host.ApplicationPause(false);
		Host.ApplicationPause(true);
		Run(0.05f);
		Assert.Equal(1, Count("UI Pause(Clone)"));
		// The timer, the enemies and the music stand still until Resume.
		int timer = GameControl.enemyTimer;
		Vector3 at = m.transform.position;
		AudioSource bgm = Object.FindObjectOfType<MusicControl>().bgmAudioSource;
		Run(3);
		Assert.Equal(timer, GameControl.enemyTimer);
		Assert.Equal(at, m.transform.position);
		Assert.False(bgm.isPlaying);
		// Within 0.5 s of Resume the panel is gone and the timer, the enemy and the music are all
		// moving again.
		Click("/UI Root/UI Pause(Clone)/Resume");
		Run(0.5f);
		Assert.Null(Find("UI Pause(Clone)"));
		Assert.True(GameControl.enemyTimer > timer);
		Assert.NotEqual(at, m.transform.position);
		Assert.True(bgm.isPlaying);
	}

	[Fact]
	public void ShareScreenshotAndOpenUrl()
	{
		CallUrl u = Ui<CallUrl>("U");
		u.url = "https://example.com/x";
		Click(Ui<ButtonShare>("S").gameObject);
		Host.Frame();
		// One frame after the share click, no ReadPixels error has been logged, and the recorded
		// share carries a 720 × 1280 image.
		Assert.DoesNotContain(Host.logs, l => l.Contains("ReadPixels"));
		Click(u.gameObject);
		AndroidShare s = Assert.Single(AndroidSocialGate.shares);
		Assert.Equal(720, s.width);
		Assert.Equal(1280, s.height);
		// The URL button opens its url exactly once.
		Assert.Equal(new[] { "https://example.com/x" }, Host.urls);
	}

	[Fact]
	public void CheatAddsThousandDiamondsPerClick()
	{
		Pref("CurrentDiamond", 5);
		GameObject c = Ui<GameCheat>("C").gameObject;
		Click(c);
		Click(c);
		// Each click adds 1000: 5 + 2 × 1000 = 2005.
		Assert.Equal(2005, Pref("CurrentDiamond"));
	}

	[Fact]
	public void ColourThemeFollowsStyleInRange()
	{
		GameObject go = Go("S");
		UISprite ui = go.AddComponent<UISprite>();
		SpriteRenderer sr = go.AddComponent<SpriteRenderer>();
		ChangeStyle cs = go.AddComponent<ChangeStyle>();
		cs.isUISprite = cs.isSpriteRenderer = true;
		Color red = new Color(1, 0, 0);
		cs.style_2 = cs.style_4 = new Color(0, 1, 0);
		cs.style_3 = red;
		cs.style_13 = new Color(0, 0, 1);
		Run(0.05f);
		// Style 3 copies style_3 into both the UI sprite and the sprite renderer within 0.25 s.
		GameControl.colorStyle = 3;
		Run(0.25f);
		Assert.Equal(red, ui.color);
		Assert.Equal(red, sr.color);
		// Style 14 is outside 1 to 13, and both colours stay red.
		GameControl.colorStyle = 14;
		Run(0.3f);
		Assert.Equal(red, ui.color);
		Assert.Equal(red, sr.color);
	}

	[Fact]
	public void TimedHelpers()
	{
		ActivatedSomething a = Go("A").AddComponent<ActivatedSomething>();
		a.setTime = 1;
		GameObject hidden = a.something = Go("Hidden", null, false);
		Go("Temp").AddComponent<AutoDestroyObj>().setTime = 1;
		GameObject tri = Go("Tri");
		BoxCollider2D box = tri.AddComponent<BoxCollider2D>();
		CircleCollider2D circle = tri.AddComponent<CircleCollider2D>();
		AutoDisableTri d = tri.AddComponent<AutoDisableTri>();
		d.setTime = 1;
		d.box2D = d.circle2D = true;
		GameObject shake = Go("Shake");
		DOTweenShakeScale sh = shake.AddComponent<DOTweenShakeScale>();
		sh.setTimeSec = 0.3f;
		sh.duration = 0.4f;
		sh.strength = 1;
		sh.vibrato = 10;
		PreventMultipleClick p = Ui<PreventMultipleClick>("P");
		p.setTimeInterval = 0.5f;
		ParticleSystem ps = Go("Ps").AddComponent<ParticleSystem>();
		ps.gameObject.AddComponent<UnscaledTimeParticle>();
		// At 0.5 s the shake set for 0.3 s has started and removed its own component.
		Run(0.5f);
		Assert.NotEqual(Vector3.one, shake.transform.localScale);
		Assert.Null(shake.GetComponent<DOTweenShakeScale>());
		// After a click, the next one is refused until the 0.5 s interval has passed; at 1.1 s
		// clicks are accepted again.
		Click(p.gameObject);
		Assert.False(UICamera.Click(p.gameObject));
		// At 0.9 s the 0.4 s shake has ended at scale one, and none of the 1 s helpers has acted
		// yet. By 1.1 s all have: the hidden object is shown, Temp is destroyed and both colliders
		// are disabled.
		Run(0.4f);
		Assert.Equal(Vector3.one, shake.transform.localScale);
		Assert.False(hidden.activeSelf || !Find("Temp") || !box.enabled || !circle.enabled);
		Run(0.2f);
		Assert.True(hidden.activeSelf && !Find("Temp") && !box.enabled && !circle.enabled);
		Assert.True(UICamera.Click(p.gameObject));
		// With timeScale at 1, the particle helper has simulated nothing.
		Assert.Equal(0, ps.simulated);
		GameObject target = Go("Target");
		ClickDestroy cd = Ui<ClickDestroy>("CD");
		cd.destroyPath = "Target";
		cd.setTime = 0.5f;
		// With timeScale 0, ClickDestroy still removes its target between 0.4 and 0.6 s after the
		// click, and the particle helper advances by the 0.65 s of unscaled time.
		Time.timeScale = 0;
		Run(0.05f);
		Click(cd.gameObject);
		Run(0.4f);
		Assert.True(target);
		Run(0.2f);
		Assert.False(target);
		Assert.InRange(ps.simulated, 0.6f, 0.7f);
	}

	[Fact]
	public void PlacementAndUiHelpers()
	{
		GameObject root = Go("UI Root");
		GameObject parent = Go("Parent");
		// The parent is turned 90° about z. The child's local z quaternion of about -0.707 (the
		// sine of -45°) is a -90° turn that cancels it, leaving world rotation near zero.
		parent.transform.localRotation = Quaternion.Euler(0, 0, 90);
		Go("Child", parent).AddComponent<AutoRotationFixed>().fixedTarget = parent.transform;
		ButtonCancel bc = Ui<ButtonCancel>("BC");
		bc.button01 = bc.GetComponent<BoxCollider2D>();
		bc.button02 = Go("B2").AddComponent<BoxCollider2D>();
		Host.NewPrefab("Others/Thing", "Thing");
		CallSomething onClick = Ui<CallSomething>("CS");
		onClick.path = "Others/Thing";
		CallSomething auto = Go("CS2").AddComponent<CallSomething>();
		auto.path = "Others/Thing";
		// notNeedClick spawns Thing once on start, and the click on the other CallSomething makes
		// the second.
		auto.notNeedClick = true;
		FixedTransform f1 = Go("F1").AddComponent<FixedTransform>();
		f1.usePositionFixed = true;
		f1.positionX = 1;
		FixedTransform f2 = Go("F2").AddComponent<FixedTransform>();
		f2.useSuperFixed = f2.useScaleFixed = true;
		f2.scaleX = 2;
		GameObject ui = Host.NewPrefab("Others/Panel", "Panel");
		// The prefab is scaled by 3, but the spawned copy is moved under UI Root at (0, 100, 0)
		// with scale one.
		ui.transform.localScale = new Vector3(3, 3, 3);
		InstantiateNguiSet ns = ui.AddComponent<InstantiateNguiSet>();
		ns.usePositionFixed = true;
		ns.positionY = 100;
		Spawn("Others/Panel", 5, 5);
		Go("Cleaner").AddComponent<RestartCleaner>();
		GameControl.enemyTimer = 5;
		Run(0.1f);
		Assert.InRange(Find("Child").transform.localRotation.z, -0.72f, -0.70f);
		Assert.InRange(Find("Child").transform.rotation.z, -0.01f, 0.01f);
		Assert.Equal(1, Count("Thing(Clone)"));
		Click(bc.gameObject);
		Click(onClick.gameObject);
		// One click on ButtonCancel disables both of its colliders.
		Assert.False(bc.button01.enabled || bc.button02.enabled);
		Assert.Equal(2, Count("Thing(Clone)"));
		Transform panel = Find("Panel(Clone)").transform;
		Assert.Equal(root.transform, panel.parent);
		Assert.Equal(new Vector3(0, 100, 0), panel.localPosition);
		Assert.Equal(Vector3.one, panel.localScale);
		Assert.Equal(new Vector3(1, 0, 0), f1.transform.localPosition);
		// After both transforms are zeroed, only the useSuperFixed one is restored, to (2, 1, 1),
		// while the position-only one stays at zero.
		f1.transform.localPosition = f2.transform.localScale = Vector3.zero;
		Assert.True(Find("Cleaner"));
		// At enemyTimer 5 the cleaner was kept; at -1 it destroys its own object within 0.05 s.
		GameControl.enemyTimer = -1;
		Run(0.05f);
		Assert.Equal(Vector3.zero, f1.transform.localPosition);
		Assert.Equal(new Vector3(2, 1, 1), f2.transform.localScale);
		Assert.Null(Find("Cleaner"));
	}
}
