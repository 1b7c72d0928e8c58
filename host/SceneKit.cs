// Shortcuts for the scene builders: objects found or made by slash path, and their components.
using UnityEngine;

public static class SceneKit
{
	/// <summary>
	/// Walks the path a segment at a time, looking under the current object, or among root objects
	/// when there is none yet, and making any missing segment; Obj("A/B") with neither present
	/// makes root A, then B under it.
	/// </summary>
	public static GameObject Obj(string path, GameObject root = null)
	{
		GameObject go = root;
		foreach (string part in path.Split('/'))
		{
			Transform found = go != null ? go.transform.Find(part) : null;
			// Only the first segment of a call without a root gets here; among roots, the first
			// one Engine.Objects lists with a matching name wins.
			if (go == null)
				foreach (GameObject o in Engine.Objects())
					if (o.transform.parent == null && o.name == part) { found = o.transform; break; }
			if (found == null)
			{
				GameObject child = new GameObject(part);
				if (go != null) child.transform.parent = go.transform;
				found = child.transform;
			}
			go = found.gameObject;
		}
		return go;
	}

	public static T Add<T>(string path, GameObject root = null) where T : Component
	{
		GameObject go = Obj(path, root);
		T c = go.GetComponent<T>();
		// Reusing a component that is already present keeps repeated calls from adding a second
		// one.
		return c != null ? c : go.AddComponent<T>();
	}

	public static UILabel Label(string path, string text = "", GameObject root = null)
	{
		UILabel label = Add<UILabel>(path, root);
		// The text is overwritten on each call, including on a label that already exists.
		label.text = text;
		return label;
	}

	public static UISprite Sprite(string path, string spriteName = "", GameObject root = null)
	{
		UISprite sprite = Add<UISprite>(path, root);
		sprite.spriteName = spriteName;
		return sprite;
	}
}
