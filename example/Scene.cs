// The host's scene of level 1, built in code: the objects, prefabs, tags and inspector values that src/ looks up.
using System.Linq;
using UnityEngine;

public static class Scene
{
	static Sprite[] art;

	static GameObject Make(string name, Transform parent = null, float x = 0, float y = 0, string sprite = null, string tag = null)
	{
		var go = new GameObject(name);
		if (tag != null) go.tag = tag;
		if (parent != null) go.transform.parent = parent;
		go.transform.localPosition = new Vector3(x, y, 0);
		if (sprite != null) go.AddComponent<SpriteRenderer>().sprite = art.FirstOrDefault(s => s.name == sprite);
		return go;
	}

	public static void Build()
	{
		art = Resources.LoadAll<Sprite>("Scene");
		var game = Make("GameControl").AddComponent<GameControl>();

		var camera = Make("Main Camera", tag: "MainCamera").AddComponent<Camera>();
		camera.orthographicSize = 1.28f;
		camera.transform.position = new Vector3(0, 0, -10);
		UICamera.currentCamera = camera;

		// Prefabs
		var dot = Engine.Prefab(Make("Dot", sprite: "dot"));
		var line = Engine.Prefab(Make("String", sprite: "string"));
		var fire = Engine.Prefab(Make("Fire", sprite: "fire"));
		var column = Engine.Prefab(Make("Column", sprite: "column"));

		var coin = Make("Coin", sprite: "coin");
		coin.AddComponent<Animator>();
		coin.AddComponent<Rigidbody2D>().gravityScale = 0.5f;
		var gold = coin.AddComponent<GoldControl>();
		gold.VelocityX = 0.6f;
		gold.VelocityY = 1.2f;
		Engine.Prefab(coin);

		var debris = Make("Debris", sprite: "");
		debris.AddComponent<Rigidbody2D>();
		var particle = debris.AddComponent<Enemyparticle>();
		particle.MinAngleSpeed = 90;
		particle.MaxAngleSpeed = 360;
		particle.Velocity = 1;
		Engine.Prefab(debris);

		var explosion = Make("Explosion");
		explosion.AddComponent<EffectDestroy>();
		Make("Blast", explosion.transform, sprite: "explosion").AddComponent<Animator>();
		Engine.Prefab(explosion);

		var balloonObj = Make("Balloon", sprite: "");
		balloonObj.AddComponent<Animator>().enabled = false;
		balloonObj.AddComponent<DistanceJoint2D>();
		var balloon = balloonObj.AddComponent<Balloon>();
		balloon.LinePrefabs = line;
		balloon.LineStart = Make("LineStart", balloonObj.transform, 0, -0.13f);
		Engine.Prefab(balloonObj);

		var enemies = new[] { "enemy_0", "enemy_1", "enemy_2", "enemy_dark", "enemy_big" }.Select(sprite =>
		{
			var enemyObj = Make("Enemy", sprite: sprite);
			enemyObj.AddComponent<Animator>();
			enemyObj.AddComponent<Rigidbody2D>().gravityScale = 0;
			var enemy = enemyObj.AddComponent<EnemyControl>();
			enemy.DownSpeed = 0.1f;
			enemy.LandPosY = -0.9f;
			enemy.columnprefab = column;
			enemy.columnY = -0.95f;
			enemy.fireprefab = fire;
			enemy.fireY = -0.9f;
			enemy.cfsizeX = 1;
			enemy.exploedprefab = explosion;
			enemy.balloonprefab = balloonObj;
			enemy.Headpos = Make("Headpos", enemyObj.transform, 0, 0.1f);
			enemy.BalloonStartPos = new[] { new Vector3(-0.1f, 0.35f, 0), new Vector3(-0.1f, 0.5f, 0) };
			enemy.EnemyParticle = debris;
			enemy.MoneyPrefab = coin;
			return Engine.Prefab(enemyObj);
		}).ToArray();

		var chestObj = Make("ItemChest", sprite: "chest");
		chestObj.AddComponent<Animator>();
		var chest = chestObj.AddComponent<ItemChestControl>();
		chest.MoveSpeed = 0.15f;
		chest.Item_Icon = Make("Icon", chestObj.transform, sprite: "");
		chest.Particles = debris;
		chest.MoneyPrefab = coin;
		Engine.Prefab(chestObj);

		var potion = Make("Potion", sprite: "potion");
		potion.AddComponent<PotionControl>().MoveSpeed = 0.15f;
		Make("Icon", potion.transform, sprite: "");
		Engine.Prefab(potion);

		var bubblePar = Make("BubbleParticle", sprite: "bubble_particle");
		bubblePar.AddComponent<Animator>().enabled = false;
		bubblePar.AddComponent<Bubblepar>().Vspeed = 0.1f;
		Engine.Prefab(bubblePar);

		var bubbleObj = Make("Bubble", sprite: "bubble");
		var bubble = bubbleObj.AddComponent<BubbleControl>();
		bubble.paths = new[] { new Vector3(-0.5f, 0.45f, 0), new Vector3(0, 0.55f, 0), new Vector3(0.5f, 0.45f, 0), new Vector3(0.9f, 0.5f, 0) };
		bubble.MoveSpeed = 0.2f;
		bubble.ParticlePrefab = bubblePar;
		Make("liquid", bubbleObj.transform, sprite: "liquid");
		Make("Icon", bubbleObj.transform, sprite: "");
		Engine.Prefab(bubbleObj);

		// Scene
		Make("Wizard", null, 0, -1.0f, "wizard", "Wizard").AddComponent<WizardAnimControl>();
		Make("GestureDis", tag: "GestureDis").AddComponent<DisTinguish>().LinePrefab = dot;
		Make("LinePos", tag: "LinePos");
		Make("BalloonList", tag: "BalloonList");
		Make("EnemyList", tag: "EnemyList");
		var creator = Make("EnemyCreator", tag: "EnemyCreator").AddComponent<EnemyCreateControl>();
		creator.CreatePos = new Vector3(0, 1.0f, 0);
		creator.Xoffset = 0.4f;
		creator.NormalEnemys = enemies.Take(3).ToArray();
		creator.DarkEnemy = enemies[3];
		creator.BigEnemy = enemies[4];
		creator.ItemChest = chestObj;
		creator.Potion = potion;
		creator.BubblePrefab = bubbleObj;

		var sky = Make("Sky");
		var skyPrefab = Engine.Prefab(Make("SkyPiece", sprite: "sky"));
		foreach (GameObject piece in new[] { skyPrefab, Make("SkyPiece", sky.transform, -0.05f, 0, "sky") })
		{
			var scroll = piece.AddComponent<HorizontalScroll>();
			scroll.RollSpeed = 0.1f;
			scroll.EndX = 0;
			scroll.CreateX = -1.44f;
			scroll.DestroyX = 1.44f;
			scroll.PrefabSprite = skyPrefab;
		}

		var blend = Make("Blend", sprite: "blend");
		blend.GetComponent<SpriteRenderer>().color = new Color(0, 0, 0, 160f / 255f);
		blend.AddComponent<Animator>().enabled = false;
		Make("Flash", blend.transform, sprite: "flash").SetActive(false);
		blend.SetActive(false);

		// UI
		var ui = Make("UI").transform;
		var atlas = Make("ButtonAtlas", ui, tag: "ButtonAtlas").AddComponent<UIAtlas>();
		foreach (var font in new[] { new { name = "font_score_large_", w = 40, h = 50 }, new { name = "font_best_medium_", w = 20, h = 25 },
			new { name = "score_big_", w = 50, h = 60 }, new { name = "coint_font_", w = 13, h = 16 } })
			for (int i = 0; i < 10; i++)
				atlas.spriteList.Add(new UISpriteData { name = font.name + i, width = font.w, height = font.h });
		var playing = Make("PlayingScore", ui);
		game.PlayingScoreshow = Enumerable.Range(0, 3).Select(i =>
		{
			var score = Make("Score" + i, playing.transform);
			var sprite = score.AddComponent<UISprite>();
			sprite.atlas = atlas;
			sprite.spriteName = "score_big_0";
			score.SetActive(i == 0);
			return score;
		}).ToArray();
		game.Blend = blend;
		game.showUnityAdd = Make("UnityAdsButton", ui, 0, -200);
		game.showUnityAdd.AddComponent<UISprite>().spriteName = "btn_unityads";
		game._RemoveAdd = Make("RemoveAdsButton", ui, 0, -260);
		game._RemoveAdd.AddComponent<UISprite>().spriteName = "btn_removeads";

		var menu = Make("PlayingMenu", ui).AddComponent<PlayingMenuControl>();
		menu.PauseMenuPanel = Make("PauseMenu", ui).AddComponent<UIPanel>();
		menu.GameOverMenuPanel = Make("GameOverMenu", ui, tag: "GameOverMenu").AddComponent<UIPanel>();
		menu.ShopMenuPanel = Make("ShopMenu", ui, tag: "ShopMenu").AddComponent<UIPanel>();
		menu.PauseMenuPanel.alpha = menu.GameOverMenuPanel.alpha = menu.ShopMenuPanel.alpha = 0;
		menu.Blend = blend;
		menu.ShopKeeper = Make("ShopKeeper", null, 0.4f, -0.6f, "shopkeeper");
		menu.ShopKeeper.SetActive(false);
		var shop = menu.ShopMenuPanel.gameObject.AddComponent<ShopControl>();
		shop.Prices = new[] { 40, 60, 80 };
		shop.ShopKeeper = menu.ShopKeeper;
		Make("CurrentScore", ui, tag: "CurrentScore").AddComponent<UIPanel>();
		Make("BestScore", ui, tag: "BestScore").AddComponent<UIPanel>();
		Make("TotalMoney", ui, tag: "TotalMoney");

		var viewport = Make("ViewportCamera");
		viewport.AddComponent<Camera>();
		var fit = viewport.AddComponent<UIViewport>();
		fit.topLeft = Make("TopLeft", null, -0.72f, 1.28f).transform;
		fit.bottomRight = Make("BottomRight", null, 0.72f, 0.64f).transform;
	}
}
