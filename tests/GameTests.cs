using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using STATUS = ZombiegameMainContents.STATUS;

public class GameTests : SceneTest
{
	private const string Panel = "Zombiegame/Panel/";

	private ZombiegameMainContents Contents { get { return scene.Get<ZombiegameMainContents>(Panel + "MainContents"); } }
	private ZombiegameTimeSlider TimeBar { get { return scene.Get<ZombiegameTimeSlider>(Panel + "ZombiegameTimeSlider"); } }

	private void WaitUntil(Func<bool> done)
	{
		for (int frame = 0; frame < 3000 && !done(); frame++) scene.Wait(Scene.FrameTime);
		Assert.True(done());
	}

	private object Private(string field)
	{
		return typeof(ZombiegameMainContents).GetField(field, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(Contents);
	}

	private string Cell(int i)
	{
		return GameObject.Find(Panel + "Slot" + i + "/ZombieCell" + i).GetComponent<Image>().sprite.name;
	}

	[Fact]
	public void RoundRunsThroughWavesAndLevelStepsToGameOver()
	{
		Start(1, 3);
		scene.Tap("TopMenu/GameButton");
		var ready = scene.Get<Animator>(Panel + "ZombiegameReadyImage");
		var speedup = scene.Get<Animator>(Panel + "ZombiegameSpeedUpImage");
		Assert.Equal(STATUS.READYGO, ZombiegameMainContents.nowgamestatus);
		Assert.DoesNotContain("PauseButton", scene.Screen());
		Assert.NotNull(scene.Get<Image>(Panel + "ZombiegameBackground4").sprite);
		Assert.True(ready.playing.ContainsKey("ReadyGo"));

		scene.Wait(2);
		Assert.Equal(STATUS.PLAYING, ZombiegameMainContents.nowgamestatus);
		Assert.Null(GameObject.Find("ZombieCell0"));
		for (int i = 0; i < 8; i++) scene.Get<Text>(Panel + "ZombiePointText" + i).text = "10";
		scene.Wait(1.5f);
		for (int i = 0; i < 8; i++) {
			Assert.Contains(Cell(i), new[] { "Cellrabbit", "Celldog1", "Cellcoin", "Cellblackcat" });
			Assert.Equal(string.Empty, scene.Get<Text>(Panel + "ZombiePointText" + i).text);
		}
		Assert.True(TimeBar.GetTimeTotal() < 32.9f - 1);
		Assert.Equal(TimeBar.GetTimeTotal(), scene.Get<Slider>(Panel + "ZombiegameTimeSlider").value);

		foreach (var (timeLeft, level, interval) in new[] { (21.933334f, 1, 3.0f), (10.966667f, 2, 2.8f) }) {
			WaitUntil(() => TimeBar.GetTimeTotal() < timeLeft);
			Assert.NotEqual(level, ZombiegameMainContents.nowLevel);
			scene.Wait(Scene.FrameTime);
			Assert.Equal(level, ZombiegameMainContents.nowLevel);
			Assert.Equal(interval, Private("intervalTime"));
			Assert.True(speedup.playing.ContainsKey("speedup"));
		}

		WaitUntil(() => ZombiegameMainContents.nowgamestatus == STATUS.TIMEUPAFTER);
		Assert.True(File.Exists(Application.persistentDataPath + "/gamescore.png"));
		Assert.True(ready.playing.ContainsKey("TimeUp"));
		WaitUntil(() => ZombiegameMainContents.nowgamestatus == STATUS.GAMEOVERAFTER);
		Assert.Equal(0, Time.timeScale);
		Assert.Contains("GameOverScoreText", scene.Screen());
	}

	[Fact]
	public void PauseStopsTimeOnlyWhilePlayingAndResumeStartsIt()
	{
		Start();
		scene.Tap("TopMenu/GameButton");
		scene.Tap("Panel/PauseButton");
		Assert.Equal(1, Time.timeScale);
		scene.Wait(2);
		Assert.True(scene.Tap("Panel/PauseButton"));
		Assert.Equal(0, Time.timeScale);
		var timeLeft = TimeBar.GetTimeTotal();
		scene.Wait(1);
		Assert.Equal(timeLeft, TimeBar.GetTimeTotal());
		Assert.True(scene.Tap("PausePanel/ResumeButton"));
		Assert.Equal(1, Time.timeScale);
		Assert.DoesNotContain("PausePanel", scene.Screen());
		Assert.True(TimeBar.GetTimeTotal() < timeLeft);
	}

