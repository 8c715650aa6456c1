/*
 * Drives the menu, results screen, store, rune, gift and purchase scripts through the World test
 * host. It then checks player prefs, UI labels, recorded sounds and logs, and the static state
 * kept by PlayGamesPlatform and the purchase manager. Tests build the UI by hand with Ui,
 * Scenes.Make and Scenes.Button. Fill gives a script's unset object fields real targets before its
 * startup code runs, and Run then lets time pass. Many Run durations sit on either side of a
 * delayed effect, so one check shows it has not yet happened and the next shows it has. Cloud
 * reads the saved game back as text so tests can match its contents.
 */
using System.Reflection;
using System.Text;
using UnityEngine;
using GooglePlayGames;
using GooglePlayGames.BasicApi;
using Xunit;

public class MenuTests : World
{
	// Gives a script's empty GameObject/label/sprite/collider fields their own child objects.
	static T Fill<T>(T c) where T : Component
	{
		// GetFields returns only public fields, and only fields that are still null are touched,
		// so wiring done before Fill is kept and fields of other types stay null.
		foreach (FieldInfo f in typeof(T).GetFields())
			if (f.GetValue(c) == null)
			{
				// GameObject fields get a child named after the field, made with the last flag
				// false; label, sprite and collider fields get a child carrying a new component of
				// exactly the field's type.
				if (f.FieldType == typeof(GameObject)) f.SetValue(c, Scenes.Make(f.Name, c.gameObject, null, false));
				else if (f.FieldType == typeof(UILabel) || f.FieldType == typeof(UISprite) || f.FieldType == typeof(BoxCollider2D))
					f.SetValue(c, Scenes.Make(f.Name, c.gameObject).AddComponent(f.FieldType));
			}
		// Returns the same component so a call can sit inside a declaration.
		return c;
	}
	static GameObject Root() { return Find("UI Root"); }
	static string Text(string path) { return Find(path).GetComponent<UILabel>().text; }
	/// <summary>
	/// Opens the save slot with conflicts resolved by longest playtime and decodes the bytes with
	/// Encoding.Default. s is only set inside the nested callbacks, so the text comes back only if
	/// both finish before the method returns; otherwise, or when the data is null, the result is
	/// null.
	/// </summary>
	static string Cloud()
	{
		string s = null;
		var sg = PlayGamesPlatform.Instance.SavedGame;
		sg.OpenWithAutomaticConflictResolution("Autosaved", DataSource.ReadCacheOrNetwork, ConflictResolutionStrategy.UseLongestPlaytime,
			(st, m) => sg.ReadBinaryData(m, (st2, d) => s = d == null ? null : Encoding.Default.GetString(d)));
		return s;
	}
	/// <summary>
	/// Inventory of the singleton purchase manager, used to see whether a product is still recorded
	/// as purchased.
	/// </summary>
	static AndroidInventory Inv() { return SA_Singleton<AndroidInAppPurchaseManager>.Instance.inventory; }

