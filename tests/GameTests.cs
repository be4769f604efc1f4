/*
 * Plays the game headless under xUnit. Each test resets the shared statics, restarts the program
 * with a seeded random source, then advances Engine frames through Program.Wait, Program.Draw and
 * Program.Press. It then asserts on the objects found in the scene, on the statics of GameControl
 * and on the saved PlayerPrefs. The assembly attribute makes the tests run one at a time, since
 * they all share that static state and the prefs file. Helpers such as WaitUntil, Land,
 * LowBalloon, Chest and Bubble step frames until a condition holds, and fail the test if it never
 * does.
 */
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Each test plays a fresh level 1 from example/'s scene, as a new run of the app with no saved prefs.
public class GameTests
{
	/// <summary>
	/// xUnit makes a new instance for each test, so this runs before every one. Statics a previous
	/// test may have changed (game state, time scale, quit flag, sent scores, banners and prefs)
	/// are put back first, so that Restart(1) always begins from the same state.
	/// </summary>
	public GameTests()
	{
		// Both streams go to TextWriter.Null; the leaderboard test swaps standard error for a
		// StringWriter to read one log line.
		Console.SetError(TextWriter.Null);
		Console.SetOut(TextWriter.Null);
		PlayerPrefs.DeleteAll();
		GooglePlayManager.instance.scores.Clear();
		GameControl.registeredBanners.Clear();
		GameControl.gamestate = GameState.Playing;
		Time.timeScale = 1;
		Engine.quit = false;
		Restart(1);
	}

	/// <summary>
	/// Seeding before Program.Start means the same seed gives the same run of spawns, and one frame
	/// is stepped before a test looks at the new scene.
	/// </summary>
	static void Restart(int seed)
	{
		UnityEngine.Random.InitState(seed);
		Program.Start();
		Engine.Frame();
	}

	static T[] All<T>() where T : UnityEngine.Object { return UnityEngine.Object.FindObjectsOfType<T>(); }
	static GameControl Game { get { return GameControl.Instance; } }
	/// <summary>
	/// Throws if the component has no SpriteRenderer or no sprite; the names it returns are also
	/// passed to Program.Draw as gesture names.
	/// </summary>
	static string SpriteOf(Component c) { return c.GetComponent<SpriteRenderer>().sprite.name; }
	static string[] Sprites() { return All<SpriteRenderer>().Where(r => r.sprite != null).Select(r => r.sprite.name).ToArray(); }
	static float Alpha(string tag) { return GameObject.FindGameObjectWithTag(tag).GetComponent<UIPanel>().alpha; }
	static PlayingMenuControl Menu { get { return All<PlayingMenuControl>().Single(); } }
	static void Press(string method, params object[] args) { Program.Press(method, args); }

	/// <summary>
	/// Steps at most seconds / Engine.Step frames and stops early once done holds; a 0.02 s step
	/// would allow 1500 frames for the default 30 s. The final assert fails the test on timeout.
	/// </summary>
	static void WaitUntil(Func<bool> done, float seconds = 30)
	{
		for (int i = 0; i < seconds / Engine.Step && !done(); i++) Engine.Frame();
		Assert.True(done());
	}

	/// <summary>
	/// A positive score is set before waiting so that the game-over handling sees it; the wait
	/// needs an enemy to land, since nothing here pops balloons.
	/// </summary>
	static void Land(int score = 0)
	{
		if (score > 0) GameControl.score = score;
		WaitUntil(() => GameControl.gamestate == GameState.GameOver);
	}

	/// <summary>
	/// Below y = 1 is where a drawn gesture can pop a balloon; the test with a high balloon shows
	/// one above it is left alone.
	/// </summary>
	static Balloon LowBalloon()
	{
		WaitUntil(() => All<Balloon>().Any(b => b.transform.position.y < 1f));
		return All<Balloon>().First(b => b.transform.position.y < 1f);
	}

	/// <summary>
	/// One digit sprite per child of the tagged object, in child order, so 45 gives two entries.
	/// </summary>
	static string[] Digits(string tag)
	{
		Transform t = GameObject.FindGameObjectWithTag(tag).transform;
		return Enumerable.Range(0, t.childCount).Select(i => t.GetChild(i).GetComponent<UISprite>().spriteName).ToArray();
	}

