/*
 * Central scene controller: other scripts reach it through the static Instance, and its Start
 * loads sprite sets from Resources. It keeps score, best score and money in static fields saved to
 * PlayerPrefs. It turns left mouse button presses and the lightning item into events that other
 * components subscribe to. Awake sets up Unity Ads and the AdMob controller, banners are cached
 * under a key made from the scene and object name, and GameOver shows them unless the saved hide
 * flag is set. GameOver also saves a new best score, submits it to the leaderboard and builds
 * digit sprites from the button atlas. UseItem applies items: it slows time, fires Bolt or sets
 * Burned.
 */
using UnityEngine;
using UnityEngine.Advertisements;
using System.Collections;
using System.Collections.Generic;
using System;

public class GameControl : MonoBehaviour {
	private const string LEADERBOARD_ID = "YOUR_LEADERBOARD_ID";
	
	/// <summary>
	/// Set by Awake to this component, or filled by Instance with a newly created object when
	/// nothing has set it yet.
	/// </summary>
	public static GameControl _Instance;
	
	public WizardAnimControl WizardAcon;
	public DisTinguish Distinguish;
	public EnemyCreateControl EnemyCreator;
	
	public Sprite[] BalloonSprites;
	public Color[] BalloonColors;
	/// <summary>
	/// Static so that enemy and chest scripts can change it directly, as in GameControl.score++;
	/// InitValue resets it to 0 when Start runs.
	/// </summary>
	public static int score;
	
	/// <summary>
	/// Loaded from the PlayerPrefs key "Score" in InitValue and written back by GameOver only when
	/// a new best is reached.
	/// </summary>
	public static int BestScore;
	
	/// <summary>
	/// Loaded from the PlayerPrefs key "Money"; it is written back by GameOver on a new best, by
	/// ShowUnityAdd after a finished ad, and by PlayingMenuControl.ShopQuitDown.
	/// </summary>
	public static int Money;
	private int HistoryBestScore;
	
	public GameObject Blend;
	
	//플레이어 버블 파티클들
	public Sprite[] NormalEnemyHead;
	public Sprite[] NormalEnemyBody;
	public Sprite[] BigEnemyBody;
	public Sprite[] DarkEnemyBody;
	public Sprite[] ItemChestBody;

	public Sprite[] Icons;
	public Sprite[] BubbleIcons;
	/// <summary>
	/// Filled in Start from the BubbleIcons names. An item counts as owned when PlayerPrefs holds
	/// "true" under its name, and the same index is used in m_shop.Owned and CanCreateItemIndex.
	/// </summary>
	public string[] ItemNames;
	/// <summary>
	/// Display names built from Icons in InitItemIcon; ItemChestControl compares gesture names
	/// against the entry at its icon index.
	/// </summary>
	public string[] IconNames;	

	public ShopControl m_shop;

	/// <summary>
	/// Indices into ItemNames of the items saved as owned; InitValue fills it.
	/// </summary>
	public List<int> CanCreateItemIndex;

	private int ScoreCount;
	private Vector3[] ScorePos;
	private int[] ScoreValues;
	/// <summary>
	/// In-play score digits. Element 0 is shown from InitValue on. ShowScore turns on element 1
	/// when the score is 10 to 99 and element 2 when it is 100 or more.
	/// </summary>
	public GameObject[] PlayingScoreshow;
		
	/// <summary>
	/// Set by the burn item in UseItem and cleared 1.5 seconds after BurnEnd is called.
	/// </summary>
	public bool Burned;
	
	public GameObject showUnityAdd;
	
	public GameObject _RemoveAdd;
	bool _checkAdmob = false;
	
	/// <summary>
	/// MouseDown and MouseUp are raised from Update on a left button press or release; Bolt is
	/// raised by the lightning item after its background flash starts.
	/// </summary>
	public delegate void EventHandler();
	public event EventHandler MouseDown;
	public event EventHandler MouseUp;
	public event EventHandler Bolt;
	
