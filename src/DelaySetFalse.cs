/*
 * Each enable waits 1.2 seconds of scaled time and then deactivates this object. Disabling early
 * stops the wait.
 */
using UnityEngine;
using System.Collections;

public class DelaySetFalse : MonoBehaviour {
	
	void OnEnable ()
	{
	    StartCoroutine(hidepaneldelay());
	}

    public IEnumerator hidepaneldelay()
	{
		yield return new WaitForSeconds(1.2f);
		hidepanel();
	}
	
	public void hidepanel ()
	{		
		this.gameObject.SetActive(false);	
	}
}
