using UnityEngine;

public class QuitScreen : MonoBehaviour {
	public bool isWindowOpen;
	
	// Use this for initialization
	void Start () {
	}
	
	// Update is called once per frame
	void Update () {
	}
	
	public void BtnClose () {
	}
	
	public void BtnOpen () {
	}
	
	/// <summary>
	/// Has no effect inside the Unity editor.
	/// </summary>
	public void QuitYes () {
		Application.Quit();
	}
	
	public void QuitNo () {
	}
}