	/// <summary>
	/// Static so that PlayingMenuControl can switch it between Playing and Menu; GameOver checks it
	/// so that its score and menu work runs only once.
	/// </summary>
	public static GameState gamestate = GameState.Playing;
	
	/// <summary>
	/// Read from the "CheckHideAddSpiderTouch" key, which gives 0 when the key is missing. At 0
	/// GameOver shows banners; at 1 it hides the remove-ads button instead.
	/// </summary>
	int _hideAdd;
	/// <summary>
	/// Static and keyed by sceneBannerId, so each scene and object pair reuses one banner across
	/// instances.
	/// </summary>
	private static Dictionary<string, GoogleMobileAdBanner> _registeredBanners;
	private static System.Action<ShowResult> tw;
	public GADBannerSize size = GADBannerSize.SMART_BANNER;
	public TextAnchor anchor = TextAnchor.LowerCenter;
	
	String InterstitialUnityId = "YOUR_ADMOB_INTERSTITIAL_UNIT_ID";
	String BannersUnityId = "YOUR_ADMOB_BANNER_UNIT_ID";
	
	/// <summary>
	/// Lazy accessor. If no GameControl has run Awake yet, it creates an empty "GameController"
	/// object and adds this component to it; that component's Awake then assigns _Instance.
	/// </summary>
	public static GameControl Instance{
		get{
			if(_Instance == null)
			{
				GameObject go = new GameObject("GameController");
				_Instance = go.AddComponent<GameControl> ();
			}
			return _Instance;
		}
	}

	/// <summary>
	/// Runs the hide-ad check first. It then initialises Unity Ads on supported platforms and
	/// brings the AdMob controller onto this class's unit IDs, either by updating an already
	/// initialised controller or by calling Init.
	/// </summary>
	void Awake(){
		CheckHideAdd();
		//Set default
		if (Advertisement.isSupported) {  
			Advertisement.allowPrecache = true;	//에셋을 미리 로드
			Advertisement.Initialize ("YOUR_UNITY_ADS_GAME_ID");   //게임ID
			} else {
			Debug.Log("Platform not supported");
		}
		if (SA_Singleton<AndroidAdMobController>.instance.IsInited){
			if (!SA_Singleton<AndroidAdMobController>.instance.InterstisialUnitId.Equals(InterstitialUnityId)){
				SA_Singleton<AndroidAdMobController>.instance.SetInterstisialsUnitID(InterstitialUnityId);
			}
		}else{
			SA_Singleton<AndroidAdMobController>.instance.Init(InterstitialUnityId);
		}
		if (SA_Singleton<AndroidAdMobController>.instance.IsInited){
			if (!SA_Singleton<AndroidAdMobController>.instance.BannersUunitId.Equals(BannersUnityId)){
				SA_Singleton<AndroidAdMobController>.instance.SetBannersUnitID(BannersUnityId);
			}
		}else{
			SA_Singleton<AndroidAdMobController>.instance.Init(BannersUnityId);
		}
		// Registers this component as the shared instance; scripts that use Instance in their
		// Start rely on this having run.
		_Instance = GetComponent<GameControl>();
	}
	
	/// <summary>
	/// Does nothing when no banner is registered under sceneBannerId. A loaded banner is shown if
	/// it is hidden; an unloaded one is flagged to appear once loading finishes.
	/// </summary>
	public void ShowBanner()
	{
		if (registeredBanners.ContainsKey(sceneBannerId))
		{
			GoogleMobileAdBanner banner = registeredBanners[sceneBannerId];
			if (banner.IsLoaded){
				if (!banner.IsOnScreen){
					banner.Show();
				}
			}else{
				banner.ShowOnLoad = true;
			}
		}
	}

	/// <summary>
	/// Key for registeredBanners; for example, level "Game" with an object named "GameControl"
	/// gives "Game_GameControl".
	/// </summary>
	public string sceneBannerId{
		get{
			return Application.loadedLevelName+"_"+gameObject.name;
		}
	}
	
