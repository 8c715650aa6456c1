// The engine's part that Unity's editor would hold: the scenes and prefabs, built in code with only the objects
// the scripts look up. Every other Resources path stays a blank placeholder.
using System;
using UnityEngine;

public static class Scenes
{
	/// <summary>
	/// Name of the last scene that Build made; Program prints it after the Menu click to show which
	/// scene it ended in.
	/// </summary>
	public static string current;

	// Sets the scene hook and registers the prefabs (again after each Host.Reset).
	public static void Install()
	{
		// Build becomes the hook that receives each scene's name, so Program's
		// LoadScene("Loading") arrives there.
		Host.sceneLoader = Build;
		// Prefabs registers every Resources path that the scripts instantiate, before any scene
		// can ask for one.
		Prefabs();
	}

	/// <summary>
	/// Sets the active state last, after the parent and tag, so an object made with active false
	/// starts hidden until a script shows it.
	/// </summary>
	public static GameObject Make(string name, GameObject parent = null, string tag = null, bool active = true)
	{
		GameObject go = new GameObject(name);
		if (parent != null) go.transform.parent = parent.transform;
		if (tag != null) go.tag = tag;
		go.SetActive(active);
		return go;
	}

	/// <summary>
	/// UILabel goes on before T, so T finds its label on the object; T is returned so callers can
	/// set its fields.
	/// </summary>
	public static T Label<T>(string name, GameObject parent) where T : Component
	{
		GameObject go = Make(name, parent);
		go.AddComponent<UILabel>();
		return go.AddComponent<T>();
	}

	/// <summary>
	/// Every button is a UISprite with a BoxCollider2D plus its script T; Program clicks such
	/// objects by path, as with "/UI Root/Start".
	/// </summary>
	public static T Button<T>(string name, GameObject parent) where T : Component
	{
		GameObject go = Make(name, parent);
		go.AddComponent<UISprite>();
		go.AddComponent<BoxCollider2D>();
		return go.AddComponent<T>();
	}

	/// <summary>
	/// Only "Loading", "Story" and "Game" build anything; any other name still sets current and
	/// prints, but leaves the scene empty.
	/// </summary>
	static void Build(string scene)
	{
		current = scene;
		Console.WriteLine("[scene] " + scene);
		if (scene == "Loading")
		{
			GameObject go = Make("Loading");
			go.AddComponent<GPSManager>();
			go.AddComponent<Loading>();
		}
		else if (scene == "Story")
		{
			Make("GPSManager").AddComponent<GPSManager>();
			CloudLoading story = Make("Story").AddComponent<CloudLoading>();
			// The transition object starts inactive as a child of Story and is handed to
			// CloudLoading.
			story.transitionOut = Make("Transition Out", story.gameObject, null, false);
		}
		else if (scene == "Game")
			Game();
	}

	static void Game()
	{
		// The "MainCamera" tag is what Camera.main finds, which Program's Attack uses to turn an
		// enemy's position into a screen point.
		GameObject cam = Make("Main Camera", null, "MainCamera");
		cam.transform.position = new Vector3(0, 0, -10);
		cam.AddComponent<Camera>();
		cam.AddComponent<GameControl>();
		cam.AddComponent<EnemyLair>();
		cam.AddComponent<FeedbackControl>();
		cam.AddComponent<AutoPause>();

		// The "Crystal" tag is how Attack finds the point it measures enemy distances from; the
		// crystal sits at y -3, below the player's y -1.5.
		GameObject crystal = Make("Crystal", null, "Crystal");
		crystal.transform.position = new Vector3(0, -3, 0);
		crystal.AddComponent<CircleCollider2D>().radius = 0.4f;
		crystal.AddComponent<Crystal>();

		// The names follow the paths other code looks up: "/UI Root/Start" here, and "/UI Root/UI
		// Game(Clone)/Score" once UI Game is instantiated under this root.
		GameObject root = Make("UI Root");
		GameObject uiCam = Make("Camera", root);
		uiCam.AddComponent<Camera>();
		uiCam.AddComponent<UICamera>();
		Button<DoStartGame>("Start", root);
		Make("Title", root).AddComponent<SpecialTitle>();
		Label<CurrentDiamond>("Diamonds", root);
		Label<HighestScore>("Best", root);
		Label<VersionLabel>("Version", root);

		MusicControl music = Make("MusicControl").AddComponent<MusicControl>();
		music.bgmAudioSource = music.gameObject.AddComponent<AudioSource>();
		music.seAudioSource = music.gameObject.AddComponent<AudioSource>();
		// The clips are bare named AudioClips; the MusicControl gets two separate sources, one for
		// music and one for effects.
		music.mainBGM = new AudioClip { name = "main" };
		music.gameBGM = new AudioClip { name = "game" };
		music.gameOverBGM = new AudioClip { name = "gameover" };

		Make("GPSManager").AddComponent<GPSManager>();
	}