	[Fact]
	public void GameOverSavesResults()
	{
		Pref("CurrentDiamond", 100);
		Pref("HighestScore", 50);
		Round();
		SignIn();
		// The round starts from 100 diamonds and a best of 50, and it ends once crystalHP reaches
		// 0 with score 80, 7 diamonds and 2 trophies.
		GameControl.score = 80; GameControl.getDiamond = 7; GameControl.getTrophy = 2; GameControl.crystalHP = 0;
		Run(0.5f);
		// Half a second in, the results screen shows the old total with the gain beside it, and
		// nothing has been saved yet.
		Assert.Equal("100 (+7)", Text("/UI Root/UI GameOver(Clone)/Diamonds"));
		Assert.Equal("50", Text("/UI Root/UI GameOver(Clone)/Best"));
		Assert.Equal(100, Pref("CurrentDiamond"));
		Run(0.6f);
		// By 1.1 s the totals are written: 100 + 7 = 107 diamonds, best 80, and the first
		// character's score and trophy slots set to 80 and 2.
		Assert.Equal(new[] { 107, 80, 80, 2 }, new[] { Pref("CurrentDiamond"), Pref("HighestScore"), Pref("Score_1"), Pref("PlayerTrophy_1") });
		Assert.Equal(80, PlayGamesPlatform.scores["YOUR_LEADERBOARD_ID"]);
		// The cloud text begins with the same four values in this order, so the cloud save ran
		// after the new prefs were stored.
		Assert.StartsWith("107,80;80,2;", Cloud());
		Run(1f);
		// The Best label only shows the new record after the save.
		Assert.Equal("80", Text("/UI Root/UI GameOver(Clone)/Best"));
		// Restart removes the results screen; tapped at once, it still keeps the ended round's results.
		Click("/UI Root/UI GameOver(Clone)/Restart");
		Run(0.1f);
		Assert.Null(Find("UI GameOver(Clone)"));
		// The next round ends with 90 and 3 diamonds, and Restart is tapped only 0.1 s into its
		// results screen; by 1.2 s the totals still read 107 + 3 = 110 and best 90.
		GameControl.score = 90; GameControl.getDiamond = 3; GameControl.crystalHP = 0;
		Run(0.1f);
		Click("/UI Root/UI GameOver(Clone)/Restart");
		Run(1.2f);
		Assert.Equal(new[] { 110, 90, 90, 2 }, new[] { Pref("CurrentDiamond"), Pref("HighestScore"), Pref("Score_1"), Pref("PlayerTrophy_1") });
		Assert.Equal(90, PlayGamesPlatform.scores["YOUR_LEADERBOARD_ID"]);
		// A worse round lowers nothing.
		GameControl.score = 10; GameControl.crystalHP = 0;
		Run(1.2f);
		Assert.Equal(new[] { 110, 90, 90, 2 }, new[] { Pref("CurrentDiamond"), Pref("HighestScore"), Pref("Score_1"), Pref("PlayerTrophy_1") });
	}

	[Fact]
	public void BackToMenuReloadsGame()
	{
		Round();
		GameControl.score = 30; GameControl.crystalHP = 0;
		Run(0.2f);
		// Kept so the check after the tap can prove the Menu button brings a new controller rather
		// than reusing this one.
		GameControl old = Find("Main Camera").GetComponent<GameControl>();
		// Cleared so the music check below sees only sounds played after the Menu tap.
		Host.sounds.Clear();
		Click("/UI Root/UI GameOver(Clone)/Menu");
		Run(0.2f);
		Assert.NotSame(old, Find("Main Camera").GetComponent<GameControl>());
		Assert.Null(Find("UI GameOver(Clone)"));
		// After the reload the static state reads enemyTimer -1 and bgmCall 0, and the menu music
		// has been played.
		Assert.Equal(-1, GameControl.enemyTimer);
		Assert.Equal(0, MusicControl.bgmCall);
		Assert.Contains("music main", Host.sounds);
		// Leaving before the 1 s save still keeps the round's results.
		Assert.Equal(30, Pref("HighestScore"));
		Click("/UI Root/Start");
	}

	[Fact]
	public void FeedbackSettles()
	{
		Menu();
		// A slowed timeScale holds for more than 1.1 s and is back at 1 by 1.25 s.
		Time.timeScale = 0.25f;
		Run(1.1f);
		Assert.Equal(0.25f, Time.timeScale);
		Run(0.15f);
		Assert.Equal(1f, Time.timeScale);
		Transform cam = Find("Main Camera").transform;
		// A shake moves the camera off its rest point of (0, 0, -10), and it is back there exactly
		// 0.7 s later.
		FeedbackControl.shakeCamera = 3;
		Run(0.1f);
		Assert.NotEqual(new Vector3(0, 0, -10), cam.position);
		Run(0.6f);
		Assert.Equal(new Vector3(0, 0, -10), cam.position);
	}

	[Fact]
	public void ScorePulse()
	{
		Round();
		Run(2.1f);
		Transform score = Find("/UI Root/UI Game(Clone)/Score").transform;
		// The pulse scales the score label away from one within 0.05 s and returns it to exactly
		// one by 0.25 s.
		FeedbackControl.scoreFeedback = true;
		Run(0.05f);
		Assert.NotEqual(Vector3.one, score.localScale);
		Run(0.2f);
		Assert.Equal(Vector3.one, score.localScale);
	}

