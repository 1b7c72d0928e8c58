using UnityEngine;

public class EndGameAd : MonoBehaviour {

	// Use this for initialization
	void Awake () {
		// The button takes clicks only when the end-game ad is on and has an image.
		if (Setting.isEndGameAdEnabled && Setting.EndGameAdImage != null)
        {
            GetComponent<UITexture>().mainTexture = Setting.EndGameAdImage;
            collider.enabled = true;
        }
        else
           collider.enabled = false;

	}
	
	// Update is called once per frame
	void Update () {
	}

    public void ButtonAction()
    {
    }
    
}