	/// <summary>
	/// Returns the tagged body so callers add their own AI script and set its fields.
	/// </summary>
	static GameObject Body(string path, string name, string tag, float radius)
	{
		GameObject go = Host.NewPrefab(path, name);
		go.tag = tag;
		go.AddComponent<Rigidbody2D>();
		go.AddComponent<CircleCollider2D>().radius = radius;
		return go;
	}

	static ParticleSystem Particle(string name, GameObject parent)
	{
		return Make(name, parent).AddComponent<ParticleSystem>();
	}

	static void Prefabs()
	{
		for (int i = 1; i <= 6; i++)
		{
			// Player01 to Player06 at "Player/Player0" + i, matching GameControl's
			// Spawn("Player/Player0" + currentPlayer).
			GameObject player = Body("Player/Player0" + i, "Player0" + i, "Player", 0.1f);
			player.transform.position = new Vector3(0, -1.5f, 0);
			player.AddComponent<PlayerControl>();
			// The entrance: rises from below the screen; the body takes hits once it has arrived.
			player.GetComponent<CircleCollider2D>().enabled = false;
			TweenPosition entrance = player.AddComponent<TweenPosition>();
			entrance.from = new Vector3(0, -6, 0);
			entrance.to = player.transform.position;
			PlayerDebut debut = player.AddComponent<PlayerDebut>();
			debut.debutParticle01 = Make("Debut 1", player);
			debut.debutParticle02 = Make("Debut 2", player, null, false);
			Make("Sword", player).AddComponent<Sword>();
		}
		for (int i = 1; i <= 3; i++) Effect("Player/Skill/ComboLv" + i, null, 5);
		// Skill02 to Skill06 carry the "SkillDestroy" tag and, through Effect, a radius-6 trigger
		// that lasts 1 s; SkillButton points PlayerSkill.path at these paths.
		for (int i = 2; i <= 6; i++) Effect("Player/Skill/Skill0" + i, "SkillDestroy", 1);

		Body("Enemy/Minion01", "Minion01", "Enemy", 0.25f).AddComponent<MinionAI01>();
		MinionAI02 dasher = Body("Enemy/Minion02", "Minion02", "Enemy", 0.25f).AddComponent<MinionAI02>();
		dasher.runReadyParticle = Make("Run Ready", dasher.gameObject);
		Body("Enemy/Minion03", "Minion03", "Enemy", 0.3f).AddComponent<MinionAI03>();
		// Minion03Lv2 reuses MinionAI03 with a larger collider, setHp 8 and diamondReward 2.
		MinionAI03 big = Body("Enemy/Minion03Lv2", "Minion03Lv2", "Enemy", 0.35f).AddComponent<MinionAI03>();
		big.setHp = 8;
		big.diamondReward = 2;
		Body("Enemy/Minion04", "Minion04", "Enemy", 0.3f).AddComponent<MinionAI04>();
		Body("Enemy/Minion04(Small)", "Minion04(Small)", "Enemy", 0.15f).AddComponent<MinionAI04Small>();
		MinionAI05 charger = Body("Enemy/Minion05", "Minion05", "Enemy", 0.25f).AddComponent<MinionAI05>();
		charger.runReadyParticle = Make("Run Ready", charger.gameObject);
		// Minion06 reuses the Minion02 script and differs only by its freezing and dead particle
		// paths.
		MinionAI02 freezer = Body("Enemy/Minion06", "Minion06", "Enemy", 0.25f).AddComponent<MinionAI02>();
		freezer.runReadyParticle = Make("Run Ready", freezer.gameObject);
		freezer.freezingPath = "Particle/Enemy/Minion06Freezing";
		freezer.deadPath = "Particle/Enemy/Minion06Dead";
		Bomb("Enemy/Minion07", "Minion07");
		// Minion08 likewise reuses the Minion05 script with its own explosion and dead particle
		// paths.
		MinionAI05 charger2 = Body("Enemy/Minion08", "Minion08", "Enemy", 0.25f).AddComponent<MinionAI05>();
		charger2.runReadyParticle = Make("Run Ready", charger2.gameObject);
		charger2.explosionParticlePath = "Particle/Enemy/Minion08Explosion";
		charger2.deadParticlePath = "Particle/Enemy/Minion08Dead";

		// The blast has a radius-1 circle and no tag, and MinionAI06Explosion gets a
		// setDestroyTime of 0.5.
		GameObject blast = Host.NewPrefab("Particle/Enemy/Minion07Explosion", "Minion07Explosion");
		blast.AddComponent<CircleCollider2D>().radius = 1;
		blast.AddComponent<MinionAI06Explosion>().setDestroyTime = 0.5f;

		// Boss prefab paths are lowercase ("Enemy/boss01"), while the object name "Boss01" makes
		// the "Boss01(Clone)" that Program's Bosses searches for. Rewards rise 10, 15, 20, 25 from
		// boss 1 to boss 4.
		BossAI01 boss1 = Body("Enemy/boss01", "Boss01", "Enemy", 0.6f).AddComponent<BossAI01>();
		boss1.protectedArea = Area(boss1.gameObject);
		boss1.protectedFireParticle = Particle("Fire", boss1.gameObject);
		boss1.restParticle = Particle("Rest", boss1.gameObject);
		boss1.diamondReward = 10;
		// The arrow is tagged "Enemy", so Attack may choose it as its target when it is nearest
		// the crystal.
		Boss01Attack arrow = Body("Particle/Enemy/Boss01/Boss01Attack", "Boss01Attack", "Enemy", 0.2f).AddComponent<Boss01Attack>();
		arrow.runReadyParticle = Make("Run Ready", arrow.gameObject);
		arrow.setMoveSpeed = 100;

		// Boss 2 has no script of its own: it is a MinionAI03 with isBoss set and setHp 60.
		MinionAI03 boss2 = Body("Enemy/boss02", "Boss02", "Enemy", 0.6f).AddComponent<MinionAI03>();
		boss2.isBoss = true;
		boss2.setHp = 60;
		boss2.diamondReward = 15;

		BossAI03 boss3 = Body("Enemy/boss03", "Boss03", "Enemy", 0.6f).AddComponent<BossAI03>();
		boss3.protectedArea = Area(boss3.gameObject);
		boss3.protectedWall = Make("Wall", boss3.gameObject);
		boss3.destroyObj = Make("Boss Set", boss3.gameObject);
		boss3.protectedFireParticle = Particle("Fire", boss3.gameObject);
		boss3.restParticle = Particle("Rest", boss3.gameObject);
		boss3.diamondReward = 20;

		BossAI04 boss4 = Body("Enemy/boss04", "Boss04", "Enemy", 0.6f).AddComponent<BossAI04>();
		boss4.protectedArea = Area(boss4.gameObject);
		boss4.protectedFireParticle = Particle("Fire", boss4.gameObject);
		boss4.restParticle = Particle("Rest", boss4.gameObject);
		boss4.diamondReward = 25;

		GameObject diamond = Host.NewPrefab("Item/Diamond", "Diamond");
		diamond.tag = "Item";
		// The diamond's collider starts disabled; no enabling code appears here.
		diamond.AddComponent<BoxCollider2D>().enabled = false;
		diamond.AddComponent<Diamond>();
		GameObject got = Host.NewPrefab("Item/Get Diamond", "Get Diamond");
		got.AddComponent<UILabel>();
		got.AddComponent<DiamondLabel>();
		got.AddComponent<AutoDestroyObj>().setTime = 1;
		foreach (string rune in new[] { "RuneLaser", "RuneElectric", "RuneSword", "RuneShield" })
		{
			// "Item/" + rune is the path that GameControl.CallRune instantiates; Tech.path names
			// the effect registered on the next line, which has a "SkillDamage" field-wide
			// trigger.
			GameObject pickup = Host.NewPrefab("Item/" + rune, rune);
			pickup.AddComponent<BoxCollider2D>().enabled = false;
			pickup.AddComponent<Tech>().path = "Player/Skill/" + rune;
			Effect("Player/Skill/" + rune, "SkillDamage", 1);
		}

		GameObject title = Host.NewPrefab("Others/Title Random", "Title Random");
		ChangeTitle change = title.AddComponent<ChangeTitle>();
		change.title01 = Make("Title 1", title, null, false);
		change.title02 = Make("Title 2", title, null, false);
		change.title03 = Make("Title 3", title, null, false);
		change.title04 = Make("Title 4", title, null, false);
		change.title05 = Make("Title 5", title, null, false);
		change.title06 = Make("Title 6", title, null, false);

		// Copies are named "UI Game(Clone)", which gives Program's Attack path and GameControl's
		// Score path once the copy sits under UI Root.
		GameObject ui = Host.NewPrefab("Others/UI Game", "UI Game");
		ui.AddComponent<InstantiateNguiSet>();
		ui.AddComponent<RestartCleaner>();
		Make("Score", ui).AddComponent<UILabel>();
		Button<ButtonAttack>("Attack", ui);
		// The skill panel: UISkillEnable shows the current character's part.
		UISkillEnable skills = ui.AddComponent<UISkillEnable>();
		skills.noSkill = Make("No Skill", ui, null, false);
		skills.skill03 = Make("Skill Ice Demon", ui, null, false);
		Make("Skill Ice Demon bg", skills.skill03).AddComponent<UISprite>();
		skills.skill02 = SkillButton(ui, 2);
		skills.skill04 = SkillButton(ui, 4);
		skills.skill05 = SkillButton(ui, 5);
		skills.skill06 = SkillButton(ui, 6);

		GameObject over = Host.NewPrefab("Others/UI GameOver", "UI GameOver");
		over.AddComponent<InstantiateNguiSet>();
		Label<DiamondTotal>("Diamonds", over);
		Label<HighestScore>("Best", over);
		// Restart both starts a round and, through ClickDestroy, removes this game-over panel;
		// Menu is the button Program clicks at the end.
		Button<DoStartGame>("Restart", over).gameObject.AddComponent<ClickDestroy>().target = over;
		Button<DoBackToMain>("Menu", over);

		GameObject pause = Host.NewPrefab("Others/UI Pause", "UI Pause");
		pause.AddComponent<InstantiateNguiSet>();
		// The Resume button sets the time scale back, and ClickDestroy removes the pause panel.
		Button<UIPause>("Resume", pause).gameObject.AddComponent<ClickDestroy>().target = pause;

		// Boss 3's fire and ice: five parts shown one by one.
		foreach (string name in new[] { "Boss03AttackFire", "Boss03AttackIce" })
		{
			Boss03Attack attack = Host.NewPrefab("Particle/Enemy/Boss03/" + name, name).AddComponent<Boss03Attack>();
			// The five parts start inactive, so Boss03Attack can show them in turn.
			attack.obj01 = Make("1", attack.gameObject, null, false);
			attack.obj02 = Make("2", attack.gameObject, null, false);
			attack.obj03 = Make("3", attack.gameObject, null, false);
			attack.obj04 = Make("4", attack.gameObject, null, false);
			attack.obj05 = Make("5", attack.gameObject, null, false);
			attack.setStandby = 1;
			attack.setInterval = 0.5f;
			attack.setEndTime = 2;
		}
		// Boss 4's gun, then its lasers: a half of the field, or a quarter of it.
		Effect("Particle/Enemy/Boss04/Boss04Gun", null, 8);
		foreach (string side in new[] { "Left", "Right", "LeftUp", "LeftDown", "RightUp", "RightDown" })
		{
			// Each laser is a child collider inside its effect, which removes itself after 2 s.
			GameObject laser = Make("Laser", Effect("Particle/Enemy/Boss04/Boss04" + side, null, 2));
			float y = side.EndsWith("Up") ? 2.5f : side.EndsWith("Down") ? -2.5f : 0;
			// For "LeftUp": x -1.4, y 2.5 and a 2.8 by 5 box cover x -2.8 to 0 and y 0 to 5, a
			// quarter; "Left" has y 0 and height 10, so it covers y -5 to 5, a half.
			laser.transform.position = new Vector3(side.StartsWith("Left") ? -1.4f : 1.4f, y, 0);
			laser.AddComponent<BoxCollider2D>().size = new Vector2(2.8f, y == 0 ? 10 : 5);
			laser.AddComponent<Boss04Laser>();
		}
	}