	[Fact]
	public void SoundsAndMuteSwitches()
	{
		Menu();
		// seCall = 1 plays exactly one click, with no repeat within 0.1 s.
		MusicControl.seCall = 1;
		Run(0.1f);
		Assert.Single(Host.sounds, "click");
		VolumeSwitch se = Fill(Ui<VolumeSwitch>("SE")), bgm = Fill(Ui<VolumeSwitch>("BGM"));
		se.bgmFseT = true;
		Click btn = Ui<Click>("Button");
		Run(0.05f);
		// Muting SE first means the button click that follows is silent: SeMute becomes 1, the off
		// marker shows and the click count stays at one.
		Click(se.gameObject);
		Click(btn.gameObject);
		Run(0.05f);
		Assert.Equal(1, Pref("SeMute"));
		Assert.True(se.turnOFF.activeSelf);
		Assert.Single(Host.sounds, "click");
		// Turning SE back on clears SeMute, and the next button click is heard, which makes two
		// clicks.
		Click(se.gameObject);
		Click(btn.gameObject);
		Run(0.05f);
		Assert.Equal(0, Pref("SeMute"));
		Assert.Equal(2, Host.sounds.FindAll(s => s == "click").Count);
		// The BGM switch stores BgmMute 1 and stops the music source.
		Click(bgm.gameObject);
		Run(0.05f);
		Assert.Equal(1, Pref("BgmMute"));
		Assert.False(Object.FindObjectOfType<MusicControl>().bgmAudioSource.isPlaying);
		// SE is muted again and both static flags are cleared by hand, so only the stored prefs
		// can set them back when the menu loads.
		Click(se.gameObject);
		MusicControl.seOFF = MusicControl.bgmOFF = false;
		Menu();
		Assert.True(MusicControl.seOFF && MusicControl.bgmOFF);
	}

	[Fact]
	public void StorePanelsSwitch()
	{
		Menu();
		Host.NewPrefab("Others/UI Guardian", "UI Guardian");
		Host.NewPrefab("Others/UI Diamond", "UI Diamond");
		// The store panel is built by hand; with its fields filled, it opens the guardian page
		// first and shows the diamond icon.
		ChangePanel store = Fill(Scenes.Make("UI Store", Root()).AddComponent<ChangePanel>());
		ToggleStore toggle = Ui<ToggleStore>("Toggle");
		toggle.changePanel = store;
		QuitStore quit = Ui<QuitStore>("Quit");
		quit.storeUI = store.gameObject;
		Run(0.05f);
		Assert.NotNull(Find("/UI Root/UI Store/UI Guardian(Clone)"));
		Assert.True(store.iconDiamond.activeSelf);
		// Each toggle swaps pages, so only one page clone exists at a time.
		Click(toggle.gameObject);
		Run(0.05f);
		Assert.NotNull(Find("/UI Root/UI Store/UI Diamond(Clone)"));
		Assert.Equal(0, Count("UI Guardian(Clone)"));
		Click(toggle.gameObject);
		Run(0.05f);
		Assert.NotNull(Find("/UI Root/UI Store/UI Guardian(Clone)"));
		Assert.Equal(0, Count("UI Diamond(Clone)"));
		// Quit removes the store together with the page inside it.
		Click(quit.gameObject);
		Run(0.05f);
		Assert.Null(Find("UI Store"));
		Assert.Equal(0, Count("UI Guardian(Clone)"));
	}