	[Fact]
	public void StartLoadsTheArtAndWhatAnEarlierRunKept()
	{
		// Prefs written before the restart stand for an earlier run; "12" set to "true" marks the
		// second item owned, seen as index 1 in CanCreateItemIndex and Owned.
		PlayerPrefs.SetInt("Score", 7);
		PlayerPrefs.SetInt("Money", 12);
		PlayerPrefs.SetString("12", "true");
		Restart(1);
		Assert.Equal(10, Game.BalloonSprites.Length);
		Assert.Equal(new[] { "11", "12", "13" }, Game.ItemNames);
		Assert.Equal(new[] { "04", "06", "09" }, Game.IconNames);
		Assert.Equal(new[] { 7, 12, 0 }, new[] { GameControl.BestScore, GameControl.Money, GameControl.score });
		Assert.Equal(new[] { 1 }, Game.CanCreateItemIndex);
		Assert.True(Game.m_shop.Owned[1]);
		Assert.Equal("score_big_0", Game.PlayingScoreshow[0].GetComponent<UISprite>().spriteName);
		// The first enemy must appear between 0.9 s and 1.1 s after start.
		Program.Wait(0.9f);
		Assert.Empty(All<EnemyControl>());
		Program.Wait(0.2f);
		Assert.Single(All<EnemyControl>());
	}

	[Fact]
	public void EnemiesComeEvery3sAndSinkWithTheirBalloonsOnStrings()
	{
		Program.Wait(1.1f);
		Transform first = All<EnemyControl>().Single().transform;
		float y = first.position.y;
		Program.Wait(3);
		Assert.Equal(2, All<EnemyControl>().Length);
		Assert.True(first.position.y < y - 0.25f);
		foreach (Balloon b in All<Balloon>())
			Assert.Contains(All<EnemyControl>(), e => b.transform.position.y > e.Headpos.transform.position.y + 0.1f && Vector3.Distance(b.transform.position, e.transform.position) < 0.41f);
		// One string sprite per enemy on screen.
		Assert.Equal(2, Sprites().Count(s => s == "string"));
	}

	[Fact]
	public void PastScore20DarkAndBigEnemiesCome()
	{
		GameControl.score = 21;
		bool dark = false, big = false;
		WaitUntil(() =>
		{
			string[] enemies = All<EnemyControl>().Select(SpriteOf).ToArray();
			// Checked on every frame: never more than one dark and one big enemy at a time.
			Assert.True(enemies.Count(s => s == "enemy_dark") <= 1 && enemies.Count(s => s == "enemy_big") <= 1);
			dark |= enemies.Contains("enemy_dark");
			// A big enemy only counts once five or more balloons are up together.
			big |= enemies.Contains("enemy_big") && All<Balloon>().Length >= 5;
			return dark && big;
		}, 18);
	}

	[Fact]
	public void UpToScore20NoDarkOrBigEnemyAndNeverMoreThan4Up()
	{
		GameControl.score = 20;
		int most = 0;
		// 90 samples taken 0.2 s apart cover 18 s.
		for (int i = 0; i < 18 * 5; i++)
		{
			Program.Wait(0.2f);
			Assert.DoesNotContain(All<EnemyControl>(), e => SpriteOf(e) == "enemy_dark" || SpriteOf(e) == "enemy_big");
			most = Math.Max(most, All<EnemyControl>().Length);
		}
		// Both the peak enemy count and the final balloon count must be exactly four.
		Assert.Equal(4, most);
		Assert.Equal(4, All<Balloon>().Length);
	}

	[Fact]
	public void AStrokeLeavesDotsThatVanish02sAfterRelease()
	{
		// Gesture 99 matches nothing here; the floats are screen x, y pairs of a horizontal stroke
		// at y = 600.
		Program.Draw("99", new float[] { 260, 600, 360, 600, 460, 600 });
		Transform dots = GameObject.FindGameObjectWithTag("LinePos").transform;
		Vector3 from = Camera.main.ScreenToWorldPoint(new Vector3(260, 600, 0)), to = Camera.main.ScreenToWorldPoint(new Vector3(460, 600, 0));
		// At least 10 dots from three points means the stroke is filled in between them, and every
		// dot must lie on the segment.
		Assert.True(dots.childCount >= 10);
		for (int i = 0; i < dots.childCount; i++)
		{
			Vector3 p = dots.GetChild(i).position;
			Assert.True(Math.Abs(p.y - from.y) < 0.01f && p.x >= from.x - 0.01f && p.x <= to.x + 0.01f);
		}
		// Dots still exist at 0.14 s and are all gone by 0.22 s, bracketing the 0.2 s lifetime.
		Program.Wait(0.14f);
		Assert.True(dots.childCount > 0);
		Program.Wait(0.08f);
		Assert.Equal(0, dots.childCount);
	}

