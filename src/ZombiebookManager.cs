using UnityEngine;

/// <summary>
/// Collection screen: opens itself and the detail page of the entry tapped.
/// </summary>
public class ZombiebookManager : MonoBehaviour {

	public ZombiebookPersonalManager zombieBPM;

	/// <summary>
	/// Open this instance.
	/// </summary>
	public void Open()
	{
		this.gameObject.SetActive(true);
	}

	/// <summary>
	/// Raises the click zombie button event of the entry in that row.
	/// </summary>
	public void OnClickZombieBtn(int bookNo)
	{
		ZombiebookScrollView.selectedZombieNo = bookNo;
		this.gameObject.SetActive(false);
		zombieBPM.Open();
	}
}
