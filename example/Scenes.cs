// The engine's part that Unity's editor would hold: the scenes and prefabs, built in code with only the objects
// the scripts look up. Every other Resources path stays a blank placeholder.
using System;
using UnityEngine;

public static class Scenes
{
	public static string current;

	// Sets the scene hook and registers the prefabs (again after each Host.Reset).
	public static void Install()
	{
		Host.sceneLoader = Build;
		Prefabs();
	}

	public static GameObject Make(string name, GameObject parent = null, string tag = null, bool active = true)
	{
		GameObject go = new GameObject(name);
		if (parent != null) go.transform.parent = parent.transform;
		if (tag != null) go.tag = tag;
		go.SetActive(active);
		return go;
	}

	public static T Label<T>(string name, GameObject parent) where T : Component
	{
		GameObject go = Make(name, parent);
		go.AddComponent<UILabel>();
		return go.AddComponent<T>();
	}

	public static T Button<T>(string name, GameObject parent) where T : Component
	{
		GameObject go = Make(name, parent);
		go.AddComponent<UISprite>();
		go.AddComponent<BoxCollider2D>();
		return go.AddComponent<T>();
	}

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
			story.transitionOut = Make("Transition Out", story.gameObject, null, false);
		}
		else if (scene == "Game")
			Game();
	}

	static void Game()
	{
		GameObject cam = Make("Main Camera", null, "MainCamera");
		cam.transform.position = new Vector3(0, 0, -10);
		cam.AddComponent<Camera>();
		cam.AddComponent<GameControl>();
		cam.AddComponent<EnemyLair>();
		cam.AddComponent<FeedbackControl>();
		cam.AddComponent<AutoPause>();

		GameObject crystal = Make("Crystal", null, "Crystal");
		crystal.transform.position = new Vector3(0, -3, 0);
		crystal.AddComponent<CircleCollider2D>().radius = 0.4f;
		crystal.AddComponent<Crystal>();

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
		music.mainBGM = new AudioClip { name = "main" };
		music.gameBGM = new AudioClip { name = "game" };
		music.gameOverBGM = new AudioClip { name = "gameover" };

		Make("GPSManager").AddComponent<GPSManager>();
	}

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
			GameObject player = Body("Player/Player0" + i, "Player0" + i, "Player", 0.1f);
			player.transform.position = new Vector3(0, -1.5f, 0);
			player.AddComponent<PlayerControl>();
		}

		Body("Enemy/Minion01", "Minion01", "Enemy", 0.25f).AddComponent<MinionAI01>();
		MinionAI02 dasher = Body("Enemy/Minion02", "Minion02", "Enemy", 0.25f).AddComponent<MinionAI02>();
		dasher.runReadyParticle = Make("Run Ready", dasher.gameObject);
		Body("Enemy/Minion03", "Minion03", "Enemy", 0.3f).AddComponent<MinionAI03>();
		MinionAI03 big = Body("Enemy/Minion03Lv2", "Minion03Lv2", "Enemy", 0.35f).AddComponent<MinionAI03>();
		big.setHp = 8;
		big.diamondReward = 2;
		Body("Enemy/Minion04", "Minion04", "Enemy", 0.3f).AddComponent<MinionAI04>();
		Body("Enemy/Minion04(Small)", "Minion04(Small)", "Enemy", 0.15f).AddComponent<MinionAI04Small>();
		MinionAI05 charger = Body("Enemy/Minion05", "Minion05", "Enemy", 0.25f).AddComponent<MinionAI05>();
		charger.runReadyParticle = Make("Run Ready", charger.gameObject);
		MinionAI02 freezer = Body("Enemy/Minion06", "Minion06", "Enemy", 0.25f).AddComponent<MinionAI02>();
		freezer.runReadyParticle = Make("Run Ready", freezer.gameObject);
		freezer.freezingPath = "Particle/Enemy/Minion06Freezing";
		freezer.deadPath = "Particle/Enemy/Minion06Dead";
		Bomb("Enemy/Minion07", "Minion07");
		MinionAI05 charger2 = Body("Enemy/Minion08", "Minion08", "Enemy", 0.25f).AddComponent<MinionAI05>();
		charger2.runReadyParticle = Make("Run Ready", charger2.gameObject);
		charger2.explosionParticlePath = "Particle/Enemy/Minion08Explosion";
		charger2.deadParticlePath = "Particle/Enemy/Minion08Dead";

		GameObject blast = Host.NewPrefab("Particle/Enemy/Minion07Explosion", "Minion07Explosion");
		blast.AddComponent<CircleCollider2D>().radius = 1;
		blast.AddComponent<MinionAI06Explosion>().setDestroyTime = 0.5f;

		BossAI01 boss1 = Body("Enemy/boss01", "Boss01", "Enemy", 0.6f).AddComponent<BossAI01>();
		boss1.protectedArea = Area(boss1.gameObject);
		boss1.protectedFireParticle = Particle("Fire", boss1.gameObject);
		boss1.restParticle = Particle("Rest", boss1.gameObject);
		boss1.diamondReward = 10;
		Boss01Attack arrow = Body("Particle/Enemy/Boss01/Boss01Attack", "Boss01Attack", "Enemy", 0.2f).AddComponent<Boss01Attack>();
		arrow.runReadyParticle = Make("Run Ready", arrow.gameObject);
		arrow.setMoveSpeed = 100;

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
		diamond.AddComponent<BoxCollider2D>().enabled = false;
		diamond.AddComponent<Diamond>();
		GameObject got = Host.NewPrefab("Item/Get Diamond", "Get Diamond");
		got.AddComponent<UILabel>();
		got.AddComponent<DiamondLabel>();
		foreach (string rune in new[] { "RuneLaser", "RuneElectric", "RuneSword", "RuneShield" })
		{
			GameObject pickup = Host.NewPrefab("Item/" + rune, rune);
			pickup.AddComponent<BoxCollider2D>().enabled = false;
			pickup.AddComponent<Tech>().path = "Player/Skill/" + rune;
		}

		GameObject title = Host.NewPrefab("Others/Title Random", "Title Random");
		ChangeTitle change = title.AddComponent<ChangeTitle>();
		change.title01 = Make("Title 1", title, null, false);
		change.title02 = Make("Title 2", title, null, false);
		change.title03 = Make("Title 3", title, null, false);
		change.title04 = Make("Title 4", title, null, false);
		change.title05 = Make("Title 5", title, null, false);
		change.title06 = Make("Title 6", title, null, false);

		GameObject ui = Host.NewPrefab("Others/UI Game", "UI Game");
		ui.AddComponent<InstantiateNguiSet>();
		ui.AddComponent<RestartCleaner>();
		Make("Score", ui).AddComponent<UILabel>();
		Make("Skill Ice Demon bg", Make("Skill Ice Demon", ui)).AddComponent<UISprite>();
		Button<ButtonAttack>("Attack", ui);

		GameObject over = Host.NewPrefab("Others/UI GameOver", "UI GameOver");
		over.AddComponent<InstantiateNguiSet>();
		Label<DiamondTotal>("Diamonds", over);
		Label<HighestScore>("Best", over);
		Button<DoStartGame>("Restart", over);
		Button<DoBackToMain>("Menu", over);
	}

	// The boss's protected area: pushes the player out, starts hidden until ClearArea shows it.
	static GameObject Area(GameObject boss)
	{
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
		go.AddComponent<BoxCollider2D>().size = new Vector2(0.5f, 0.5f);
		go.AddComponent<SpriteRenderer>();
		go.AddComponent<TweenColor>().enabled = false;
		go.AddComponent<MinionAI06>();
	}
}
