/*
 * Shows the game-over panel. Each opening writes the final score and coins, saves a new best score
 * and adds the round's coins to the saved totals. Its buttons start a fresh round, open the zombie
 * book or the top menu, or share the time-up screenshot. While active it keeps its music looping
 * and its sound icon matched to the global sound flag.
 */
using UnityEngine;
using UnityEngine.UI;

public class ZombiegameGameOverManager : MonoBehaviour {

	public ZombiegameManager zombieGM;
	public ZombiebookManager zombieBM;
	public ZombiegameMainContents zombieGMC;
	public ZombieTopMenuManager zombieTMM;
	private AudioSource bgmAudio;
	private GameObject soundobj;
	private Image soundimage;

	public void Open()
	{
		this.gameObject.SetActive(true);
		SetGameOverInfo();
	}

	public void Close()
	{
		this.gameObject.SetActive(false);
	}

	void Start()
	{
		bgmAudio = this.GetComponent<AudioSource>();
		soundobj = GameObject.Find("Panel/GameOverTitleBackground/GameOverTitle/GameOverSoundButton");
		soundimage = soundobj.GetComponent<Image>();
	}

	void Update()
	{
		// Reapplied every frame, so a sound change made on any screen takes effect here.
		bgmAudio.mute = ZombieCommon.SoundOffFlg;
		if(!bgmAudio.isPlaying)
		{
			bgmAudio.Play();
		}
		if(ZombieCommon.SoundOffFlg){
			soundimage.sprite = ZombieCommon.GetSprite("Sprites/Btn_info","Btn_sound_off");
		} else {
			soundimage.sprite = ZombieCommon.GetSprite("Sprites/Btn_info","Btn_sound_on");
		}
	}

	/// <summary>
	/// Sets the score, zcoin.
	/// </summary>
	private void SetGameOverInfo()
	{
		var gameoverscoreobj = GameObject.Find("Panel/GameOverTitleBackground/GameOverScoreText");
		Text gameoverscore = gameoverscoreobj.GetComponent<Text>();
		gameoverscore.text = "Score  " + ZombiegameMainContents.score.ToString();
		
		var gameovercoinobj = GameObject.Find("Panel/GameOverTitleBackground/GameOverCoin/GameOverCoinText");
		Text gameovercoin = gameovercoinobj.GetComponent<Text>();
		gameovercoin.text = "× " + ZombiegameMainContents.zcoin.ToString();
		
		// With no stored value the default of -1000 applies, so any score above it, zero included,
		// counts as a new best.
		int gethighscore = PlayerPrefs.GetInt("GetCountHightScore", -1000);
		if(ZombiegameMainContents.score > gethighscore){
			// スコアランキング送信
			ZombieCommon.appCCloud.Gamers.SetLeaderBoard(1774, ZombiegameMainContents.score); //App Cloud
            PlayerPrefs.SetInt("GetCountHightScore", ZombiegameMainContents.score);
		}
		// 所持コイン情報更新
		ZombieCommon.PutCoinCount(ZombiegameMainContents.zcoin);
		ZombieCommon.PutTodayCoin(ZombiegameMainContents.zcoin);
	}

	/// <summary>
	/// Raises the click sound button event.
	/// </summary>
	public void OnClickSoundBtn(){
		if(ZombieCommon.SoundOffFlg){
			ZombieCommon.SoundOffFlg = false;
			soundimage.sprite = ZombieCommon.GetSprite("Sprites/Btn_info","Btn_sound_on");
		}else{
			ZombieCommon.SoundOffFlg = true;
			soundimage.sprite = ZombieCommon.GetSprite("Sprites/Btn_info","Btn_sound_off");
		}
	}
	/// <summary>
	/// Raises the click retry button event.
	/// </summary>
	public void OnClickRetryBtn(){
		ZombieCommon.GoogleAnalyticsOnFlg = true;
		ZombieCommon.GoogleAnalyticsText = "ZombieGameOver-Retry";
		Close();
		// ResetGame runs while time is still frozen by the game-over step; PauseCancel then sets
		// the time scale back to 1 so spawning and animations resume.
		zombieGMC.ResetGame();
		zombieGM.PauseCancel();
	}

	/// <summary>
	/// Raises the click zombiebook button event.
	/// </summary>
	public void OnClickZombiebookBtn(){
		ZombieCommon.GoogleAnalyticsOnFlg = true;
		ZombieCommon.GoogleAnalyticsText = "ZombieGameOver-Zombiebook";
		Close();
		zombieGM.Close();
		zombieBM.Open();
	}
	
	/// <summary>
	/// Raises the click end button event.
	/// </summary>
	public void OnClickEndBtn(){
		Close();
		// Closing the game screen also sets the time scale back to 1 through its PauseCancel.
		zombieGM.Close();
		zombieTMM.Open();
	}

	/// <summary>
	/// Raises the click S N S button event.
	/// </summary>
	public void OnClickSNSBtn()
	{
		ZombieCommon.GoogleAnalyticsOnFlg = true;
		ZombieCommon.GoogleAnalyticsText = "ZombieGameOver-SNS";
		// Shares the gamescore.png screenshot captured when the round reached time-up.
		SocialConnector.Share("『かりねこ』\nスコアチャレンジ\n#かりねこ", "www.catgame.example", Application.persistentDataPath + "/gamescore.png");
	}
	/// <summary>
	/// Raises the click review button event.
	/// </summary>
	public void OnClickReviewBtn(){
		ZombieCommon.GoogleAnalyticsOnFlg = true;
		ZombieCommon.GoogleAnalyticsText = "ZombieGameOver-Review";
		Application.OpenURL("http://market.android.com/details?id=com.example.catgame");
	}
}
