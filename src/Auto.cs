using UnityEngine;
using System.Collections;

public static class Auto
{
	// Scales t from its current scale to `to` over `duration` seconds of game time.
	public static IEnumerator ScaleTo(Transform t, Vector3 to, float duration)
	{
		Vector3 from = t.localScale;
		for (float time = 0f; time < duration; time += Time.deltaTime)
		{
			t.localScale = Vector3.Lerp(from, to, time / duration);
			yield return null;
		}
		t.localScale = to;
	}
}
