// Stands in for the TimedTrailRenderer script: keeps its settings; no trail is drawn here.
using UnityEngine;

public class TimedTrailRenderer : MonoBehaviour {
	public bool emit = true;
	public Color[] colors;
	public void Clear() {}
}