	[Fact]
	public void DrawingALowBalloonPopsItAndExplodesItsEnemy()
	{
		Balloon balloon = LowBalloon();
		// The enemy nearest in x is taken as the balloon's owner.
		EnemyControl enemy = All<EnemyControl>().OrderBy(e => Math.Abs(e.transform.position.x - balloon.transform.position.x)).First();
		Program.Draw(SpriteOf(balloon), new float[0]);
		Program.Wait(0.8f);
		Assert.True(balloon == null);
		Assert.True(enemy == null);
		// One pop gives 1 point and 4 coins, matching the four GoldControl pieces checked below.
		Assert.Equal(new[] { 1, 4 }, new[] { GameControl.score, GameControl.Money });
		Assert.Equal("score_big_1", Game.PlayingScoreshow[0].GetComponent<UISprite>().spriteName);
		Assert.Equal(3, All<Enemyparticle>().Length);
		Assert.Equal(4, All<GoldControl>().Length);
		Assert.Single(All<EffectDestroy>());
	}

	[Fact]
	public void AGestureMatchingNoLowBalloonPopsNothing()
	{
		// After 1.1 s the only balloon is still high, so drawing its own gesture must not pop it.
		Program.Wait(1.1f);
		Balloon high = All<Balloon>().Single();
		Program.Draw(SpriteOf(high), new float[0]);
		Program.Wait(1);
		Assert.True(high != null);
		Balloon low = LowBalloon();
		// A gesture matching no balloon leaves the low one alone too, and the score stays 0.
		Program.Draw("99", new float[0]);
		Program.Wait(1);
		Assert.True(low != null);
		Assert.Equal(0, GameControl.score);
	}

	[Fact]
	public void ALandingEnemyEndsTheGame()
	{
		Land(5);
		Assert.Contains("fire", Sprites());
		Assert.Contains("column", Sprites());
		Assert.Equal(new[] { 5, 5 }, new[] { GameControl.BestScore, PlayerPrefs.GetInt("Score") });
		// A new best score is also sent to the leaderboard under this id.
		Assert.Equal(5, GooglePlayManager.instance.scores["YOUR_LEADERBOARD_ID"]);
		Assert.Equal(new[] { "font_score_large_5" }, Digits("CurrentScore"));
		Assert.Equal(new[] { "font_best_medium_5" }, Digits("BestScore"));
		// No coins were earned, so the total shows a single 0 digit.
		Assert.Equal(new[] { "coint_font_0" }, Digits("TotalMoney"));
		Assert.Equal(1, Alpha("GameOverMenu"));
		Assert.True(Game.Blend.activeSelf);
	}

	[Fact]
	public void TheBestScoreIsReplacedOnlyByAHigherOne()
	{
		// A best of 50 from an earlier run outranks the 10 scored here, so neither the prefs nor
		// the leaderboard change.
		PlayerPrefs.SetInt("Score", 50);
		Restart(1);
		Land(10);
		Assert.Equal(new[] { 50, 50 }, new[] { GameControl.BestScore, PlayerPrefs.GetInt("Score") });
		Assert.Empty(GooglePlayManager.instance.scores);
	}

	static string Gesture(ItemChestControl chest)
	{
		// The chest's gesture is its icon sprite name with the item_chesticon_ prefix cut off.
		return SpriteOf(chest.Item_Icon.transform).Substring("item_chesticon_".Length);
	}

	static ItemChestControl Chest(int seed)
	{
		// Restarts with the given seed and sets the score past 20 before waiting for exactly one
		// chest.
		Restart(seed);
		GameControl.score = 21;
		WaitUntil(() => All<ItemChestControl>().Any());
		return All<ItemChestControl>().Single();
	}

