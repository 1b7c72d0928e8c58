/*
 * Drives a menu character's kick animation. From AnimStart, playback speed follows the curve until
 * the curve reaches zero or below. After that, once kickBall is set, the speed ramps back up to
 * full. KickBall sends the ball off with a particle effect, a shot sound and a short tween.
 */
using UnityEngine;

public class MenuPlayer : MonoBehaviour
{
	public AnimationCurve curve; 
	private Animation anim;
	public bool animState;
	float startTime;
	float animTime;
	public bool kickBall;
	public GameObject ball;
	float animSpeed;
	public bool BallKicked;
	void Awake()
	{
		anim = animation;
		anim.Stop();
		animState = true;
		kickBall = false;
		BallKicked = false;
		AnimStart();
	}
	public void AnimStart()
	{
		startTime = Time.time;
		transform.position = Vector3.zero;
		animState = true;
		kickBall = false;
		animSpeed = 0;
		BallKicked = false;
		animation.Play("SP Menu Sut Edited");	
	}
	void Update ()
	{
		if(animState)
		{
			animTime = Time.time - startTime;
			// Once the curve drops to zero or below, curve control stops and the clip keeps its
			// last positive speed.
			if(curve.Evaluate(animTime) >0)
			{
				animSpeed =curve.Evaluate(animTime);
				anim["SP Menu Sut Edited"].speed = animSpeed;
			}
			else{
				animState = false;
			}
		}
		else if(kickBall)
		{
			// Speed rises by 2 per second, capped at 1. For example, starting from 0 it reaches 1
			// after 0.5 s.
			animSpeed+= Time.deltaTime*2;
			animSpeed = Mathf.Min(1, animSpeed);
			anim["SP Menu Sut Edited"].speed = animSpeed;
		}
	}
	public void KickBall()
	{
		// The ball's own animation is turned off so it no longer drives the ball while the tween
		// moves it.
		ball.animation.enabled = false;
		BallKicked = true;
		ball.transform.Find("particle").particleSystem.Play();
		GameObject.Find ("SoundManager").GetComponent<SoundManager>().PlayOneShot(GameObject.Find ("SoundManager").GetComponent<SoundManager>().shotSound, 1);
		TweenPosition.Begin(ball, 0.15f, new Vector3(-0.25f, 0.6f, -2.5f));
	}
}
