/*
 * Sets the static IsCreate flag and keeps this object across scene loads.
 */
using UnityEngine;

public class DontDestoryObject : MonoBehaviour {

    public static bool IsCreate = false;

	void Awake () {
        IsCreate = true;
        DontDestroyOnLoad(this.gameObject);
	}
}