	[Fact]
	public void DrawingAChestsIconOpensIt()
	{
		ItemChestControl chest = Chest(2);
		Program.Draw(Gesture(chest), new float[0]);
		Program.Wait(0.7f);
		Assert.True(chest == null);
		// Opening the chest takes the score from 21 to 42 and leaves 8 coins and two item debris
		// pieces.
		Assert.Equal(42, GameControl.score);
		Assert.Equal(8, All<GoldControl>().Length);
		Assert.Equal(new[] { "item_0", "item_1" }, All<Enemyparticle>().Select(SpriteOf).OrderBy(s => s));
	}

	[Fact]
	public void Gesture01StrikesAChestAndOnePastTheEdgeIsDeafThenGone()
	{
		ItemChestControl chest = Chest(2);
		// Gesture 01 also removes the chest, scoring at least as much as opening it.
		Program.Draw("01", new float[0]);
		Program.Wait(1.2f);
		Assert.True(chest == null);
		Assert.True(GameControl.score >= 42);
		chest = Chest(2);
		Transform t = chest.transform;
		float side = Math.Sign(t.position.x);
		// Waits until the chest has crossed past x = 0.73 on the side opposite its start.
		WaitUntil(() => -side * t.position.x > 0.73f);
		int score = GameControl.score;
		Program.Draw(Gesture(chest), new float[0]);
		Program.Wait(0.7f);
		// Past that point its own gesture no longer opens it and the score holds; it then leaves
		// with |x| at least 1 within 3 s.
		Assert.True(chest != null);
		Assert.Equal(score, GameControl.score);
		WaitUntil(() => chest == null, 3);
		Assert.True(Math.Abs(t.position.x) >= 1f);
	}

	static BubbleControl Bubble(int item)
	{
		// Score 1 plus the item index added here are what this helper sets before waiting; First
		// is used because more than one bubble may be up.
		GameControl.score = 1;
		Game.CanCreateItemIndex.Add(item);
		WaitUntil(() => All<BubbleControl>().Any());
		return All<BubbleControl>().First();
	}

	[Fact]
	public void ABubbleFollowsItsPathAndItsGestureUsesItsItem()
	{
		BubbleControl bubble = Bubble(0);
		// Item 0 carries icon 11, the first of ItemNames.
		Assert.Equal("11", SpriteOf(bubble.transform.FindChild("Icon")));
		Vector3 start = bubble.transform.position;
		Program.Wait(1.2f);
		Assert.True(bubble.transform.position.x > start.x + 0.1f);
		Assert.True(All<Bubblepar>().Length >= 2);
		Program.Draw("11", new float[0]);
		Assert.True(bubble == null);
		// Drawing the bubble's gesture removes it at once and uses item 0, which halves the time
		// scale.
		Assert.Equal(0.5f, Time.timeScale);
	}

	[Fact]
	public void ABubbleGoesAtItsPathsEnd()
	{
		BubbleControl bubble = Bubble(0);
		Vector3 last = bubble.transform.position;
		WaitUntil(() => { if (bubble != null) last = bubble.transform.position; return bubble == null; }, 15);
		// The destroyed bubble compares equal to null, yet the reference still reads its paths;
		// its last seen position must be within 0.01 of the path's end.
		Assert.True(Vector3.Distance(last, bubble.paths.Last()) < 0.01f);
	}

	[Fact]
	public void APotionCrossesFromItsSideAndItsGestureUsesItsItem()
	{
		GameControl.score = 21;
		Game.CanCreateItemIndex.Add(2);
		WaitUntil(() => All<PotionControl>().Any());
		PotionControl potion = All<PotionControl>().Single();
		float x = potion.transform.position.x;
		// A potion starts 0.8 from the centre on either side.
		Assert.Equal(0.8f, Math.Abs(x), 2);
		Assert.Equal("13", SpriteOf(potion.transform.FindChild("Icon")));
		Program.Wait(0.5f);
		Assert.True(Math.Abs(potion.transform.position.x) < Math.Abs(x) - 0.05f);
		Program.Draw("13", new float[0]);
		Assert.True(potion == null);
		Assert.True(Game.Burned);
	}

