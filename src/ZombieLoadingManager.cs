using UnityEngine;

/// <summary>
/// Loading cover of the collection screen.
/// </summary>
public class ZombieLoadingManager : MonoBehaviour {

	/// <summary>
	/// Close this instance.
	/// </summary>
	public void Close()
	{
		this.gameObject.SetActive(false);
	}
}