	/// <summary>
	/// The first call for a key creates a banner at anchor and size and registers it; later calls
	/// find that banner and do nothing more.
	/// </summary>
	public void ShowBannerSmall()
	{
		GoogleMobileAdBanner banner;
		if (registeredBanners.ContainsKey(sceneBannerId))
		{
			banner = registeredBanners[sceneBannerId];
		}
		else
		{
			banner = SA_Singleton<AndroidAdMobController>.instance.CreateAdBanner (anchor, size);
			registeredBanners.Add(sceneBannerId, banner);
		}
	}
	
	/// <summary>
	/// Mirror of ShowBanner: a loaded banner that is on screen is hidden, and an unloaded one loses
	/// its show-on-load flag.
	/// </summary>
	public void HideBannerSmall()
	{
		if (registeredBanners.ContainsKey(sceneBannerId))
		{
			GoogleMobileAdBanner banner = registeredBanners[sceneBannerId];
			if (banner.IsLoaded){
				if (banner.IsOnScreen){
					banner.Hide();
				}
			}else{
				banner.ShowOnLoad = false;
			}
		}
	}
	public static Dictionary<string, GoogleMobileAdBanner> registeredBanners{
		get{
			if(_registeredBanners == null)
			{
				_registeredBanners = new Dictionary<string, GoogleMobileAdBanner>();
			}
			return _registeredBanners;
		}
	}
	/// <summary>
	/// Reads the saved hide flag and hides any banner already registered under this object's key.
	/// </summary>
	void CheckHideAdd()
	{
		_hideAdd = PlayerPrefs.GetInt ("CheckHideAddSpiderTouch");
		HideBannerSmall ();
		print("HideAdd = " + _hideAdd);
	}

	/// <summary>
	/// Shows a Unity video ad with the game paused. Only a Finished result adds 50 to the saved
	/// money, reloads Money from PlayerPrefs and redraws the coin digits; other results are only
	/// logged.
	/// </summary>
	public void ShowUnityAdd(){
		//If unspecified, will use the default zone
		ShowOptions options = new ShowOptions();
		options.pause = true;
		options.resultCallback = result => {
			Debug.Log(result.ToString());
			if(result == ShowResult.Finished){
				PlayerPrefs.SetInt("Money", PlayerPrefs.GetInt("Money") + 50);
				Money = PlayerPrefs.GetInt("Money");
				TotalMoneyUpdate();
				print("Money ============================== " + Money);
			}
		};
		Advertisement.Show(null, options);
	}
	public void LeaderboardButton()
	{
		print ("Leaderboard");
		GooglePlayManager.instance.showLeaderBoardById(LEADERBOARD_ID);
	}

	/// <summary>
	/// Finds the wizard, gesture, enemy creator and shop by tag and loads sprite sets; InitValue
	/// and InitItemIcon run last because they read ItemNames, Icons and m_shop set here.
	/// </summary>
	void Start () {
		print ("Game Start");
		//플레이어 마법사
		WizardAcon = GameObject.FindGameObjectWithTag ("Wizard").GetComponent<WizardAnimControl>();
		//Gesture
		Distinguish = GameObject.FindGameObjectWithTag ("GestureDis").GetComponent<DisTinguish>();
		//EnenmyCreate
		EnemyCreator = GameObject.FindGameObjectWithTag ("EnemyCreator").GetComponent<EnemyCreateControl>();
		//풍선 안에 색깔 스프라이트
		BalloonSprites = Resources.LoadAll<Sprite>("balloons");
		//ShopControl
		m_shop = GameObject.FindGameObjectWithTag ("ShopMenu").GetComponent<ShopControl>();

		//풍선 색깔
		Color PurplePink = new Color (232F/255F, 129F/255F, 1f);
		// Index-aligned balloon colours; the first three entries are the same purple-pink.
		BalloonColors = new Color[] {PurplePink, PurplePink, PurplePink, 
			new Color(146F/255F, 246F/255F, 1f), new Color (1f, 211F/255F, 66F/255F), 
			new Color(0F/255F, 191F/255F, 160F/255F), new Color(174F/255F, 164F/255F, 141F/255F),
			new Color(1f, 211F/255F, 66F/255F), new Color(1f, 88F/255F, 168F/255F),
			new Color(236F/255F, 54F/255F, 54F/255F)}; 
		//풍선 파티클
		NormalEnemyHead = Resources.LoadAll<Sprite>("EnemyParticle/Normal/Head");
		NormalEnemyBody = Resources.LoadAll<Sprite>("EnemyParticle/Normal/Other");
		BigEnemyBody = Resources.LoadAll<Sprite>("EnemyParticle/Big");
		DarkEnemyBody = Resources.LoadAll<Sprite>("EnemyParticle/Dark");
		ItemChestBody = Resources.LoadAll<Sprite>("EnemyParticle/Item");
		//버블 아이콘
		Icons = Resources.LoadAll<Sprite>("Item_chesticon");
		BubbleIcons = Resources.LoadAll<Sprite>("Item");

		// ItemNames keeps the BubbleIcons order, so one index names both the sprite and its
		// PlayerPrefs ownership key.
		ItemNames = new string[BubbleIcons.Length];
		for(int i = 0; i < BubbleIcons.Length; i++){
			ItemNames[i] = BubbleIcons[i].name;
		}
		CanCreateItemIndex = new List<int>();

		InitValue();	
		InitItemIcon();
	}
	
