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
		foreach(UIDragDropItem temp in allChildren)
		{
			float x = Mathf.Abs(transform.localPosition.x);
			float detec = (Mathf.Abs(x -  Mathf.Abs(temp.transform.localPosition.x))) / 570;
			if(detec>0 && detec<2)
			{
					temp.transform.localScale = new Vector3(1 - (detec / 8), 1 - (detec  /8),1);
			}
		}
	}

}
