using UnityEngine;

/// <summary>
/// One question or notice at a time on the scene's "MessageBox" popup. A new box replaces the
/// old one and its handlers; Ok and Cancel close the box before running their handler once.
/// </summary>
public static class MessageBox
{
	public static MessageBoxType messageType = MessageBoxType.None;
	public static System.Action messageOk, messageCancel;

	static Transform Popup()
	{
		return GameObject.Find("MessageBox").transform.Find("Popup");
	}

	public static void Show(string text, MessageBoxType type, AlertType alert)
	{
		messageOk = null;
		messageCancel = null;
		messageType = type;
		Transform p = Popup();
		p.Find("Label").GetComponent<UILabel>().text = Localization.Get(text);
		p.Find("Icon").GetComponent<UISprite>().spriteName = alert.ToString();
		bool yesNo = type == MessageBoxType.YesNo;
		p.Find("Ok").gameObject.SetActive(yesNo || type == MessageBoxType.OkCancel || type == MessageBoxType.OnlyOk);
		p.Find("Cancel").gameObject.SetActive(yesNo || type == MessageBoxType.OkCancel || type == MessageBoxType.OnlyCancel);
		p.Find("Ok/Label").GetComponent<UILabel>().text = Localization.Get(yesNo ? "Yes" : "OK");
		p.Find("Cancel/Label").GetComponent<UILabel>().text = Localization.Get(yesNo ? "No" : "Cancel");
		p.gameObject.SetActive(true);
		Debug.Log("MessageBox " + type + ": " + text);
	}

	public static void Ok()
	{
		System.Action a = messageOk;
		Dismiss();
		if (a != null)
			a();
	}

	public static void Cancel()
	{
		System.Action a = messageCancel;
		Dismiss();
		if (a != null)
			a();
	}

	public static void Dismiss()
	{
		messageOk = null;
		messageCancel = null;
		messageType = MessageBoxType.None;
		Popup().gameObject.SetActive(false);
	}

	public static void DismissAll()
	{
		Dismiss();
	}
}