	void InitValue()
	{
		//최고점수나 코인이 있는지 체크
		if(PlayerPrefs.HasKey("Score") || PlayerPrefs.HasKey("Money"))
		{
			BestScore = PlayerPrefs.GetInt("Score");
			Money = PlayerPrefs.GetInt("Money");
			
			//저장된 아이템일경우 생성하도록
			for(int i = 0; i < ItemNames.Length; i++){
				if(PlayerPrefs.GetString(ItemNames[i]) == "true"){
					CanCreateItemIndex.Add(i);
					// Requires m_shop.Owned to have at least as many entries as ItemNames.
					m_shop.Owned[i] = true;
				}
			}
		}
		else
		{
			BestScore = 0;
			Money = 0;
		}
		
		score = 0;
		ScoreCount = 1;
		Burned = false;
		
		// The in-play score starts as one digit centred at y 100; ShowScore switches to more
		// positions as the score grows.
		ScorePos = new Vector3[]{new Vector3(0f, 100F, 0f)};
		ScoreValues = new int[]{score};
		PlayingScoreshow[0].SetActive(true);
		PlayingScoreshow[0].transform.localPosition = ScorePos[0];
	}
	
	void InitItemIcon()
	{
		// Strips the "item_chesticon_" prefix and upper-cases the first letter left, so
		// "item_chesticon_fire" becomes "Fire". Each icon name must be longer than the prefix, or
		// Remove or the [0] index throws.
		int Length = "item_chesticon_".Length;
		IconNames = new string[Icons.Length];
		for(int i=0; i<Icons.Length; ++i){
			string tmpString = Icons[i].name.Remove(0, Length);
			IconNames[i] = tmpString[0].ToString().ToUpper() + tmpString.Substring(1);
		}
	}
	
	void Update () {
		
		// Checked every frame, so the reward-ad button is visible only while an ad is ready.
		if (Advertisement.isReady()){
			showUnityAdd.SetActive(true);
		}else{
			showUnityAdd.SetActive(false);
		}
		
		if (Time.frameCount >= 30) {
			System.GC.Collect();
		}

		// Press and release share one if/else, so a release in the same frame as a press does not
		// raise MouseUp.
		if (Input.GetMouseButtonDown (0)) {
			_OnMouseDown();
		}
		else if (Input.GetMouseButtonUp (0)) {
			_OnMouseUp();
		}	
	}
	
	/// <summary>
	/// Raises the event only when a subscriber exists, since invoking a null event throws.
	/// </summary>
	void _OnMouseDown() {
		if (MouseDown != null) {
			MouseDown ();
		}
	}
	
	void _OnMouseUp() {
		if (MouseUp != null) {
			MouseUp();
		}
	}
	