	[Fact]
	public void SkillUpgrade()
	{
		Menu();
		SignIn();
		Pref("GetPlayer_2", 1); Pref("CurrentPlayer", 2); Pref("CurrentDiamond", 800);
		PlayerPrefs.SetString("CurrentLanguage", "en_US");
		GameObject store = Scenes.Make("UI Store(Clone)", Root());
		SkillLevelUpButton yes = null;
		// Builds a fresh guardian page inside the store plus a confirmation panel, returns its Yes
		// button through yes, and waits 0.3 s so both finish starting. Every call makes new
		// objects because a confirmed upgrade removes the panel.
		UIGuardian Page()
		{
			UIGuardian g = Fill(Scenes.Make("UI Guardian(Clone)", store).AddComponent<UIGuardian>());
			GameObject check = Scenes.Make("UI Check", Root());
			yes = Scenes.Button<SkillLevelUpButton>("Yes", check);
			yes.uiCheckPanel = check;
			Fill(yes);
			Run(0.3f);
			return g;
		}
		UIGuardian page = Page();
		// Skill_2 is unset and shows as Lv. 1, and after Skill_2 becomes 1 it shows Lv. 2, so the
		// shown level is the stored value plus one.
		Assert.Equal("Lv. 1", page.uiSkillLevel.text);
		Assert.True(page.uiSkillLevelButtonTrigger.enabled);
		Assert.Contains("cooldown", yes.label.text);
		// Confirming costs 750, leaving 800 - 750 = 50 diamonds; Skill_2 goes to 1, the cloud save
		// is refreshed and the confirmation panel closes.
		Click(yes.gameObject);
		Run(0.05f);
		Assert.Equal(50, Pref("CurrentDiamond"));
		Assert.Equal(1, Pref("Skill_2"));
		Assert.Contains(";1,0,0,1;", Cloud());
		Assert.Null(Find("UI Check"));
		page = Page();
		Assert.Equal("Lv. 2", page.uiSkillLevel.text);
		// With 50 diamonds left the upgrade trigger is off, and a further Yes changes nothing.
		Assert.False(page.uiSkillLevelButtonTrigger.enabled);
		Click(yes.gameObject);
		Run(0.05f);
		Assert.Equal(new[] { 50, 1 }, new[] { Pref("CurrentDiamond"), Pref("Skill_2") });
		// The tabs pick a character; an owned one with 750 diamonds can be upgraded and becomes current.
		Pref("GetPlayer_3", 1); Pref("Score_3", 40); Pref("PlayerTrophy_3", 2); Pref("Skill_5", 8); Pref("CurrentDiamond", 750);
		page = Page();
		// Each call makes a new tab for the given character number and clicks it, so the page
		// redraws for that character.
		void Pick(int num)
		{
			UIGuardianButton tab = Ui<UIGuardianButton>("Tab");
			tab.uiGuardian = page; tab.num = num;
			Click(tab.gameObject);
			Run(0.05f);
		}
		Pick(3);
		Assert.True(page.introductionLabel03.activeSelf && page.player03.activeSelf && page.trophy02.activeSelf);
		Assert.Equal(new[] { "40", "Lv. 1" }, new[] { page.scoreLabel.text, page.uiSkillLevel.text });
		Assert.True(page.uiSkillLevelButtonTrigger.enabled);
		// GetPlayer_5 was never set and Skill_5 is 8: the page shows Lv. Max with the trigger off,
		// score 0 and the no-trophy marker.
		Pick(5);
		Assert.True(page.introductionLabel05.activeSelf && page.noTrophy.activeSelf && !page.introductionLabel03.activeSelf);
		Assert.Equal(new[] { "0", "Lv. Max" }, new[] { page.scoreLabel.text, page.uiSkillLevel.text });
		Assert.False(page.uiSkillLevelButtonTrigger.enabled);
		Pick(3);
		// No Run follows, so the upgrade (750 - 750 = 0 diamonds) and the switch of CurrentPlayer
		// to 3 happen inside the click itself.
		Click(yes.gameObject);
		Assert.Equal(new[] { 0, 1, 3 }, new[] { Pref("CurrentDiamond"), Pref("Skill_3"), Pref("CurrentPlayer") });
		CallSkillPanel call = Ui<CallSkillPanel>("Skill");
		// The skill panel is only created on the next frame, not during the click.
		Click(call.gameObject);
		Assert.Null(Find("UI Check Player Skill(Clone)"));
		Host.Frame();
		Assert.NotNull(Find("UI Check Player Skill(Clone)"));
	}