	[Fact]
	public void SlowDownHalvesTimeFor3sAndThunderExplodesEveryEnemy()
	{
		// The wait lets enemies build up for the thunder check further down.
		Program.Wait(4.2f);
		Game.UseItem(0);
		Assert.Equal(0.5f, Time.timeScale);
		Assert.True(Game.Blend.activeSelf);
		Assert.Equal(110f / 255f, Game.Blend.GetComponent<SpriteRenderer>().color.r, 3);
		// Wait counts unscaled seconds, so the 3 s slow-down at half speed ends between 5.9 s and
		// 6.1 s.
		Program.Wait(5.9f);
		Assert.Equal(0.5f, Time.timeScale);
		Program.Wait(0.2f);
		Assert.Equal(1f, Time.timeScale);
		Assert.False(Game.Blend.activeSelf);
		int enemies = All<EnemyControl>().Length;
		Assert.True(enemies >= 3);
		Game.UseItem(1);
		Assert.True(Game.Blend.transform.GetChild(0).gameObject.activeSelf);
		Program.Wait(0.6f);
		Assert.Empty(All<EnemyControl>());
		// Each exploded enemy adds one point.
		Assert.Equal(enemies, GameControl.score);
		Assert.False(Game.Blend.activeSelf);
	}

	[Fact]
	public void ThunderAfterOneOfAnEnemysBalloonsPoppedStrikesTheRest()
	{
		GameControl.score = 21;
		Func<Balloon, EnemyControl> owner = b => All<EnemyControl>().OrderBy(e => Vector3.Distance(e.Headpos.transform.position, b.transform.position)).First();
		Balloon popped = null;
		// Looks for a low balloon whose owner, the enemy with the nearest head, holds at least one
		// other balloon.
		WaitUntil(() => (popped = All<Balloon>().FirstOrDefault(b => b.transform.position.y < 1f && All<Balloon>().Count(o => owner(o) == owner(b)) >= 2)) != null);
		EnemyControl enemy = owner(popped);
		Program.Draw(SpriteOf(popped), new float[0]);
		WaitUntil(() => popped == null, 1);
		// Losing one balloon does not remove its enemy.
		Assert.True(enemy != null);
		Game.UseItem(1);
		Program.Wait(0.6f);
		Assert.Empty(All<EnemyControl>());
		// The enemy's other balloons must be gone within 1 s after the thunder.
		WaitUntil(() => All<Balloon>().Length == 0, 1);
	}

	[Fact]
	public void BurnKeepsALandingEnemyFromEndingTheGameOnce()
	{
		Program.Wait(1.1f);
		EnemyControl first = All<EnemyControl>().Single();
		// Burn is used before the first enemy lands; that enemy is then removed for 1 point
		// instead of ending the game.
		Game.UseItem(2);
		WaitUntil(() => first == null);
		Assert.Equal(GameState.Playing, GameControl.gamestate);
		Assert.Equal(1, GameControl.score);
		// Burned is still set after another 1.4 s and clear by 1.6 s, so the next landing ends the
		// game.
		Program.Wait(1.4f);
		Assert.True(Game.Burned);
		Program.Wait(0.2f);
		Assert.False(Game.Burned);
		Land();
	}

	[Fact]
	public void PauseResumeReplayAndQuit()
	{
		Program.Wait(1.5f);
		Transform enemy = All<EnemyControl>().Single().transform;
		Press("MenuDown");
		// Pausing stops time and shows both the pause panel and the blend.
		Assert.Equal(new object[] { GameState.Menu, 0f, 1f, true }, new object[] { GameControl.gamestate, Time.timeScale, Menu.PauseMenuPanel.alpha, Game.Blend.activeSelf });
		float y = enemy.position.y;
		Program.Wait(1);
		Program.Draw("99", new float[0]);
		// While paused, enemies do not move and a stroke leaves no dots.
		Assert.Equal(y, enemy.position.y);
		Assert.Equal(0, GameObject.FindGameObjectWithTag("LinePos").transform.childCount);
		Press("PlayDown");
		Assert.Equal(new object[] { GameState.Playing, 1f, 0f, false }, new object[] { GameControl.gamestate, Time.timeScale, Menu.PauseMenuPanel.alpha, Game.Blend.activeSelf });
		Press("MenuDown");
		// A second MenuDown returns to play.
		Press("MenuDown");
		Assert.Equal(new object[] { GameState.Playing, 1f, 0f, false }, new object[] { GameControl.gamestate, Time.timeScale, Menu.PauseMenuPanel.alpha, Game.Blend.activeSelf });
		GameControl.score = 3;
		GameControl old = Game;
		Press("ReplayDown");
		// The old GameControl and the enemy only compare equal to null after one more frame.
		Engine.Frame();
		Assert.True(old == null && enemy == null);
		Assert.Equal(0, GameControl.score);
		Press("QuitDown");
		Assert.True(Engine.quit);
	}