	/// <summary>
	/// Banners are shown at most once per object, guarded by _checkAdmob, when ads are not hidden.
	/// Saving, leaderboard submission, digit drawing and revealing the menu run only while
	/// gamestate is not yet GameOver. An interstitial is requested on every call.
	/// </summary>
	public void GameOver()
	{
		print("Game Over");
		if(_hideAdd == 0 && !_checkAdmob){
			_checkAdmob = true;
			print ("Show Banner");
			ShowBanner ();
			ShowBannerSmall ();
		} else if(_hideAdd == 1) {
			_RemoveAdd.SetActive(false);
		}
		if(gamestate != GameState.GameOver)
		{
			// Money is saved here only together with a new best score.
			if(score > BestScore)
			{
				BestScore = score;
				PlayerPrefs.SetInt("Score", BestScore);
				PlayerPrefs.SetInt("Money", Money);

				GooglePlayManager.instance.SubmitScoreById(LEADERBOARD_ID, BestScore);
			}
			
			// Hides the parent of the in-play digits and darkens the screen with Blend before the
			// results are drawn.
			PlayingScoreshow[0].transform.parent.gameObject.SetActive(false);
			Blend.SetActive(true);
			
			ScoreUpdate();
			TotalMoneyUpdate();
			
			// Shows the game over menu by making its panel fully opaque.
			GameObject.FindGameObjectWithTag("GameOverMenu").GetComponent<UIPanel>().alpha = 1F;
		}	

		gamestate = GameState.GameOver;

		AdMediator.showInterstitial ();
	}
	
	/// <summary>
	/// Creates new digit objects under the objects tagged CurrentScore and BestScore. The locals
	/// hide the fields of the same names, so the in-play layout is left untouched. Each value is
	/// split by place, so 257 gives 2, 5, 7 at x -54, 0, 54. Sprite names such as
	/// font_score_large_5 must exist in the atlas.
	/// </summary>
	private static void ScoreUpdate ()
	{
		//Current Score
		int ScoreCount = 0;
		Vector3[] ScorePos;
		int[] ScoreValues;
		if(score >= 100){
			ScoreCount = 3;
			ScorePos = new Vector3[]{new Vector3(-54f, 33F, 0f), new Vector3(0f, 33F, 0f), new Vector3(54f, 33F, 0f)};
			ScoreValues = new int[]{score / 100, score / 10 % 10, score % 10};
		}
		else if(score >= 10){
			ScoreCount = 2;
			ScorePos = new Vector3[]{new Vector3(-30f, 33F, 0f), new Vector3(30f, 33F, 0f)};
			ScoreValues = new int[]{score / 10, score % 10};
		}
		else{
			ScoreCount = 1;
			ScorePos = new Vector3[]{new Vector3(0F, 33F, 0f)};
			ScoreValues = new int[]{score};
		}

		Transform CurrentScoreObj = GameObject.FindGameObjectWithTag("CurrentScore").transform;
			
		GameObject Num;
		UISprite sprite;
		UIAtlas atlas = GameObject.FindGameObjectWithTag("ButtonAtlas").GetComponent<UIAtlas>();
		
		for(int i = 0; i < ScoreCount; i++)
		{
			Num = new GameObject("Num" + i.ToString());
			sprite = Num.AddComponent<UISprite>();
			sprite.atlas = atlas;
			sprite.spriteName = "font_score_large_" + ScoreValues[i].ToString();
			sprite.width = atlas.GetSprite(sprite.spriteName).width;
			sprite.height = atlas.GetSprite(sprite.spriteName).height;
			
			Num.transform.parent = CurrentScoreObj;
			Num.transform.localPosition = ScorePos[i];
			Num.transform.localScale = new Vector3(1F, 1F, 1F);
		}
		
		// Best score uses tighter spacing (22 or 12 units) at y 92, above the current score at y
		// 33.
		if(BestScore >= 100){
			ScoreCount = 3;
			ScorePos = new Vector3[]{new Vector3(-22f, 92F, 0f), new Vector3(0f, 92F, 0f), new Vector3(22f, 92F, 0f)};
			ScoreValues = new int[]{BestScore / 100, BestScore / 10 % 10, BestScore % 10};
		}
		else if(BestScore >= 10){
			ScoreCount = 2;
			ScorePos = new Vector3[]{new Vector3(-12F, 92F, 0f), new Vector3(12F, 92F, 0f)};
			ScoreValues = new int[]{BestScore / 10, BestScore % 10};
		}
		else{
			ScoreCount = 1;
			ScorePos = new Vector3[]{new Vector3(0F, 92F, 0f)};
			ScoreValues = new int[]{BestScore};
		}

		Transform BestScoreObj = GameObject.FindGameObjectWithTag("BestScore").transform;
		
		for(int i = 0; i < ScoreCount; i++)
		{
			Num = new GameObject("Num" + i.ToString());
			sprite = Num.AddComponent<UISprite>();
			sprite.atlas = atlas;
			sprite.spriteName = "font_best_medium_" + ScoreValues[i].ToString();			
			sprite.width = atlas.GetSprite(sprite.spriteName).width;
			sprite.height = atlas.GetSprite(sprite.spriteName).height;
			
			Num.transform.parent = BestScoreObj;
			Num.transform.localPosition = ScorePos[i];
			Num.transform.localScale = new Vector3(1F, 1F, 1F);
		}
		
	}
	