	[Fact]
	public void DiamondShopUnpaid()
	{
		Menu();
		Scenes.Make("IAP").AddComponent<IAPManager>();
		// Product 1 is marked as already bought before the shop starts.
		Pref("IAPItem_1", 1);
		UIDiamond shop = Fill(Scenes.Make("UI Diamond(Clone)", Root()).AddComponent<UIDiamond>());
		UIDiamondButton B(int num, bool buy)
		{
			UIDiamondButton b = Scenes.Button<UIDiamondButton>("B" + num, shop.gameObject);
			b.uiDiamond = shop; b.num = num; b.isBuyButton = buy;
			return Fill(b);
		}
		// Button 1 is an owned buy button, 4 is a buy button not yet owned, and 5 is a tab that
		// does not buy.
		UIDiamondButton owned = B(1, true), pack = B(4, true), tab = B(5, false);
		Run(0.05f);
		// Within 0.05 s the manager has logged its connection result.
		Assert.Contains(Host.logs, l => l.StartsWith("Connection Response: 0"));
		// An owned item shows its select marker and refuses clicks.
		Assert.True(owned.selectButton.activeSelf);
		Assert.False(UICamera.Click(owned.gameObject));
		// The tab sets the selection to 5 and shows its label. The buy button then starts a
		// purchase whose logged response is 1, which credits no diamonds and leaves the pack
		// unrecorded.
		Click(tab.gameObject);
		Click(pack.gameObject);
		Run(0.15f);
		Assert.Equal(5, shop.select);
		Assert.True(shop.label05.activeSelf);
		Assert.Contains(Host.logs, l => l.StartsWith("Purchased Response: 1"));
		Assert.Equal(0, Pref("CurrentDiamond"));
		Assert.False(Inv().IsProductPurchased("diamond_pack_1"));
		// By 0.35 s after the clicks the shop panel is gone.
		Run(0.2f);
		Assert.Null(Find("UI Diamond(Clone)"));
	}

	[Fact]
	public void RuneShopUnlock()
	{
		Menu();
		PlayerPrefs.SetString("CurrentLanguage", "en_US");
		Pref("CurrentDiamond", 900);
		UIRune laser = Fill(Ui<UIRune>("Laser", false));
		laser.runeName = "RuneLaser";
		UIRuneDesControl shop = Fill(Scenes.Make("UI Rune(Clone)", Root()).AddComponent<UIRuneDesControl>());
		UIRuneDes tab = Ui<UIRuneDes>("Tab");
		tab.uiRune = shop; tab.num = 2;
		RuneSelect sword = Fill(Ui<RuneSelect>("Sword"));
		sword.runeName = "RuneSword"; sword.runeNum = 4;
		Run(0.05f);
		// RuneLaser is unset, so the laser entry reads Lock.
		Assert.Equal("Lock", laser.uiLevel.text);
		// RuneSword is unset too, so its select button ignores clicks.
		Assert.False(UICamera.Click(sword.gameObject));
		Click(tab.gameObject);
		// Builds a confirmation panel with a Yes button and waits 0.3 s for it to start; each try
		// needs a new one because a confirmed unlock removes it.
		RuneLevelUp Yes()
		{
			GameObject check = Scenes.Make("UI Check", Root());
			RuneLevelUp y = Scenes.Button<RuneLevelUp>("Yes", check);
			y.uiCheckPanel = check;
			Fill(y);
			Run(0.3f);
			return y;
		}
		// The unlock costs 800: 900 - 800 = 100 diamonds are left, RuneLaser becomes 1 and the
		// label reads Lv. 1.
		Click(Yes().gameObject);
		Run(0.15f);
		Assert.Equal(new[] { 100, 1 }, new[] { Pref("CurrentDiamond"), Pref("RuneLaser") });
		Assert.Equal("Lv. 1", laser.uiLevel.text);
		Assert.Null(Find("UI Check"));
		// With 100 diamonds left, a second confirmation changes nothing.
		Click(Yes().gameObject);
		Run(0.05f);
		Assert.Equal(new[] { 100, 1 }, new[] { Pref("CurrentDiamond"), Pref("RuneLaser") });
	}

