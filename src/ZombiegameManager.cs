/*
 * Controls the game screen's pause. The pause button is visible only while the round is PLAYING,
 * and a tap freezes time and opens the pause panel. PauseCancel restores a time scale of 1, which
 * Close also does before hiding, and GameEnd opens the game-over panel.
 */
using UnityEngine;
using UnityEngine.UI;

public class ZombiegameManager : MonoBehaviour {

	public ZombiegamePauseManager zombiePM;
	public ZombiegameGameOverManager zombieGOM;
	private GameObject pauseimgobj;
	private Image pauseimage;

	public void Open()
	{
		this.gameObject.SetActive(true);
	}

	public void Close()
	{
		PauseCancel();
		this.gameObject.SetActive(false);
	}

	void Start()
	{
		pauseimgobj = GameObject.Find("Panel/PauseButton");
		pauseimage = pauseimgobj.GetComponent<Image>();
	}

	void Update()
	{
		if(ZombiegameMainContents.nowgamestatus == ZombiegameMainContents.STATUS.PLAYING)
		{
			pauseimage.color = new Color(1.0f,1.0f,1.0f,1.0f);
		} else {
			// Alpha 0 only hides the button; OnClickPause's own status check blocks pausing
			// outside PLAYING.
			pauseimage.color = new Color(1.0f,1.0f,1.0f,0.0f);
		}
	}

	/// <summary>
	/// Games the end.
	/// </summary>
	public void GameEnd()
	{
		zombieGOM.Open();
	}
	/// <summary>
	/// Pauses the cancel.
	/// </summary>
	public void PauseCancel()
	{
		Time.timeScale = 1;
	}

	/// <summary>
	/// Raises the click pause event.
	/// </summary>
	public void OnClickPause(){
		if(ZombiegameMainContents.nowgamestatus == ZombiegameMainContents.STATUS.PLAYING)
		{
			Time.timeScale = 0;
			zombiePM.Open();
		}
	}
}
