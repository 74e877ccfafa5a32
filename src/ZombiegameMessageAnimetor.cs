using UnityEngine;

/// <summary>
/// Animation event targets that advance the round's state.
/// </summary>
public class ZombiegameMessageAnimetor : MonoBehaviour {
	
	/// <summary>
	/// Raises the ready go animation finish event.
	/// </summary>
	public void OnReadyGoAnimationFinish()
	{
		ZombiegameMainContents.nowgamestatus = ZombiegameMainContents.STATUS.PLAYING;
	}

	/// <summary>
	/// Raises the time up animation finish event.
	/// </summary>
	public void OnTimeUpAnimationFinish()
	{
		ZombiegameMainContents.nowgamestatus = ZombiegameMainContents.STATUS.GAMEOVER;
	}
}