	[Fact]
	public void MenuOnTheGameOverPanelQuits()
	{
		Land();
		// On the game-over panel MenuDown quits instead of pausing.
		Press("MenuDown");
		Assert.True(Engine.quit);
	}

	[Fact]
	public void TheShopSellsAnItemThatOutlastsTheRun()
	{
		Land(3);
		Press("ShowUnityAdd");
		Press("ShopBtnDown");
		Assert.Equal(new[] { 1f, 0f, 0f, 0f }, new[] { Menu.ShopMenuPanel.alpha, Menu.GameOverMenuPanel.alpha, Alpha("CurrentScore"), Alpha("BestScore") });
		Assert.True(Menu.ShopKeeper.activeSelf);
		Assert.Equal(new[] { "coint_font_5", "coint_font_0" }, Digits("TotalMoney"));
		// Item 0 costs 40 coins: the 50 from the ad become 10.
		Press("BuyDown", 0);
		Assert.Equal(10, GameControl.Money);
		Assert.True(Game.m_shop.Owned[0]);
		// Ownership is saved under the item's name, 11, as the text true.
		Assert.Equal("true", PlayerPrefs.GetString("11"));
		Assert.Equal(new[] { 0 }, Game.CanCreateItemIndex);
		Assert.Equal(new[] { "coint_font_1", "coint_font_0" }, Digits("TotalMoney"));
		Press("ShopQuitDown");
		Assert.Equal(new[] { 0f, 1f, 1f, 1f }, new[] { Menu.ShopMenuPanel.alpha, Menu.GameOverMenuPanel.alpha, Alpha("CurrentScore"), Alpha("BestScore") });
		Assert.False(Menu.ShopKeeper.activeSelf);
		Assert.Equal(10, PlayerPrefs.GetInt("Money"));
		// After a restart, ownership and coins are read back from the prefs.
		Restart(1);
		Assert.Equal(new[] { 0 }, Game.CanCreateItemIndex);
		Assert.Equal(10, GameControl.Money);
	}

	[Fact]
	public void TheShopRefusesAnOwnedItemAndOneTheCoinsDontCover()
	{
		GameControl.Money = 70;
		Press("BuyDown", 0);
		Press("BuyDown", 0);
		// Buying item 0 twice charges once, and item 2 costs more than the 30 left.
		Press("BuyDown", 2);
		Assert.Equal(30, GameControl.Money);
		Assert.Equal(new[] { true, false, false }, Game.m_shop.Owned);
		Assert.Equal(new[] { 0 }, Game.CanCreateItemIndex);
	}

	[Fact]
	public void ARewardedAdGives50Coins()
	{
		Assert.True(Game.showUnityAdd.activeSelf);
		Press("ShowUnityAdd");
		Assert.Equal(new[] { 50, 50 }, new[] { GameControl.Money, PlayerPrefs.GetInt("Money") });
		Assert.Equal(new[] { "coint_font_5", "coint_font_0" }, Digits("TotalMoney"));
	}

	[Fact]
	public void TheLeaderboardShowsTheBestScoreSentAtGameOver()
	{
		Land(4);
		var log = new StringWriter();
		// The leaderboard call logs to standard error, captured here in place of the null writer.
		Console.SetError(log);
		Press("LeaderboardButton");
		Assert.Contains("Leaderboard YOUR_LEADERBOARD_ID: best 4", log.ToString());
	}

	[Fact]
	public void TheBannerShowsAtEachGameOverAndHidesAtTheNextStart()
	{
		Land();
		// Exactly one banner is registered; replaying hides it and the next game over shows the
		// same one again.
		GoogleMobileAdBanner banner = GameControl.registeredBanners.Values.Single();
		Assert.True(banner.IsOnScreen);
		Press("ReplayDown");
		Assert.False(banner.IsOnScreen);
		Land();
		Assert.True(banner.IsOnScreen);
		Assert.Single(GameControl.registeredBanners);
	}

	[Fact]
	public void WithAdsRemovedTheRemoveAdsButtonHidesInstead()
	{
		// This pref marks ads as removed.
		PlayerPrefs.SetInt("CheckHideAddSpiderTouch", 1);
		Restart(1);
		Land();
		Assert.False(Game._RemoveAdd.activeSelf);
		Assert.Empty(GameControl.registeredBanners);
	}

