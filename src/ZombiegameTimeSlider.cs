using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Time bar of the round: counts the time left down while PLAYING and ends the round at 0.
/// </summary>
public class ZombiegameTimeSlider : MonoBehaviour {

	//ラウンドの時間
	private const float roundTime = 32.9f;
	private float timeTotal;

	void Update()
	{
		if(ZombiegameMainContents.nowgamestatus == ZombiegameMainContents.STATUS.PLAYING)
		{
			timeTotal -= Time.deltaTime;
			if(timeTotal <= 0){
				timeTotal = 0;
				ZombiegameMainContents.nowgamestatus = ZombiegameMainContents.STATUS.TIMEUP;
			}
			this.GetComponent<Slider>().value = timeTotal;
		}
	}

	/// <summary>
	/// Fills the bar to the round's length.
	/// </summary>
	public void ResetSlider()
	{
		timeTotal = roundTime;
		this.GetComponent<Slider>().value = timeTotal;
	}

	/// <summary>
	/// Gets the time left.
	/// </summary>
	public float GetTimeTotal()
	{
		return timeTotal;
	}
}
