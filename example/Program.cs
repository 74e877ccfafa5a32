// The engine's part for the scripts: the scene as the editor would lay it out and join it, and a
// person's taps, drags and waits turned into frames. Commands come from standard input, one a line:
// "tap PATH", "drag X1 X2", "wait SECONDS"; after each, what the screen shows is printed.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class Scene
{
	public const float FrameTime = 1f / 30;
	private readonly Dictionary<string, GameObject> nodes = new Dictionary<string, GameObject>();
	private readonly Dictionary<GameObject, Action> buttons = new Dictionary<GameObject, Action>();

	public Scene()
	{
		var topMenu = Add<ZombieTopMenuManager>("TopMenu");
		var book = Add<ZombiebookManager>("Zombiebook");
		var scrollView = Add<ZombiebookScrollView>("Zombiebook/ScrollView");
		var personal = Add<ZombiebookPersonalManager>("ZombiebookPersonal");
		var fortune = Add<ZombiebookFortuneInfoManager>("ZombiebookFortuneInfo");
		var game = Add<ZombiegameManager>("Zombiegame");
		var contents = Add<ZombiegameMainContents>("Zombiegame/Panel/MainContents");
		var pause = Add<ZombiegamePauseManager>("Zombiegame/PausePanel");
		var gameOver = Add<ZombiegameGameOverManager>("Zombiegame/GameOver");

		Button("TopMenu/GameButton", () => {
			topMenu.gameObject.SetActive(false);
			game.Open();
			// Start ran at the first opening; a later one starts a new round.
			if (contents.onStartflg) contents.ResetGame();
		});
		Button("TopMenu/ZombiebookButton", () => {
			topMenu.gameObject.SetActive(false);
			book.Open();
		});

		book.zombieBPM = personal;
		var booktxt = (TextAsset)Resources.Load("zombiebook");
		scrollView.zombiebooktxtdata = booktxt;
		scrollView.frameImage = Resources.LoadAll<Sprite>("Sprites/Frame");
		scrollView.zombieLM = Add<ZombieLoadingManager>("Zombiebook/Loading");
		Add<Text>("Zombiebook/Loading").text = "Loading...";
		int rows = booktxt.text.Split('\n').Count(l => l.Trim() != string.Empty && !l.StartsWith("#"));
		for (int i = 0; i < rows; i++) {
			string part = "Zombiebook/ScrollView/Content/BookPart" + i;
			Add<Image>(part + "/FrameImage");
			Add<Text>(part + "/TextBackImage/NameText");
			Add<Image>(part + "/ZombieImage");
			int row = i;
			Button(part + "/ZombieButton", () => book.OnClickZombieBtn(row));
		}

		personal.zombieBM = book;
		personal.zombieFIM = fortune;
		personal.gameObject.AddComponent<ZombiebookPersonalSwipe>();
		personal.gameObject.AddComponent<ZombiebookPersonalMainParts>();
		foreach (var text in new[] { "NameBackground/NameText", "TypeBackground/TypeText", "SpecialBackground/SpecialText", "MemoText" }) {
			Add<Text>("ZombiebookPersonal/PersonalBackground/" + text);
		}
		Add<Image>("ZombiebookPersonal/PersonalBackground/ZombiePersonalImageBackground/ZombiePersonalImage");
		Add<Text>("ZombiebookPersonal/PersonalBackground/ZombiePersonalImageBackground/GetCountText");
		Button("ZombiebookPersonal/FortuneButton", personal.OnClickFortuneBtn);
		Button("ZombiebookPersonal/CloseButton", personal.OnCloseBtn);
		Button("ZombiebookPersonal/SNSButton", personal.OnClickSNSBtn);

		game.zombiePM = pause;
		game.zombieGOM = gameOver;
		Button("Zombiegame/Panel/PauseButton", game.OnClickPause);
		for (int i = 0; i < 5; i++) Add<Image>("Zombiegame/Panel/ZombiegameBackground" + i);
		Add<Text>("Zombiegame/Panel/GameScoreText");
		contents.gameObject.AddComponent<AudioSource>();
		contents.zombiegametxtdata = (TextAsset)Resources.Load("zombiegame");
		contents.zombieGM = game;
		contents.zombieGTS = Add<ZombiegameTimeSlider>("Zombiegame/Panel/ZombiegameTimeSlider");
		Add<Slider>("Zombiegame/Panel/ZombiegameTimeSlider");
		contents.readygoSeClip = new AudioClip { name = "readygo" };
		contents.timeupSeClip = new AudioClip { name = "timeup" };
		contents.parentcontent = new RectTransform[8];
		for (int i = 0; i < 8; i++) {
			contents.parentcontent[i] = (RectTransform)Node("Zombiegame/Panel/Slot" + i).transform;
			Add<Text>("Zombiegame/Panel/ZombiePointText" + i);
		}
		var ready = Add<Animator>("Zombiegame/Panel/ZombiegameReadyImage");
		ready.clips["ReadyGo"] = (2f, "OnReadyGoAnimationFinish");
		ready.clips["TimeUp"] = (2f, "OnTimeUpAnimationFinish");
		Add<ZombiegameMessageAnimetor>("Zombiegame/Panel/ZombiegameReadyImage");
		Add<Animator>("Zombiegame/Panel/ZombiegameSpeedUpImage").clips["speedup"] = (1f, null);

		Button("Zombiegame/PausePanel/ResumeButton", () => {
			game.PauseCancel();
			pause.gameObject.SetActive(false);
		});

		gameOver.gameObject.AddComponent<AudioSource>();
		gameOver.zombieGM = game;
		gameOver.zombieBM = book;
		gameOver.zombieGMC = contents;
		gameOver.zombieTMM = topMenu;
		Add<Text>("Zombiegame/GameOver/Panel/GameOverTitleBackground/GameOverScoreText");
		Add<Text>("Zombiegame/GameOver/Panel/GameOverTitleBackground/GameOverCoin/GameOverCoinText");
		Button("Zombiegame/GameOver/Panel/GameOverTitleBackground/GameOverTitle/GameOverSoundButton", gameOver.OnClickSoundBtn);
		Button("Zombiegame/GameOver/Panel/RetryButton", gameOver.OnClickRetryBtn);
		Button("Zombiegame/GameOver/Panel/ZombiebookButton", gameOver.OnClickZombiebookBtn);
		Button("Zombiegame/GameOver/Panel/EndButton", gameOver.OnClickEndBtn);
		Button("Zombiegame/GameOver/Panel/SNSButton", gameOver.OnClickSNSBtn);
		Button("Zombiegame/GameOver/Panel/ReviewButton", gameOver.OnClickReviewBtn);

		// Only the top menu shows at the start.
		foreach (var hidden in new MonoBehaviour[] { book, personal, fortune, game, pause, gameOver }) hidden.gameObject.SetActive(false);
	}

	/// <summary>The component of that type on the object at that path.</summary>
	public T Get<T>(string path)
	{
		return nodes[path].GetComponent<T>();
	}

	/// <summary>Only an active button answers; then a frame is shown.</summary>
	public bool Tap(string path)
	{
		var target = GameObject.Find(path);
		if (target == null || !buttons.ContainsKey(target)) return false;
		buttons[target]();
		EngineLoop.Frame(FrameTime);
		return true;
	}

	/// <summary>A horizontal drag on the detail page.</summary>
	public bool Drag(float fromX, float toX)
	{
		var swipe = nodes["ZombiebookPersonal"].GetComponent<ZombiebookPersonalSwipe>();
		if (!swipe.gameObject.activeInHierarchy) return false;
		swipe.BeginDrag(new PointerEventData { position = new Vector2(fromX, 0) });
		swipe.EndDrag(new PointerEventData { position = new Vector2(toX, 0) });
		EngineLoop.Frame(FrameTime);
		return true;
	}

	/// <summary>Frames at 30 a second.</summary>
	public void Wait(float seconds)
	{
		for (int i = 0; i < Math.Round(seconds / FrameTime); i++) EngineLoop.Frame(FrameTime);
	}

	/// <summary>Each active Text, each visible Image's sprite and each Slider, one "path: value" line each.</summary>
	public string Screen()
	{
		var lines = new List<string>();
		foreach (var c in EngineLoop.Active<Component>()) {
			if (c is Text text) lines.Add(PathOf(c.gameObject) + ": " + text.text);
			if (c is Image image && image.color.a > 0) lines.Add(PathOf(c.gameObject) + ": " + (image.sprite == null ? "-" : image.sprite.name));
			if (c is Slider slider) lines.Add(PathOf(c.gameObject) + ": " + slider.value.ToString("0.0"));
		}
		return string.Join("\n", lines);
	}

	private static string PathOf(GameObject g)
	{
		return g.transform.parent == null ? g.name : PathOf(g.transform.parent.gameObject) + "/" + g.name;
	}

	private GameObject Node(string path)
	{
		if (!nodes.ContainsKey(path)) {
			int slash = path.LastIndexOf('/');
			nodes[path] = new GameObject(path.Substring(slash + 1));
			if (slash > 0) nodes[path].transform.SetParent(Node(path.Substring(0, slash)).transform, false);
		}
		return nodes[path];
	}

	private T Add<T>(string path) where T : Component, new()
	{
		return Node(path).AddComponent<T>();
	}

	private void Button(string path, Action onClick)
	{
		buttons[Add<Image>(path).gameObject] = onClick;
	}

	public static void Main()
	{
		var scene = new Scene();
		Console.WriteLine(scene.Screen());
		string line;
		while ((line = Console.ReadLine()) != null) {
			var word = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
			if (word.Length == 2 && word[0] == "tap") {
				if (!scene.Tap(word[1])) Console.WriteLine("nothing to tap at " + word[1]);
			} else if (word.Length == 3 && word[0] == "drag") {
				if (!scene.Drag(float.Parse(word[1], CultureInfo.InvariantCulture), float.Parse(word[2], CultureInfo.InvariantCulture))) Console.WriteLine("nothing to drag");
			} else if (word.Length == 2 && word[0] == "wait") {
				scene.Wait(float.Parse(word[1], CultureInfo.InvariantCulture));
			} else {
				Console.WriteLine("commands: tap PATH, drag X1 X2, wait SECONDS");
				continue;
			}
			Console.WriteLine("---");
			Console.WriteLine(scene.Screen());
		}
	}
}
