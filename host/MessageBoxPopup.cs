// The message box popup of the Menu and Game scenes; its buttons (and `send MessageBox Ok`) answer the box.
using UnityEngine;

public class MessageBoxPopup : MonoBehaviour
{
	public static GameObject Build()
	{
		GameObject root = SceneKit.Add<MessageBoxPopup>("MessageBox").gameObject;
		SceneKit.Label("Popup/Label", "", root);
		SceneKit.Sprite("Popup/Icon", "", root);
		SceneKit.Label("Popup/Ok/Label", "OK", root);
		SceneKit.Label("Popup/Cancel/Label", "Cancel", root);
		return root;
	}

	// A new scene starts with no box open.
	void Awake()
	{
		MessageBox.DismissAll();
	}

	void Ok()
	{
		MessageBox.Ok();
	}

	void Cancel()
	{
		MessageBox.Cancel();
	}
}