	[Fact]
	public void GameOverPanelSavesTheRoundAndAnswersItsButtons()
	{
		Start(1);
		PlayerPrefs.SetInt("GetCountHightScore", 50);
		PlayerPrefs.SetInt("CoinCount", 7);
		scene.Tap("TopMenu/GameButton");
		ZombiegameMainContents.score = 50;
		ZombiegameMainContents.zcoin = 2;
		WaitUntil(() => ZombiegameMainContents.nowgamestatus == STATUS.GAMEOVERAFTER);
		Assert.Contains("GameOverScoreText: Score  50\n", scene.Screen());
		Assert.Contains("GameOverCoinText: × 2\n", scene.Screen());
		Assert.DoesNotContain("SetLeaderBoard", output.ToString());
		Assert.Equal(50, PlayerPrefs.GetInt("GetCountHightScore"));
		Assert.Equal(9, PlayerPrefs.GetInt("CoinCount"));
		Assert.Equal(2, ZombieCommon.CoinCountCheck());

		scene.Tap("GameOverSoundButton");
		Assert.True(ZombieCommon.SoundOffFlg);
		Assert.Contains("GameOverSoundButton: Btn_sound_off\n", scene.Screen());
		scene.Tap("GameOverSoundButton");
		Assert.Contains("GameOverSoundButton: Btn_sound_on\n", scene.Screen());
		scene.Tap("GameOver/Panel/SNSButton");
		Assert.Contains("Share: 『かりねこ』 スコアチャレンジ #かりねこ | www.catgame.example | " + Application.persistentDataPath + "/gamescore.png\n", output.ToString());
		scene.Tap("GameOver/Panel/ReviewButton");
		Assert.Contains("OpenURL: http://market.android.com/details?id=com.example.catgame\n", output.ToString());

		ZombiegameMainContents.score = 99;
		scene.Tap("GameOver/Panel/RetryButton");
		Assert.Equal(STATUS.READYGO, ZombiegameMainContents.nowgamestatus);
		Assert.Equal(0, ZombiegameMainContents.score);
		Assert.Equal(1, Time.timeScale);
		Assert.DoesNotContain("GameOverScoreText", scene.Screen());
		ZombiegameMainContents.score = 51;
		ZombiegameMainContents.zcoin = 1;
		WaitUntil(() => ZombiegameMainContents.nowgamestatus == STATUS.GAMEOVERAFTER);
		Assert.Contains("SetLeaderBoard: 1774 51\n", output.ToString());
		Assert.Equal(51, PlayerPrefs.GetInt("GetCountHightScore"));
		Assert.Equal(10, PlayerPrefs.GetInt("CoinCount"));
		Assert.Equal(3, ZombieCommon.CoinCountCheck());

		scene.Tap("GameOver/Panel/EndButton");
		Assert.Equal("TopMenu/GameButton: -\nTopMenu/ZombiebookButton: -", scene.Screen());
		Assert.Equal(1, Time.timeScale);
		scene.Tap("TopMenu/GameButton");
		Assert.Equal(STATUS.READYGO, ZombiegameMainContents.nowgamestatus);
		WaitUntil(() => ZombiegameMainContents.nowgamestatus == STATUS.GAMEOVERAFTER);
		scene.Tap("GameOver/Panel/ZombiebookButton");
		Assert.Equal(1, Time.timeScale);
		Assert.DoesNotContain("Zombiegame/", scene.Screen());
		Assert.Contains("Zombiebook/ScrollView/Content/BookPart0/ZombieButton", scene.Screen());
	}

	[Fact]
	public void WavesHoldAtMostThreeEmptyCellsOwnedCharactersAndCoinsUnderTwentyToday()
	{
		Start(2);
		scene.Tap("TopMenu/GameButton");
		// The scene is loaded a second time.
		EngineLoop.Clear();
		scene = new Scene();
		scene.Tap("TopMenu/GameButton");
		scene.Wait(2);
		// The round's clock stops; only the waves called below run.
		Time.timeScale = 0;
		var makeZombie = typeof(ZombiegameMainContents).GetMethod("MakeZombie", BindingFlags.NonPublic | BindingFlags.Instance);
		List<string> Waves(int count)
		{
			var cells = new List<string>();
			for (int wave = 0; wave < count; wave++) {
				makeZombie.Invoke(Contents, null);
				scene.Wait(Scene.FrameTime);
				Assert.True(ZombiegameMainContents.zombieCellDataList.Count(row => row.yUpPoint == 0) <= 3);
				Assert.Equal(8, ZombiegameMainContents.zombieCellDataList.Count(row => row.waitTime == 1.0f));
				cells.AddRange(Enumerable.Range(0, 8).Select(Cell));
			}
			return cells;
		}
		var owned = Waves(13);
		Assert.Contains("Cellcoin", owned);
		Assert.Empty(owned.Except(new[] { "Cellsquirrel", "Cellcoin", "Cellblackcat" }));

		ZombieCommon.PutTodayCoin(20);
		Assert.DoesNotContain("Cellcoin", Waves(13));

		PlayerPrefs.SetInt("GetzombieCount2", 0);
		Assert.True(Waves(10).Except(new[] { "Cellcoin", "Cellblackcat" }).Distinct().Count() > 1);

		// Every row of the last level in the data counts: its levelClassNo 4 is drawn too.
		ZombiegameMainContents.nowLevel = 2;
		var rows = new List<ZombiegameMainContents.ZombiegameData>();
		for (int wave = 0; wave < 20; wave++) {
			Waves(1);
			rows.AddRange(ZombiegameMainContents.zombieCellDataList);
		}
		Assert.Contains(rows, row => row.levelClass == 2 && row.levelClassNo == 4);
	}

	[Fact]
	public void EveryBackgroundSetCanBeDrawn()
	{
		Start();
		scene.Tap("TopMenu/GameButton");
		var drawn = new HashSet<string>();
		for (int round = 0; round < 60; round++) {
			Contents.ResetGame();
			drawn.Add(scene.Get<Image>(Panel + "ZombiegameBackground0").sprite.name);
		}
		Assert.Equal(new[] { "GameBlackBackground0", "GameJaBlackBackground0", "GameJaPastelBackground0", "GamePastelBackground0" }, drawn.OrderBy(name => name));
	}

	[Fact]
	public void TodaysCoinsStartAgainOnANewDate()
	{
		PlayerPrefs.SetInt("TodayCoin", 15);
		PlayerPrefs.SetString("TodayCoinDate", "20000101");
		Assert.Equal(0, ZombieCommon.CoinCountCheck());
		ZombieCommon.PutTodayCoin(3);
		Assert.Equal(3, ZombieCommon.CoinCountCheck());
	}
}
