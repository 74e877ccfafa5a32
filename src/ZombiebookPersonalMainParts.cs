/*
 * Fills the personal detail panel for the zombie-book entry at
 * ZombiebookScrollView.selectedZombieNo, setting its name, type, special, memo, picture, picture
 * height and owned count. Start draws it once. Update then polls the shared static index each
 * frame and redraws only when it differs from the index last drawn, so a swipe that changes the
 * selection shows on the next frame.
 */
using UnityEngine;
using UnityEngine.UI;

public class ZombiebookPersonalMainParts : MonoBehaviour {
	
	/// <summary>
	/// Index of the entry now on screen, compared each frame with the shared selection to detect a
	/// change.
	/// </summary>
	private int setZumiDataNo;

	/// <summary>
	/// Start this instance.
	/// </summary>
	void Start()
	{
		SetZombiePersonalData();
	}
	
	/// <summary>
	/// Update this instance.
	/// </summary>
	void Update()
	{
		if(setZumiDataNo != ZombiebookScrollView.selectedZombieNo){
			SetZombiePersonalData();
		}
	}

	/// <summary>
	/// Sets the zombie personal data.
	/// </summary>
	void SetZombiePersonalData()
	{
		var nametxtpartobj = GameObject.Find("PersonalBackground/NameBackground/NameText");
		Text nametxt = nametxtpartobj.GetComponent<Text>();
		nametxt.text = ZombiebookScrollView.zombiebookDataList[ZombiebookScrollView.selectedZombieNo].name;

		var typtxtpartobj = GameObject.Find("PersonalBackground/TypeBackground/TypeText");
		Text typetxt = typtxtpartobj.GetComponent<Text>();
		typetxt.text = ZombiebookScrollView.zombiebookDataList[ZombiebookScrollView.selectedZombieNo].type;

		var spctxtpartobj = GameObject.Find("PersonalBackground/SpecialBackground/SpecialText");
		Text spectxt = spctxtpartobj.GetComponent<Text>();
		spectxt.text = ZombiebookScrollView.zombiebookDataList[ZombiebookScrollView.selectedZombieNo].specialtype;
		
		var memotxtpartobj = GameObject.Find("PersonalBackground/MemoText");
		Text memotxt = memotxtpartobj.GetComponent<Text>();
		memotxt.text = ZombieCommon.ChengeTextCode(ZombiebookScrollView.zombiebookDataList[ZombiebookScrollView.selectedZombieNo].memo);
		
		var imgpartobj = GameObject.Find("PersonalBackground/ZombiePersonalImageBackground/ZombiePersonalImage");
		Image img = imgpartobj.GetComponent<Image>();
		// The picture is the entry's character sprite with "_normal" appended, loaded from the
		// sprite pack named in its data row.
		img.sprite = ZombieCommon.GetSprite("Sprites/" + ZombiebookScrollView.zombiebookDataList[ZombiebookScrollView.selectedZombieNo].packImgName, ZombiebookScrollView.zombiebookDataList[ZombiebookScrollView.selectedZombieNo].characterImgName + "_normal");
		Vector2 csizeDelta = imgpartobj.GetComponent<RectTransform>().sizeDelta;
		// Height scales a 1200 base by the row's ratio, so 0.5 gives 600; the width is left as it
		// was.
		csizeDelta.y = 1200 * ZombiebookScrollView.zombiebookDataList[ZombiebookScrollView.selectedZombieNo].imgsizeratio;
		imgpartobj.GetComponent<RectTransform>().sizeDelta = csizeDelta;

		var gecnttxtpartobj = GameObject.Find("PersonalBackground/ZombiePersonalImageBackground/GetCountText");
		Text gecnttxt = gecnttxtpartobj.GetComponent<Text>();

		int getcount = ZombieCommon.GetzombieCountLocal(ZombiebookScrollView.zombiebookDataList[ZombiebookScrollView.selectedZombieNo].characterNo);
		gecnttxt.text = "獲得数：" + getcount.ToString();
		// Recorded last, so the Update check stays false until the selection moves again.
		setZumiDataNo = ZombiebookScrollView.selectedZombieNo;
	}
}