	/// <summary>
	/// Updates the in-play digits to score_big_N sprites sized from the atlas. From 10 it uses two
	/// positions and from 100 three, turning on the matching PlayingScoreshow element. Below 10
	/// only element 0 changes and keeps its existing position.
	/// </summary>
	public void ShowScore()
	{
		ScoreValues[0] = score;
		
		if(score >= 100)
		{
			ScorePos = new Vector3[]{new Vector3(-55f, 100F, 0f), new Vector3(0f, 100F, 0f),new Vector3(55f, 100F, 0f)};
			// For example, 157 gives 1, 5, 7 at x -55, 0, 55.
			ScoreValues = new int[]{score / 100, score % 100 / 10, score % 10};
			PlayingScoreshow[2].SetActive(true);
		}
		else if(score >= 10)
		{
			ScorePos = new Vector3[]{new Vector3(-30f, 100F, 0f),new Vector3(30f, 100F, 0f)};
			ScoreValues = new int[]{score / 10, score % 10};
			PlayingScoreshow[1].SetActive(true);
		}

		UISprite sprite;
		UIAtlas atlas = GameObject.FindGameObjectWithTag("ButtonAtlas").GetComponent<UIAtlas>();
		
		for(int i = 0; i < ScorePos.Length; i++)
		{
			sprite = PlayingScoreshow[i].GetComponent<UISprite>();
			sprite.spriteName = "score_big_" + ScoreValues[i].ToString();
			sprite.width = atlas.GetSprite(sprite.spriteName).width;
			sprite.height = atlas.GetSprite(sprite.spriteName).height;
			PlayingScoreshow[i].transform.localPosition = ScorePos[i];
		}
	}

