using UnityEngine;

/// <summary>
/// Top menu screen.
/// </summary>
public class ZombieTopMenuManager : MonoBehaviour {

	/// <summary>
	/// Open this instance.
	/// </summary>
	public void Open()
	{
		this.gameObject.SetActive(true);
	}
}
