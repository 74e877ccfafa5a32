using UnityEngine;
using UnityEngine.UI;
using System.Collections;
using System.IO;

/// <summary>
/// Page switching for the detail view; every path hides this page before it opens the next one.
/// </summary>
public class ZombiebookPersonalManager : MonoBehaviour {

	public ZombiebookManager zombieBM;
	public ZombiebookFortuneInfoManager zombieFIM;

	/// <summary>
	/// Open this instance.
	/// </summary>
	public void Open()
	{
		// Only a flag and a screen name are set here; sending the analytics event is left to
		// whoever reads them.
		ZombieCommon.GoogleAnalyticsOnFlg = true;
		ZombieCommon.GoogleAnalyticsText = "ZombieBookPersonal";
		this.gameObject.SetActive(true);
	}

	/// <summary>
	/// Close this instance.
	/// </summary>
	public void Close()
	{
		this.gameObject.SetActive(false);
		zombieBM.Open();
	}

	/// <summary>
	/// Raises the click fortune button event.
	/// </summary>
	public void OnClickFortuneBtn(){
		ZombieCommon.GoogleAnalyticsOnFlg = true;
		ZombieCommon.GoogleAnalyticsText = "ZombieBookPersonal-Fortune";
		this.gameObject.SetActive(false);
		zombieFIM.Open();
	}

	/// <summary>
	/// Raises the close button event.
	/// </summary>
	public void OnCloseBtn(){
		Close();
	}

	/// <summary>
	/// Raises the click S N S button event.
	/// </summary>
	public void OnClickSNSBtn()
	{
		StartCoroutine(CallSNS());
	}

	private IEnumerator CallSNS()
	{
		ZombieCommon.GoogleAnalyticsOnFlg = true;
		ZombieCommon.GoogleAnalyticsText = "ZombieBookPersonal-SNS";
		// The capture is written asynchronously under persistentDataPath, so the file is polled
		// until it has a nonzero size before sharing. An earlier personal.png that is still
		// present passes the check at once.
		Application.CaptureScreenshot("personal.png");
		Handheld.SetActivityIndicatorStyle(AndroidActivityIndicatorStyle.Small);
		Handheld.StartActivityIndicator();
		long filesize = 0;
		// The loop waits with no timeout; if the file never appears, the indicator keeps spinning.
		while (filesize == 0) {
			FileInfo fi = new FileInfo(Application.persistentDataPath + "/personal.png");
			if (fi.Exists) {
				filesize = fi.Length;
			}
			yield return new WaitForSeconds(1.0f);
		}
		Handheld.StopActivityIndicator();
		SocialConnector.Share("『かりねこ』\nゾンビブック\n#かりねこ", "www.catgame.example", Application.persistentDataPath + "/personal.png");
		
		StopCoroutine(CallSNS());
	}
}
