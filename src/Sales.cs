/*
 * Shows the active sale package on the sale button, with a countdown refreshed every second toward
 * Setting.salePackageEndTime. SetPackage indexes packageColors, packageObjects and packagePopups
 * by the SalePackage value, so those arrays must follow the enum order. ActivateTimer re-invokes
 * itself until the time runs out, then switches to None.
 */
using UnityEngine;

public class Sales : MonoBehaviour {
	public Color[] packageColors;
	public GameObject[] packageObjects;
	public GameObject[] packagePopups;
	
	Transform[] timeLabels = new Transform[2];
	
	// Use this for initialization
	void Start () {
		SetPackage(Setting.currentSalePackage);
	}
	
	// Update is called once per frame
	void Update () {
	}
	
	public void SetPackage(SalePackage package) {
		if (package == SalePackage.None) {
			CancelInvoke("ActivateTimer");
			collider.enabled = false;
			foreach (GameObject o in packageObjects) {
				if (o != null) {
					o.SetActive(false);
				}
			}
			GetComponent<UISprite>().color = packageColors[(int)package];
		} else {
			collider.enabled = true;
			packageObjects[(int)package].SetActive(true);
			packagePopups[(int)package].SetActive(true);
			GetComponent<UISprite>().color = packageColors[(int)package];
			timeLabels[0] = packageObjects[(int)package].transform.Find("time-label");
			timeLabels[1] = packagePopups[(int)package].transform.Find("time-label");
			ActivateTimer();
		}
	}
	
	void ActivateTimer() {
		// Current time in whole seconds since the Unix epoch, taken from local DateTime.Now.
		int currentTime = (int)(System.DateTime.Now.Subtract(new System.DateTime(1970, 1, 1))).TotalSeconds;
		int timer = Setting.salePackageEndTime - currentTime;
		
		if (timer <= 0) {
			SetPackage(SalePackage.None);
		} else {
			// Example: 3725 s left becomes 1 h, 2 min and 5 s, shown as 01:02:05.
			int hour = timer / (60*60);
			int minute = (timer - hour*60*60) / 60;
			int second = timer % 60;
			
			timeLabels[0].GetComponent<UILabel>().text = hour.ToString("00") + ":" + minute.ToString("00") + ":" + second.ToString("00");
			timeLabels[1].GetComponent<UILabel>().text = hour.ToString("00") + ":" + minute.ToString("00") + ":" + second.ToString("00");
			
			Invoke("ActivateTimer", 1);
		}
	}
}
