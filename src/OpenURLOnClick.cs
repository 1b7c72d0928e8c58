/*
 * Defines an OnClick handler with an empty body, so a click does nothing.
 */
using UnityEngine;

public class OpenURLOnClick : MonoBehaviour {
	
	void OnClick() {
	}
}