	// An effect that removes itself after setTime; with a tag, a trigger over the whole field that the enemies react to.
	static GameObject Effect(string path, string tag, float setTime)
	{
		// The object name is the last path segment: "Player/Skill/RuneLaser" gives "RuneLaser".
		GameObject go = Host.NewPrefab(path, path.Substring(path.LastIndexOf('/') + 1));
		if (tag != null)
		{
			go.tag = tag;
			go.AddComponent<CircleCollider2D>().radius = 6;
		}
		go.AddComponent<AutoDestroyObj>().setTime = setTime;
		return go;
	}

	// A character's skill button, shown by UISkillEnable.
	static GameObject SkillButton(GameObject ui, int player)
	{
		PlayerSkill skill = Button<PlayerSkill>("Skill0" + player, ui);
		skill.setPlayerNumber = player;
		skill.path = "Player/Skill/Skill0" + player;
		ClickSkillAudio audio = skill.gameObject.AddComponent<ClickSkillAudio>();
		audio.shakeNumber = 3;
		audio.soundEffectNumber = 7;
		// Made inactive only after its components are added, so UISkillEnable decides which button
		// shows.
		skill.gameObject.SetActive(false);
		return skill.gameObject;
	}

	// The boss's protected area: pushes the player out, starts hidden until ClearArea shows it.
	static GameObject Area(GameObject boss)
	{
		// Each boss gets its own area as an inactive child, with a 1.2 radius that is double the
		// boss body's 0.6.
		GameObject area = Make("Protected Area", boss, null, false);
		area.AddComponent<CircleCollider2D>().radius = 1.2f;
		area.AddComponent<ProtectedArea>();
		return area;
	}

	static void Bomb(string path, string name)
	{
		GameObject go = Host.NewPrefab(path, name);
		go.tag = "Enemy";
		go.AddComponent<Rigidbody2D>();
		// Unlike Body, the bomb has a 0.5 by 0.5 box collider, a SpriteRenderer and a disabled
		// TweenColor beside its MinionAI06.
		go.AddComponent<BoxCollider2D>().size = new Vector2(0.5f, 0.5f);
		go.AddComponent<SpriteRenderer>();
		go.AddComponent<TweenColor>().enabled = false;
		go.AddComponent<MinionAI06>();
	}
}
