using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;
using System.Globalization;

/// <summary>
/// Builds the collection grid from a text asset and keeps the shared list and selection used by the
/// detail page.
/// </summary>
public class ZombiebookScrollView : MonoBehaviour {

	public struct ZombiebookData
	{
		public int zombiebookNo;		//図鑑管理番号
		public int characterNo;			//キャラクター番号
		public string packImgName;		//イメージの画像で使われているPack名
		public string characterImgName;	//イメージの画像名
		public string silhouetteImgName;//シルエットの画像名
		public float imgsizeratio;		//イメージの画像のサイズ調整
		public string specialcolor;		//スペシャルの文字色
		public string name;				//名前
		public string type;				//タイプ
		public string specialtype;		//スペシャル
		public string subtitle;			//サブタイトル
		public string memo;				//説明文 \n => ＿
	}

	/// <summary>
	/// The list is static, so it lasts across scene reloads; each load refills it.
	/// </summary>
	public static List<ZombiebookData> zombiebookDataList = new List<ZombiebookData>();

	//======================================================
	public ZombieLoadingManager zombieLM;

	//枠フレーム画像
	public Sprite[] frameImage;

	//変数
	public static int selectedZombieNo = 0;
	public TextAsset zombiebooktxtdata;
	/// <summary>
	/// Another component writes a row index here as a string to ask for a redraw; an empty string
	/// means nothing is pending.
	/// </summary>
	public static string changedbookNo;
	
	void Start()
	{
		// Reset before loading so a stale request cannot index the list before it has been filled.
		changedbookNo = string.Empty;
		LoadZombiebookData(zombiebooktxtdata);
		for(int i = 0; i < zombiebookDataList.Count; i++){
			SetZombiebookData(i);
		}
		zombieLM.Close();
	}

	void Update(){
		if(changedbookNo != string.Empty){
			SetZombiebookData( int.Parse(changedbookNo));
			changedbookNo = string.Empty;
		}
	}
	/// <summary>
	/// Load the zombiebook data.
	/// </summary>
	/// <param name="fdatatxt">Fdatatxt.</param>
	public void LoadZombiebookData(TextAsset fdatatxt){
		// Each line holds 12 whitespace-separated fields; a token starting with # ends the line,
		// and rows with fewer than 12 fields are dropped. A CR left by CRLF line endings is
		// treated as whitespace by Split(). Decimals are written with a dot, whatever the locale.
		zombiebookDataList.Clear();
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
			ZombiebookData readData = new ZombiebookData();
			
			foreach(var dataLine in lineDataArray){
				//コメントの場合はループを抜ける
				if( dataLine.StartsWith("#")) break;
				//空文字列の場合は以下を飛ばす
				if( dataLine == string.Empty) continue;
				
				switch(readDataColumn){
				case 0:			//ゾンビ図鑑ナンバー
					readData.zombiebookNo = int.Parse(dataLine);
					break;
				case 1:			//ゾンビナンバー
					readData.characterNo = int.Parse(dataLine);					
					break;
				case 2:
					readData.packImgName = dataLine;
					break;
				case 3:
					readData.characterImgName = dataLine;
					break;
				case 4:
					readData.silhouetteImgName = dataLine;
					break;
				case 5:
					readData.imgsizeratio = float.Parse(dataLine, CultureInfo.InvariantCulture);
					break;
				case 6:
					readData.specialcolor = dataLine;
					break;
				case 7:
					readData.name = dataLine;
					break;
				case 8:
					readData.type = dataLine;
					break;
				case 9:
					readData.specialtype = dataLine;
					break;
				case 10:
					readData.subtitle = dataLine;
					break;
				case 11:
					readData.memo = dataLine;
					break;
				}
				readDataColumn++;
			}
			if(readDataColumn >= 12){
				zombiebookDataList.Add(readData);
			}
		}
	}
	
	/// <summary>
	/// Sets the zombiebook data.
	/// </summary>
	/// <param name="changedno">Changedno.</param>
	private void SetZombiebookData(int changedno)
	{
		//使う名前のPartsを取得
		var frameimgpartobj = GameObject.Find("Content/BookPart" + changedno + "/FrameImage");
		var frameimgpart = frameimgpartobj.GetComponent<Image>();

		var nametxtpartobj = GameObject.Find("Content/BookPart" + changedno + "/TextBackImage/NameText");
		var nametxtpart = nametxtpartobj.GetComponent<Text>();
		
		var zombieimgobj = GameObject.Find("Content/BookPart" + changedno + "/ZombieImage");
		var zombieimg = zombieimgobj.GetComponent<Image>();


		// Through the part, since GameObject.Find skips the hidden button of a locked entry.
		var zombieButton = frameimgpartobj.transform.parent.Find("ZombieButton").gameObject;

		// Four frame sprites are cycled by row index; for example, row 5 uses frame 1.
		frameimgpart.sprite = frameImage[changedno % 4];
		// Unowned entries show a silhouette and "？？？" and hide the button, so locked entries
		// cannot be opened.
		if(ZombieCommon.GetzombieCountLocal(zombiebookDataList[changedno].characterNo) > 0){
			nametxtpart.text = zombiebookDataList[changedno].name;
			zombieimg.sprite = ZombieCommon.GetSprite("Sprites/" + zombiebookDataList[changedno].packImgName, zombiebookDataList[changedno].characterImgName + "_normal");
			zombieButton.SetActive(true);
		} else {
			nametxtpart.text = "？？？";
			zombieimg.sprite = ZombieCommon.GetSprite("Sprites/" + zombiebookDataList[changedno].packImgName, zombiebookDataList[changedno].silhouetteImgName);
			zombieButton.SetActive(false);
		}
		Vector2 csizeDelta = zombieimgobj.GetComponent<RectTransform>().sizeDelta;
		// Same ratio as the detail page, on a 770 base; a ratio of 0.5 gives 385.
		csizeDelta.y = 770 * zombiebookDataList[changedno].imgsizeratio;
		zombieimgobj.GetComponent<RectTransform>().sizeDelta = csizeDelta;
	}
}
