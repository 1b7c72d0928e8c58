/*
 * Shrinks each UIDragDropItem child by its horizontal distance from this object's offset, measured
 * in units of 570: scale = 1 - distance/8. An item 285 units away gets 0.9375. Items at distance 0
 * or 2 and beyond keep their current scale.
 */
using UnityEngine;

public class ScrollViewScale : MonoBehaviour
{
	public UIDragDropItem[] allChildren;
	
	
	// Use this for initialization
	void Start()
	{
				
	}

	void LateUpdate()
	{
		allChildren = gameObject.GetComponentsInChildren<UIDragDropItem>();
		foreach(UIDragDropItem item in allChildren)
		{
			float x = Mathf.Abs(transform.localPosition.x);
			float distance = (Mathf.Abs(x -  Mathf.Abs(item.transform.localPosition.x))) / 570;
			if(distance>0 && distance<2)
			{
					item.transform.localScale = new Vector3(1 - (distance / 8), 1 - (distance  /8),1);
			}
		}
	}

}
