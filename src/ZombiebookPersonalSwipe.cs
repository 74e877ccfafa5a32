/*
 * Turns a horizontal drag on the personal panel into a move of the shared selection to the nearest
 * owned entry, skipping entries whose local count is zero; redrawing is left to the code that
 * polls the selection.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class ZombiebookPersonalSwipe : MonoBehaviour {
	
	private float beginPointX;
	/// <summary>
	/// Minimum horizontal travel, in pixels, for a drag to count as a swipe.
	/// </summary>
	private float moveDistance = 10.0f;

	/// <summary>
	/// Raises the begin drag event.
	/// </summary>
	public void BeginDrag(BaseEventData data)
	{
		PointerEventData pointerData = data as PointerEventData;
		beginPointX = pointerData.position.x;
	}
	/// <summary>
	/// Raises the end drag event.
	/// </summary>
	/// <param name="data">Data.</param>
	public void EndDrag(BaseEventData data)
	{
		PointerEventData pointerData = data as PointerEventData;
		if(Mathf.Abs(beginPointX - pointerData.position.x) > moveDistance){
			// A left drag searches upward from the next index and a right drag searches downward;
			// with no owned entry that way the selection stays put. At 3, with 4 unowned and 5
			// owned, a left swipe selects 5.
			if(beginPointX > pointerData.position.x){
				for(int i = 0; i < ZombiebookScrollView.zombiebookDataList.Count; i++){
					if(ZombiebookScrollView.selectedZombieNo + i + 1 <= ZombiebookScrollView.zombiebookDataList.Count - 1){
						if(ZombieCommon.GetzombieCountLocal(ZombiebookScrollView.zombiebookDataList[ZombiebookScrollView.selectedZombieNo + i + 1].characterNo) > 0){
							ZombiebookScrollView.selectedZombieNo = ZombiebookScrollView.selectedZombieNo + i + 1;
							break;
						}
					}
				}
			}else{
				for(int i = 0; i < ZombiebookScrollView.zombiebookDataList.Count; i++){
					// Keeps the tested index, selection minus i minus 1, at 0 or above.
					if(ZombiebookScrollView.selectedZombieNo - i > 0){
						if(ZombieCommon.GetzombieCountLocal(ZombiebookScrollView.zombiebookDataList[ZombiebookScrollView.selectedZombieNo - i - 1].characterNo) > 0){
							ZombiebookScrollView.selectedZombieNo = ZombiebookScrollView.selectedZombieNo - i - 1;
							break;
						}
					}
				}
			}
		}
	}

}
