using UnityEngine;

/// <summary>
/// Fortune page of the collection entry.
/// </summary>
public class ZombiebookFortuneInfoManager : MonoBehaviour {

	/// <summary>
	/// Open this instance.
	/// </summary>
	public void Open()
	{
		this.gameObject.SetActive(true);
	}
}
