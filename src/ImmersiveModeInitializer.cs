/*
 * Declares a Unity component whose Awake callback has an empty body.
 */
using UnityEngine;

public class ImmersiveModeInitializer : MonoBehaviour {

	void Awake () {
	}
}
