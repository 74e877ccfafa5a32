/*
 * Runs one round of the tapping game. Spawn rows are loaded from a text asset, and while the round
 * is PLAYING a coroutine refills eight cells every intervalTime seconds with prefabs: owned
 * animals, an occasional coin or black cat. ResetGame sets READYGO and the ready animation's end
 * event sets PLAYING. Time-up takes a screenshot and plays an animation whose end event sets
 * GAMEOVER. Update then freezes time and opens the game-over panel. Score and coins are static so
 * other screens can read them.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;

public class ZombiegameMainContents : MonoBehaviour {

	public enum STATUS{
		NONE = -1,
		READYGO = 0,
		PLAYING,
		TIMEUP,
		TIMEUPAFTER,
		GAMEOVER,
		GAMEOVERAFTER,
		NUM
	}
	
	/// <summary>
	/// One spawn row: levelClass names its difficulty level and levelClassNo numbers it within that
	/// level; the rest hold up and down positions, delays, durations and ease names.
	/// </summary>
	public struct ZombiegameData
	{
		public int dataNo;			//管理用ナンバー
		public int levelClass;		//難易度分類ふり
		public int levelClassNo;	//難易度選別ふり分け
		public float yUpPoint;		// up先のｙ座標
		public float delayUp;
		public float timeUp;
		public string easeTypeUp;
		public float waitTime;
		public float yDownPoint;		// down先のｙ座標
		public float delayDown;
		public float timeDown;
		public string easeTypeDown;
	}
	
	public static STATUS nowgamestatus = STATUS.NONE;
	public static List<ZombiegameData> zombiegameDataList = new List<ZombiegameData>();
	public static List<ZombiegameData> zombieCellDataList = new List<ZombiegameData>();
	
	public TextAsset zombiegametxtdata;
	//親オブジェクト用のヘッダー => //ZombieCell0用のアタッチ
	public RectTransform[] parentcontent;
	
	public ZombiegameManager zombieGM;
	public ZombiegameTimeSlider zombieGTS;

	//public
	public bool onStartflg;
	public static int nowLevel;
	//ゾンビを配置する間隔 / コイン
	private float intervalTime;
	//コインを表示する時間間隔を変えるためのカウント
	private int coinintervalcount = 0;

	public static int zcoin;			// コイン数
	public static int score;        	// スコア
	private Text scoreText;
	// Start/End UIControls
	private GameObject readyimgobj;
	private Animator readyanimator;
	private GameObject speedupimgobj;
	private Animator speedupanimator;

	private readonly string[] gamebackgroundname = new string[]{"GamePastelBackground", "GameBlackBackground", "GameJaPastelBackground", "GameJaBlackBackground"};
	private readonly string[] gamebackgroundpack = new string[]{"Sprites/GameBackground", "Sprites/GameBackground", "Sprites/GameJaPastelBackground", "Sprites/GameJaBlackBackground"};
	/// <summary>
	/// Index i pairs with character number i + 1 in the saved counts, so "rabbit" is character 1.
	/// </summary>
	private readonly string[] zombieprefab = new string[]{"rabbit", "squirrel", "dog1", "dog2", "bear", "kappa", "panda1", "panda2", "monkey", "pig", "owl1", "owl2", "chick2", "chick1", "chicken", "axolotl"};
	private string[] havingzombiename = new string[0];

	// Sound
	public AudioClip readygoSeClip;
	public AudioClip timeupSeClip;
	AudioSource bgmAudio;
	AudioSource readygoSeAudio;
	AudioSource timeupAudio;

	void Start()
	{
		LoadZombiegameData(zombiegametxtdata);
		bgmAudio = this.GetComponent<AudioSource>();
		timeupAudio = this.gameObject.AddComponent<AudioSource>();
		timeupAudio.clip = timeupSeClip;
		timeupAudio.loop = false;
		readygoSeAudio = this.gameObject.AddComponent<AudioSource>();
		readygoSeAudio.clip = readygoSeClip;
		readygoSeAudio.loop = false;
		AudioMuteSetting(ZombieCommon.SoundOffFlg);
		// 開始・終了演出アニメション用初期化
		readyimgobj = GameObject.Find("ZombiegameReadyImage");
		readyanimator = readyimgobj.GetComponent<Animator>();
		speedupimgobj = GameObject.Find("ZombiegameSpeedUpImage");
		speedupanimator = speedupimgobj.GetComponent<Animator>();
		// 初期化処理
		ResetGame();
		onStartflg = true;
	}
	
	void Update()
	{
		scoreText.text = score.ToString();
		if(!ZombieCommon.SoundOffFlg){
			AudioMuteSetting(false);
			// The & with ! is a non-short-circuit AND of "status is PLAYING" and "music is not
			// playing", so music starts only in PLAYING and stops in every other state.
			if(nowgamestatus == STATUS.PLAYING &! bgmAudio.isPlaying) bgmAudio.Play();
			else if(nowgamestatus != STATUS.PLAYING && bgmAudio.isPlaying) bgmAudio.Stop();
		} else {
			AudioMuteSetting(true);
		}

		// The else-if order allows one level step per frame, and each check needs the previous
		// level. A total already under both limits goes from 0 to 1 on one frame and from 1 to 2
		// on the next, and each step fires only once.
		if(10.966667f > zombieGTS.GetTimeTotal() && nowLevel == 1){
			nowLevel = 2;
			intervalTime = 2.8f;
			speedupanimator.SetTrigger("speedup");
			bgmAudio.pitch = 1.3f;
		}else if(21.933334f > zombieGTS.GetTimeTotal() && nowLevel == 0){
			nowLevel = 1;
			intervalTime = 3.0f;
			speedupanimator.SetTrigger("speedup");
			bgmAudio.pitch = 1.1f;
		}
		if(nowgamestatus == STATUS.TIMEUP)
		{
			// Moving straight to TIMEUPAFTER makes this block run on a single frame; the game-over
			// share button sends the screenshot saved here.
			nowgamestatus = STATUS.TIMEUPAFTER;
			Application.CaptureScreenshot("gamescore.png");
			timeupAudio.Play();
			timeupAudio.pitch = 2.4f;
			readyanimator.SetTrigger("TimeUp");
		}
		if(nowgamestatus == STATUS.GAMEOVER)
		{
			GameOver();
		}
	}

	IEnumerator MainCoroutine() { 
		while(true){
			// WaitForSeconds uses scaled time, so a time scale of 0 stalls spawning; intervalTime
			// is read again each loop, so a level change shortens the next wait.
			yield return new WaitForSeconds(intervalTime);
			if(nowgamestatus == STATUS.PLAYING)
			{
				MakeZombie();
			}
		}
	}

	void LoadZombiegameData(TextAsset fdatatxt)
	{
		// The list is static, so a second scene load refills it; decimals are written with a dot.
		zombiegameDataList.Clear();
		string txt = fdatatxt.text;
		//改行で区切って配列に格納
		var lineArray = txt.Split('\n');
		
		foreach(var s in lineArray)
		{
			//読み込んだ行が空の場合は除外
			if(s == string.Empty) continue;
			
			//と関つ(タブも含む)区切りでLineから要素を取り出す
			var lineDataArray = s.Split();
			var readDataColumn = 0;
			ZombiegameData readData = new ZombiegameData();
			
			foreach(var dataLine in lineDataArray){
				//コメントの場合はループを抜ける
				if( dataLine.StartsWith("#")) break;
				//空文字列の場合は以下を飛ばす
				if( dataLine == string.Empty) continue;
				
				switch(readDataColumn){
				case 0:			//管理用ナンバー
					readData.dataNo = int.Parse(dataLine);
					break;
				case 1:
					readData.levelClass = int.Parse(dataLine);					
					break;
				case 2:
					readData.levelClassNo = int.Parse(dataLine);
					break;
				case 3:
					readData.yUpPoint = float.Parse(dataLine, CultureInfo.InvariantCulture);
					break;
				case 4:
					readData.delayUp = float.Parse(dataLine, CultureInfo.InvariantCulture);
					break;
				case 5:
					readData.timeUp = float.Parse(dataLine, CultureInfo.InvariantCulture);
					break;
				case 6:
					readData.easeTypeUp = dataLine;
					break;
				case 7:
					readData.waitTime = float.Parse(dataLine, CultureInfo.InvariantCulture);
					break;
				case 8:					
					readData.yDownPoint = float.Parse(dataLine, CultureInfo.InvariantCulture);
					break;
				case 9:					
					readData.delayDown = float.Parse(dataLine, CultureInfo.InvariantCulture);
					break;
				case 10:					
					readData.timeDown = float.Parse(dataLine, CultureInfo.InvariantCulture);
					break;
				case 11:					
					readData.easeTypeDown = dataLine;
					break;
				}
				readDataColumn++;
			}
			// A row is kept only when all 12 fields were read; a token starting with # ends the
			// row early.
			if(readDataColumn >= 12){
				zombiegameDataList.Add(readData);
			}
		}
	}

	void MakeZombie()
	{
		int coincount = 0;
		zombieCellDataList = new List<ZombiegameData>();
		int levelNoRangeMax = 0;
		for(int i = 0; i < zombiegameDataList.Count; i++)
		{
			if(nowLevel == zombiegameDataList[i].levelClass){
				// levelNoRangeMax is the number of rows at the current level; Random.Range(1, max + 1)
				// on ints excludes max + 1, so levelClassNo values from 1 to max are drawn.
				levelNoRangeMax++;
			}
		}

		//ゾンビを持っているか確認を行い
		int getstcnt = 0;
		// Rebuilds the owned-animal list: the first hit resizes the array to length 1, dropping
		// earlier contents. When nothing is owned, one random animal is used so each cell still
		// gets something.
		for(int i = 0; i < zombieprefab.Length; i++){
			if(ZombieCommon.GetzombieCountLocal(i + 1) > 0){
				System.Array.Resize<string>(ref havingzombiename, getstcnt + 1);
				havingzombiename[getstcnt] = zombieprefab[i];
				getstcnt++;
			}
		}
		// 一体も持っていない場合は作成できるゾンビを最ランダムで配置しておく
		if(getstcnt == 0){
			int randomzombieno = Random.Range(0, zombieprefab.Length);
			System.Array.Resize<string>(ref havingzombiename, getstcnt + 1);
			havingzombiename[getstcnt] = zombieprefab[randomzombieno];
		}

		int randomcoin = Random.Range(0, 8);
		int randomblackcat = Random.Range(0, 8);
		for(int i = 0; i < 8; i++)
		{
			int lvldatapoint = Random.Range(1, levelNoRangeMax + 1);
			for(int j = 0; j < zombiegameDataList.Count; j++)
			{
				if(nowLevel == zombiegameDataList[j].levelClass && lvldatapoint == zombiegameDataList[j].levelClassNo)
				{
					// Each pick with a yUpPoint of 0 adds to coincount. From the fourth such pick
					// on, the row is swapped for a random row of the same level with a nonzero
					// yUpPoint, so a wave keeps at most three zero rows. The redraw loop ends only
					// when such a row is found.
					if(zombiegameDataList[j].yUpPoint == 0){ coincount++; };
					if(coincount >= 4 && 0 == zombiegameDataList[j].yUpPoint){
						bool onLoop = true;
						while(onLoop){
							lvldatapoint = Random.Range(1, levelNoRangeMax + 1);
							for(int k = 0; k < zombiegameDataList.Count; k++){
								if(nowLevel == zombiegameDataList[k].levelClass && lvldatapoint == zombiegameDataList[k].levelClassNo && 0 != zombiegameDataList[k].yUpPoint){
									zombieCellDataList.Add(zombiegameDataList[k]);
									onLoop = false;
									break;
								}
							}
						}
					}else {zombieCellDataList.Add(zombiegameDataList[j]);}
					break;
				}
			}
			//表示するゾンビを選定
			int putzombieno = Random.Range(0, havingzombiename.Length);
			int coinintervalno = Random.Range(2, 5);
			//coinを配置するか確認
			int cointcnt = coinintervalcount;
			int cointtotal = ZombieCommon.CoinCountCheck();
			int divintervalZ = 0;
			// At 20 or more saved coins cointcnt is forced to 0, so no coin appears. At 10 to 19 a
			// coin comes when the wave counter is a nonzero multiple of 12, and below 10 when it
			// is a multiple of 6. With 5 coins, counters 6 and 12 each place one coin in cell
			// randomcoin.
			if(cointtotal >= 20)
			{
				cointcnt = 0;
				divintervalZ = 6;
			}else if(cointtotal >= 10){
				divintervalZ = 12;
			}else{
				divintervalZ = 6;
			}
			bool coinflg = false;
			if(cointcnt != 0 && cointcnt % divintervalZ == 0 && randomcoin == i)
			{
				coinflg = true;
			}
			string zombieprefabname;
			if(coinflg){
				zombieprefabname = "coin";
			} else if (coinintervalcount != 0 && coinintervalcount % coinintervalno == 0 && randomblackcat == i){
				zombieprefabname = "blackcat";
			} else {
				zombieprefabname = havingzombiename[putzombieno];
			}
			//Destroy previous prefabs
			var cellobj = GameObject.Find("ZombieCell" + i);
			// Destroy takes effect at the end of the frame; the replacement gets the same name,
			// ZombieCell0 to ZombieCell7.
			Destroy(cellobj);
			var txtcimgobj = GameObject.Find("ZombiePointText" + i);
			var txtcimg = txtcimgobj.GetComponent<Text>();
			txtcimg.text = string.Empty;

			// 一からＰｒｅｆａｂを生成する
			GameObject putzombieprefab = (GameObject)Resources.Load("Prefabs/Cell" + zombieprefabname);
			//生成
			GameObject ZombieCell = Instantiate(putzombieprefab) as GameObject;
			ZombieCell.name = "ZombieCell" + i;
			ZombieCell.transform.SetParent(parentcontent[i],false);
		}
		coinintervalcount += 1;
	}

	// ゲームを始める状態に初期化
	public void ResetGame()
	{
		// Coroutineの停止
		StopCoroutine("MainCoroutine");
		//前回のkokeiを削除
		for(int i = 0; i < 8; i++){
			var cellobj = GameObject.Find("ZombieCell" + i);
			Destroy(cellobj);
			var txtcimgobj = GameObject.Find("ZombiePointText" + i);
			var txtcimg = txtcimgobj.GetComponent<Text>();
			txtcimg.text = string.Empty;
		}

		//各項目リセット
		nowLevel = 0;
		// Level 0 starts with a 3.3 s interval; levels 1 and 2 set 3.0 and 2.8.
		intervalTime = 3.3f;
		zcoin = 0;
		score = 0;
		var scoreTextObj = GameObject.Find("GameScoreText");
		scoreText = scoreTextObj.GetComponent<Text>();
		bgmAudio.pitch = 1;
		timeupAudio.Stop();
		readygoSeAudio.Play();
		readygoSeAudio.pitch = 0.8f;
		RandomPutBackgroundImage();
		// 開始演出
		nowgamestatus = ZombiegameMainContents.STATUS.READYGO;
		readyanimator.ResetTrigger("ReadyGo");
		readyanimator.SetTrigger("ReadyGo");
		speedupanimator.ResetTrigger("speedup");
		// 時間経過バーを初期化
		zombieGTS.ResetSlider();
		// Coroutineを再起動
		StartCoroutine("MainCoroutine");
	}

	private void RandomPutBackgroundImage()
	{
		// One theme is drawn per reset and used for all five background pieces, whose sprite names
		// end in 0 to 4. Theme 1 gives GameBlackBackground0 to 4 from Sprites/GameBackground.
		int tmpgamebgnamenum = Random.Range(0, gamebackgroundname.Length);
		for(int i = 0; i < 5; i++)
		{
			var tmpcreateobj = GameObject.Find("ZombiegameBackground" + i);
			Image tmpcreateimg = tmpcreateobj.GetComponent<Image>();
			tmpcreateimg.sprite = ZombieCommon.GetSprite(gamebackgroundpack[tmpgamebgnamenum],gamebackgroundname[tmpgamebgnamenum]+i);
		}
	}
	
	private void GameOver()
	{
		nowgamestatus = STATUS.GAMEOVERAFTER;
		StopCoroutine("MainCoroutine");
		// Time stays frozen until the game screen's PauseCancel sets the scale back to 1.
		Time.timeScale = 0;
		zombieGM.GameEnd();
	}

	/// <summary>
	/// Audios the mute setting.
	/// </summary>
	/// <param name="onoffflg">If set to <c>true</c> onoffflg.</param>
	private void AudioMuteSetting(bool onoffflg){
		if(onoffflg){
			bgmAudio.mute = true;
			timeupAudio.mute = true;
			readygoSeAudio.mute = true;
		}else{
			bgmAudio.mute = false;
			timeupAudio.mute = false;
			readygoSeAudio.mute = false;
		}
	}
}
