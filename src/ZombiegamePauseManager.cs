using UnityEngine;

/// <summary>
/// Pause panel of the game screen.
/// </summary>
public class ZombiegamePauseManager : MonoBehaviour {

	/// <summary>
	/// Open this instance.
	/// </summary>
	public void Open()
	{
		this.gameObject.SetActive(true);
	}
}