	[Fact]
	public void GiftAndAdsTimers()
	{
		// The seconds towards a minute count on across a return to the menu.
		Menu();
		Run(40);
		Menu();
		GameControl gc = Find("Main Camera").GetComponent<GameControl>();
		// Both frequencies are set straight after the reload, before the first second has passed.
		gc.setGiftMinFrequency = 2; gc.setAdsMinFrequency = 1;
		GetFreeButton free = Ui<GetFreeButton>("Free");
		RemainingTime left = Ui<RemainingTime>("Left", false);
		left.isGift = true;
		ButtonGift gift = Fill(Ui<ButtonGift>("Gift"));
		gift.changePanel = Fill(Scenes.Make("UI Store", Root()).AddComponent<ChangePanel>());
		Run(1);
		// free converts to false because the free button has been destroyed; no reward is ready
		// after 41 s.
		Assert.False(free);
		Assert.Equal("2 min", left.GetComponent<UILabel>().text);
		Assert.False(UICamera.Click(gift.gameObject));
		// 40 + 1 + 19.5 = 60.5 s have now passed since the first menu load, so one minute has
		// counted. One minute remains for the gift, and the one-minute ad timer has unlocked
		// rewarded ads.
		Run(19.5f);
		Assert.Equal("1 min", left.GetComponent<UILabel>().text);
		Assert.True(GameControl.rewardedAdsUnlock);
		// The free button is made again now that ads are unlocked, and this time it survives.
		free = Ui<GetFreeButton>("Free");
		// Another 60 s completes the second minute, so the gift becomes ready.
		Run(60);
		Assert.True(GameControl.youHaveGift);
		Assert.True(free);
		// Claiming the gift clears both gift prefs at once, with no Run.
		Click(gift.gameObject);
		Assert.Equal(new[] { 0, 0 }, new[] { Pref("GiftTimeMin"), Pref("YouHaveGift") });
		GetDiamondsShow show = Ui<GetDiamondsShow>("Show", false);
		// With first and repeat times of 0.2 s and a stop value of 3, no diamonds land by 1.4 s.
		// By 1.5 s, 120 have been credited and the diamond sound has played four times.
		show.setFirstTime = show.setRepeatTime = 0.2f; show.setStopValue = 3;
		Run(1.4f);
		Assert.Equal(0, Pref("CurrentDiamond"));
		Run(0.1f);
		Assert.Equal(120, Pref("CurrentDiamond"));
		Assert.Equal(4, Host.sounds.FindAll(s => s == "diamond").Count);
	}

	[Fact]
	public void RuneSelectBudget()
	{
		Menu();
		string[] names = { "RuneMagnet", "RuneLaser", "RuneElectric" };
		RuneSelect[] r = new RuneSelect[3];
		// All three runes are owned, with runeNum 1 to 3.
		for (int i = 0; i < 3; i++)
		{
			Pref(names[i], 1);
			r[i] = Fill(Ui<RuneSelect>(names[i]));
			r[i].runeName = names[i]; r[i].runeNum = i + 1;
		}
		Run(0.05f);
		Click(r[0].gameObject); Click(r[1].gameObject);
		// Two active runes leave RunePoint at -2.
		Assert.Equal(new[] { 1, 1, 0, -2 }, new[] { Pref("RuneMagnetON"), Pref("RuneLaserON"), Pref("RuneElectricON"), Pref("RunePoint") });
		Click(r[2].gameObject);
		// Selecting the third rune turns both others off, leaving one active and RunePoint -1.
		Assert.Equal(new[] { 0, 0, 1, -1 }, new[] { Pref("RuneMagnetON"), Pref("RuneLaserON"), Pref("RuneElectricON"), Pref("RunePoint") });
		// A second click on the active rune turns it off and RunePoint returns to 0. At every step
		// here the points equal minus the count of active runes.
		Click(r[2].gameObject);
		Assert.Equal(new[] { 0, 0 }, new[] { Pref("RuneElectricON"), Pref("RunePoint") });
	}

	[Fact]
	public void PaidProductsCredited()
	{
		// Products marked paid before the manager exists are handled when it starts: no_ads sets
		// IAPItem_1, and diamond_pack_2 is credited and no longer recorded as purchased.
		AndroidInAppPurchaseManager.MarkPaidForTest("no_ads");
		AndroidInAppPurchaseManager.MarkPaidForTest("diamond_pack_2");
		Scenes.Make("IAP").AddComponent<IAPManager>();
		Run(0.05f);
		Assert.Equal(1, Pref("IAPItem_1"));
		Assert.False(Inv().IsProductPurchased("diamond_pack_2"));
		// Once the manager is running, marking a product paid takes effect at once with no Run;
		// 4500 is the total after both packs.
		AndroidInAppPurchaseManager.MarkPaidForTest("diamond_pack_1");
		Assert.Equal(4500, Pref("CurrentDiamond"));
		Assert.False(Inv().IsProductPurchased("diamond_pack_1"));
		// double_diamond sets IAPItem_3.
		AndroidInAppPurchaseManager.MarkPaidForTest("double_diamond");
		Assert.Equal(1, Pref("IAPItem_3"));
	}
}