	/// <summary>
	/// Rebuilds the coin display under the object tagged TotalMoney. It destroys the old digits,
	/// counts the digits by repeated division, and places one coint_font_N sprite per digit in a
	/// centred row at y 152.
	/// </summary>
	public static void TotalMoneyUpdate()
	{
		int DigitNum = 0;
		int[] MoneyValues;
		GameObject Num;
		UISprite sprite;
		UIAtlas atlas = GameObject.FindGameObjectWithTag("ButtonAtlas").GetComponent<UIAtlas>();
		Transform TotalMoney = GameObject.FindGameObjectWithTag("TotalMoney").transform;
		if(TotalMoney.childCount > 0){
			for(int i = 0; i < TotalMoney.childCount; i++){
				// Destroy takes effect at the end of the frame, so childCount stays steady during
				// this loop.
				Destroy(TotalMoney.GetChild(i).gameObject);
			}
		}

		float Width = 13f;

		//money 숫자 크기
		int moneyCount = Money;
		// The do-while runs at least once, so Money 0 still gets one digit.
		do {
			moneyCount /= 10;
			DigitNum++;
		} while(moneyCount != 0);

		MoneyValues = new int[DigitNum];
		for(int i = 0; i < DigitNum; i++)
		{
			// For Money 305, DigitNum is 3 and the values are 305%1000/100 = 3, 305%100/10 = 0 and
			// 305%10/1 = 5.
			MoneyValues[i] = Money % (int)Mathf.Pow(10f, DigitNum - i) / (int)Mathf.Pow(10f, DigitNum - i - 1);
		}

		//자리수 * (width/2) 만큼 왼쪽으로 이동
		float StartX = -((DigitNum - 1) * 0.5F * Width);
		for(int i = 0; i < DigitNum; i++)
		{
			Num = new GameObject("Num" + i.ToString());
			sprite = Num.AddComponent<UISprite>();
			sprite.atlas = atlas;
			sprite.spriteName = "coint_font_" + MoneyValues[i].ToString();
			sprite.width = atlas.GetSprite(sprite.spriteName).width;
			sprite.height = atlas.GetSprite(sprite.spriteName).height;

			Num.transform.parent = TotalMoney;
			Num.transform.localPosition = new Vector3(StartX + (i * Width), 152F, 0f);
			Num.transform.localScale = new Vector3(1F, 1F, 1F);
		}
		print ("-----------Total Money = " + Money);
		
	}
	
	/// <summary>
	/// Index 0 slows time, 1 strikes lightning and 2 sets Burned; any other index does nothing.
	/// </summary>
	public void UseItem(int index)
	{
		switch(index)
		{
		case 0: //slow down
			StartCoroutine("SlowDown");
			break;
		case 1: //thunder bold
			_Bolt();
			break;
		case 2: //burn
			Burned = true;
			break;
		default:
			break;
		}
	}
	
	/// <summary>
	/// Tints Blend and halves Time.timeScale. WaitForSeconds uses scaled time, so about 6 real
	/// seconds pass before normal speed and Blend's dark colour return.
	/// </summary>
	IEnumerator SlowDown()
	{
		Blend.GetComponent<SpriteRenderer>().color = new Color(110F, 100F, 100F, 110F) / 255F;
		Blend.SetActive(true);
		
		Time.timeScale = 0.5F;
		
		yield return new WaitForSeconds(3f);
		
		Time.timeScale = 1F;
		Blend.GetComponent<SpriteRenderer>().color = new Color(0F, 0F, 0F, 160F) / 255F;
		Blend.SetActive(false);
	}
	
	/// <summary>
	/// Starts the background flash, then raises Bolt if anything has subscribed.
	/// </summary>
	void _Bolt()
	{
		StartCoroutine("BoltBgAnim");
		
		if(Bolt != null)
			Bolt();
	}
	
	/// <summary>
	/// Turns on Blend's first child and its Animator for half a second, then resets Blend to the
	/// dark colour (0.627451 is 160/255, as in SlowDown) and hides it.
	/// </summary>
	IEnumerator BoltBgAnim()
	{
		Blend.transform.GetChild(0).gameObject.SetActive(true);
		Blend.SetActive(true);
		
		Animator anim = Blend.GetComponent<Animator>();
		anim.enabled = true;
		
		yield return new WaitForSeconds(0.5F);
		
		Blend.transform.GetChild(0).gameObject.SetActive(false);
		Blend.GetComponent<SpriteRenderer>().color = new Color(0F, 0F, 0F, 0.627451F);
		Blend.SetActive(false);
	}
	
	/// <summary>
	/// Burned stays true for 1.5 seconds of scaled time after this call.
	/// </summary>
	public void BurnEnd()
	{
		StartCoroutine("_BurnEnd");
	}
	
	IEnumerator _BurnEnd()
	{
		yield return new WaitForSeconds(1.5F);
		
		Burned = false;
	}
}