	[Fact]
	public void ExplosionCoinsDebrisAndBubbleParticlesEnd()
	{
		BubbleControl bubble = Bubble(0);
		// Right after the bubble appears there is exactly one bubble particle.
		Transform particle = All<Bubblepar>().Single().transform;
		Vector3 start = particle.position;
		Program.Wait(1.4f);
		Assert.True(Vector3.Distance(particle.position, start) > 0.1f);
		Program.Wait(1.1f);
		// The particle is gone within 2.5 s while the bubble is still up.
		Assert.True(particle == null && bubble != null);
		Balloon balloon = LowBalloon();
		Program.Draw(SpriteOf(balloon), new float[0]);
		WaitUntil(() => All<GoldControl>().Any());
		double dropped = Time.time;
		Transform debris = All<Enemyparticle>().First().transform;
		float turn = debris.rotation.z;
		Program.Wait(0.1f);
		Assert.NotEqual(turn, debris.rotation.z);
		// Coins stay within |x| < 0.7 until 2.7 s of Time.time after the drop; 0.4 s later every
		// coin, effect and debris piece is gone.
		WaitUntil(() => { Assert.All(All<GoldControl>(), c => Assert.True(Math.Abs(c.transform.position.x) < 0.7f)); return Time.time > dropped + 2.7; });
		Assert.Equal(4, All<GoldControl>().Length);
		Program.Wait(0.4f);
		Assert.Empty(All<GoldControl>());
		Assert.Empty(All<EffectDestroy>());
		Assert.Empty(All<Enemyparticle>());
	}

	[Fact]
	public void TheSkyScrollsMakingTheNextPieceAndRemovingThePassedOne()
	{
		HorizontalScroll first = All<HorizontalScroll>().Single();
		float x = first.transform.localPosition.x;
		Program.Wait(1);
		Assert.True(first.transform.localPosition.x > x + 0.09f);
		HorizontalScroll next = All<HorizontalScroll>().Single(s => s != first);
		// The next sky piece sits 1.44 to 1.47 to the left of the first.
		Assert.InRange(first.transform.localPosition.x - next.transform.localPosition.x, 1.44f, 1.47f);
		Program.Wait(14.5f);
		Assert.True(first == null);
	}

	[Fact]
	public void TheViewportCameraFitsItsMarkers()
	{
		Camera camera = All<UIViewport>().Single().GetComponent<Camera>();
		// Rounded to three places; the viewport covers the top quarter of the screen.
		Assert.Equal(new[] { 0, 0.75, 1, 0.25 }, new[] { camera.rect.x, camera.rect.y, camera.rect.width, camera.rect.height }.Select(f => Math.Round(f, 3)));
		Assert.Equal(0.25f, camera.orthographicSize, 3);
	}

	[Fact]
	public void ScoreAndCoinDigitsPast9And99()
	{
		GameControl.score = 45;
		Game.ShowScore();
		Assert.Equal(new[] { "score_big_4", "score_big_5" }, Game.PlayingScoreshow.Take(2).Select(s => s.GetComponent<UISprite>().spriteName));
		// At 45 only the first two score digits are active and the third is hidden.
		Assert.True(Game.PlayingScoreshow[1].activeSelf && !Game.PlayingScoreshow[2].activeSelf);
		GameControl.score = 123;
		Game.ShowScore();
		Assert.Equal(new[] { "score_big_1", "score_big_2", "score_big_3" }, Game.PlayingScoreshow.Select(s => s.GetComponent<UISprite>().spriteName));
		Land(45);
		Assert.Equal(new[] { "font_score_large_4", "font_score_large_5" }, Digits("CurrentScore"));
		Press("ReplayDown");
		// One frame after replay lets the new scene start before the next landing.
		Engine.Frame();
		Land(123);
		Assert.Equal(new[] { "font_score_large_1", "font_score_large_2", "font_score_large_3" }, Digits("CurrentScore"));
		Assert.Equal(new[] { "font_best_medium_1", "font_best_medium_2", "font_best_medium_3" }, Digits("BestScore"));
		GameControl.Money = 1234;
		GameControl.TotalMoneyUpdate();
		// The digits show 1234 after a frame has been stepped.
		Engine.Frame();
		Assert.Equal(new[] { "coint_font_1", "coint_font_2", "coint_font_3", "coint_font_4" }, Digits("TotalMoney"));
	}
}
