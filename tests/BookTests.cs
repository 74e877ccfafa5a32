using System.IO;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class BookTests : SceneTest
{
	private const string Part = "Zombiebook/ScrollView/Content/BookPart";

	[Fact]
	public void GridShowsOwnedAndLockedEntriesAndRedrawsARequestedRow()
	{
		Start(1);
		Assert.True(scene.Tap("TopMenu/ZombiebookButton"));
		var screen = scene.Screen();
		Assert.Contains(Part + "0/TextBackImage/NameText: ゾンビうさぎ\n" + Part + "0/ZombieImage: rabbit_normal\n" + Part + "0/ZombieButton: -\n", screen);
		Assert.Contains(Part + "1/TextBackImage/NameText: ？？？\n" + Part + "1/ZombieImage: squirrel_silhouette\n" + Part + "2/", screen);
		Assert.Same(scene.Get<ZombiebookScrollView>("Zombiebook/ScrollView").frameImage[1], scene.Get<Image>(Part + "5/FrameImage").sprite);
		Assert.Equal(770 * 0.8f, scene.Get<RectTransform>(Part + "1/ZombieImage").sizeDelta.y);
		Assert.DoesNotContain("Loading", screen);

		PlayerPrefs.SetInt("GetzombieCount2", 1);
		ZombiebookScrollView.changedbookNo = "1";
		scene.Wait(Scene.FrameTime);
		Assert.Contains(Part + "1/TextBackImage/NameText: ゾンビりす\n" + Part + "1/ZombieImage: squirrel_normal\n" + Part + "1/ZombieButton: -\n", scene.Screen());
		Assert.Equal(string.Empty, ZombiebookScrollView.changedbookNo);

		// The scene is loaded a second time.
		EngineLoop.Clear();
		scene = new Scene();
		Assert.True(scene.Tap("TopMenu/ZombiebookButton"));
		Assert.Equal(16, ZombiebookScrollView.zombiebookDataList.Count);
	}

	[Fact]
	public void OwnedEntryOpensItsDetailPageAndLockedOneNothing()
	{
		Start(1);
		PlayerPrefs.SetInt("GetzombieCount4", 3);
		scene.Tap("TopMenu/ZombiebookButton");
		Assert.False(scene.Tap("BookPart1/ZombieButton"));
		Assert.True(scene.Tap("BookPart3/ZombieButton"));
		var screen = scene.Screen();
		Assert.DoesNotContain("Zombiebook/", screen);
		Assert.Contains("NameText: ゾンビこいぬ\n", screen);
		Assert.Contains("TypeText: ふつう\n", screen);
		Assert.Contains("SpecialText: なし\n", screen);
		Assert.Contains("MemoText: ゾンビのこいぬ。\n夜に出てくる。\n", screen);
		Assert.Contains("ZombiePersonalImage: dog2_normal\n", screen);
		Assert.Contains("GetCountText: 獲得数：3\n", screen);
		Assert.Equal(1200 * 0.8f, scene.Get<RectTransform>("ZombiebookPersonal/PersonalBackground/ZombiePersonalImageBackground/ZombiePersonalImage").sizeDelta.y);
	}

	[Fact]
	public void SwipeGoesToTheNearestOwnedEntryThatWay()
	{
		Start(1, 3, 4);
		scene.Tap("TopMenu/ZombiebookButton");
		scene.Tap("BookPart0/ZombieButton");
		foreach (var (fromX, toX, row) in new[] { (300, 100, 2), (300, 100, 3), (300, 100, 3), (300, 290, 3), (100, 300, 2), (100, 300, 0), (100, 300, 0) }) {
			Assert.True(scene.Drag(fromX, toX));
			Assert.Equal(row, ZombiebookScrollView.selectedZombieNo);
			Assert.Contains("NameText: " + ZombiebookScrollView.zombiebookDataList[row].name + "\n", scene.Screen());
		}
	}

	[Fact]
	public void DetailPageSharesClosesAndOpensTheFortune()
	{
		Start(1);
		scene.Tap("TopMenu/ZombiebookButton");
		scene.Tap("BookPart0/ZombieButton");
		scene.Tap("ZombiebookPersonal/SNSButton");
		scene.Wait(1);
		var png = Application.persistentDataPath + "/personal.png";
		Assert.True(File.Exists(png));
		Assert.Contains("Share: 『かりねこ』 ゾンビブック #かりねこ | www.catgame.example | " + png + "\n", output.ToString());

		scene.Tap("ZombiebookPersonal/CloseButton");
		Assert.Contains(Part + "0/ZombieButton", scene.Screen());
		Assert.DoesNotContain("ZombiebookPersonal/", scene.Screen());
		scene.Tap("BookPart0/ZombieButton");
		scene.Tap("ZombiebookPersonal/FortuneButton");
		Assert.True(scene.Get<ZombiebookFortuneInfoManager>("ZombiebookFortuneInfo").gameObject.activeSelf);
		Assert.Equal(string.Empty, scene.Screen());
	}

	[Fact]
	public void BookDataDropsShortRowsAndEndsARowAtAComment()
	{
		var view = new GameObject("view").AddComponent<ZombiebookScrollView>();
		view.LoadZombiebookData(new TextAsset("1 1 P a a_s 1 red A t s sub memo #note\n2 2 P b b_s 1 red B t s sub\n3 3 P c c_s 1 red C t s #sub memo\n"));
		Assert.Equal("memo", Assert.Single(ZombiebookScrollView.zombiebookDataList).memo);
	}
}
