/*
 * Shows a goal or miss marker at a given position that tweens up to 0.6 scale and back to zero.
 * Start hides it, and Pulse places it, sets the texture and restarts Animate.
 */
using UnityEngine;
using System.Collections;

public class TargetWave : MonoBehaviour {

	// Use this for initialization
	void Start () {
        transform.localScale = Vector3.zero;
	}

    public Texture missTexture;
    public Texture goalTexture;

    
    public void Pulse(Vector3 pos, float animTime, bool isGoal)
    {
        transform.position = pos;

        if (isGoal) renderer.material.mainTexture = goalTexture;
        else        renderer.material.mainTexture = missTexture;

        // Started by name, so a new pulse stops the running one.
        StopCoroutine("Animate");
        StartCoroutine("Animate", animTime);
    }

    IEnumerator Animate(float animTime)
    {

        // Growing takes half of animTime, and the shrink starts at animTime. For example, animTime
        // 2 grows from 0 to 1s, holds, then shrinks from 2s to 3s.
        TweenScale.Begin(gameObject, animTime * 0.5f, Vector3.one * 0.6f).method = UITweener.Method.EaseInOut;

        yield return new WaitForSeconds(animTime );

        TweenScale.Begin(gameObject, animTime * 0.5f, Vector3.zero).method = UITweener.Method.EaseInOut;
    }

}
