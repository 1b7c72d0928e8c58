/*
 * On each enable, re-enables and rewinds every disabled Once-style UITweener on this object so it
 * plays again.
 */
using UnityEngine;

public class TweenAutoPlay : MonoBehaviour {

	public UITweener[] uitween;

	void OnEnable () {
		this.uitween = this.gameObject.GetComponents<UITweener>();
		for(int i=0;i<uitween.Length;i++)
		{
			if(this.uitween[i].enabled==false&&uitween[i].style==UITweener.Style.Once)
			{
				this.uitween[i].enabled=true;
				uitween[i].ResetToBeginning();
			}
		}
	}
}
