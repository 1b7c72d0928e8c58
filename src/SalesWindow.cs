/*
 * Opens and closes a popup with its popup_open and popup_close animations and tracks isWindowOpen.
 * ShowSaleBall also drains the Popup/bar fill from 1 to 0 over 60 seconds and schedules
 * CloseSaleBall just after. An early CloseSaleBall cancels that pending call.
 */
using UnityEngine;
using System.Collections;

public class SalesWindow : MonoBehaviour {
	public bool isWindowOpen;
	
	// Use this for initialization
	void Start () {
	}
	
	// Update is called once per frame
	void Update () {
	}
	
	public void BtnCloseTicket () {
		isWindowOpen = false;
		animation.Play("popup_close");
	}
	
	public void BtnOpenTicket () {
		isWindowOpen = true;
		animation.Play("popup_open");
	}
	
	public void ShowSaleBall() {
		isWindowOpen = true;
		animation.Play("popup_open");
		StartCoroutine(FillTheBar(transform.Find("Popup/bar").GetComponent<UISprite>(), 1, 0, 60));
		Invoke ("CloseSaleBall", 60.1f);
	}
	
	public void CloseSaleBall() {
		CancelInvoke("CloseSaleBall");
		isWindowOpen = false;
		animation.Play("popup_close");
	}
	
	public IEnumerator FillTheBar(UISprite bar, float from, float to, float time) {
		// Assumes 60 frames per second, one step per frame: a time of 60 gives 3600 steps of
		// -1/3600 each. At other frame rates the drain runs longer or shorter.
		int step = (int)(60*time);
		bar.fillAmount = from;
		float inc = (to-from) / step * 1f;
		for (int i = 0; i < step; i++) {
			bar.fillAmount += inc;
			yield return new WaitForEndOfFrame();
		}
		if (to == 1) {
			yield return new WaitForEndOfFrame();
			bar.fillAmount = 0;
		}
	}
}
