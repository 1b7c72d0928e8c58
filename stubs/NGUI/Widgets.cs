// Stands in for NGUI 3's widgets, camera, popup list, grid, drag item, button message and event delegate.
using System.Collections.Generic;
using UnityEngine;

public class UIWidget : MonoBehaviour {
	public Color color = Color.white;
}

public class UILabel : UIWidget {
	public string text = "";
	public int fontSize = 16;
}

public class UISprite : UIWidget {
	public string spriteName = "";
	public float fillAmount = 1f;
}

public class UITexture : UIWidget {
	public Texture mainTexture;
	public Material material;
}

public class UICamera : MonoBehaviour {
	public bool useMouse = true, useTouch = true;
}

public class UIDragDropItem : MonoBehaviour {}

public class EventDelegate {
	public MonoBehaviour target;
	public string methodName;
	public EventDelegate(MonoBehaviour target, string methodName) { this.target = target; this.methodName = methodName; }
	public static void Execute(List<EventDelegate> list) {
		// SendMessage reaches every component on the target's object that has this method, whereas
		// NGUI's EventDelegate invokes it on the target alone.
		foreach (EventDelegate d in list.ToArray()) d.target.SendMessage(d.methodName);
	}
}

public class UIPopupList : MonoBehaviour {
	// NGUI sets current while onChange runs; here it stays set afterwards.
	public static UIPopupList current;
	public List<string> items = new List<string>();
	public List<EventDelegate> onChange = new List<EventDelegate>();
	string mValue;
	public string value {
		get { return mValue; }
		set {
			current = this;
			if (mValue == value) return;
			mValue = value;
			EventDelegate.Execute(onChange);
		}
	}
}

public class UIGrid : MonoBehaviour {
	public enum Arrangement { Horizontal, Vertical }
	public Arrangement arrangement;
	public int maxPerLine;
	public float cellWidth = 200f, cellHeight = 200f;

	public void Reposition() {
		int x = 0, y = 0;
		for (int i = 0; i < transform.childCount; i++) {
			Transform t = transform.GetChild(i);
			if (!t.gameObject.activeSelf) continue;
			t.localPosition = arrangement == Arrangement.Horizontal ? new Vector3(cellWidth * x, -cellHeight * y, t.localPosition.z) : new Vector3(cellWidth * y, -cellHeight * x, t.localPosition.z);
			if (++x >= maxPerLine && maxPerLine > 0) { x = 0; y++; }
		}
	}
}

public class UIButtonMessage : MonoBehaviour {
	public GameObject target;
	public string functionName;

	/// <summary>
	/// Only a click sends the message here; NGUI's version can also fire on hover, press, release
	/// or double-click, as its trigger chooses.
	/// </summary>
	void OnClick() {
		if (enabled) (target != null ? target : gameObject).SendMessage(functionName, gameObject);
	}
}
