/*
 * Drives a wall figure's animation. Start sets a skin texture and a size from playerNo and plays
 * one of 16 random idle clips. Each physics step, FixedUpdate estimates when the ball moving in +z
 * will arrive and, when it is under half a second away, crossfades to the action clip at the same
 * index as the idle clip.
 */
using System;
using UnityEngine;

public class WallPlayer : MonoBehaviour
{
	public int playerNo;

	public Renderer skinRenderer;

	public Transform ballTransform;

	public Rigidbody ballRigidBody;

	private Transform _transform;

	private Animation _animation;

	private string[] WPIdleAnims = new string[] { "BP Bekleme 1a", "BP Bekleme 1", "BP Bekleme 2a", "BP Bekleme 2", "BP Bekleme 3a", "BP Bekleme 3", "BP Bekleme 4a", "BP Bekleme 4", "BP Bekleme 5a", "BP Bekleme 5", "BP Bekleme 6a", "BP Bekleme 6", "BP Bekleme 7a", "BP Bekleme 7", "BP Bekleme 8a", "BP Bekleme 8" };

	private string[] WPActionAnims = new string[] { "BP Hareket 1a", "BP Hareket 1", "BP Hareket 2a", "BP Hareket 2", "BP Hareket 3a", "BP Hareket 3", "BP Hareket 4a", "BP Hareket 4", "BP Hareket 5a", "BP Hareket 5", "BP Hareket 6a", "BP Hareket 6", "BP Hareket 7a", "BP Hareket 7", "BP Hareket 8a", "BP Hareket 8", "BP Hareket 11a", "BP Hareket 11", "BP Hareket 22a", "BP Hareket 22" };

	private bool action;

	/// <summary>
	/// Stays -1 until Start picks 0 to 15, and indexes both clip arrays.
	/// </summary>
	private int currentAnim = -1;

	private void FixedUpdate()
	{
		if (this.ballTransform != null)
		{
			float distance = Vector3.Distance(this._transform.position, this.ballTransform.position);
			if (distance > 0f && this.ballRigidBody.velocity.z > 0f)
			{
				// Distance over forward speed only: 3 units at a z-speed of 10 gives 0.3 s, which
				// triggers the reaction.
				float arrivalTime = distance / this.ballRigidBody.velocity.z;
				if (arrivalTime < 0.5f && !this.action)
				{
					int actionAnim = this.currentAnim;
					// For idle clips 0 to 3, a coin flip picks either the matching action clip or
					// one of the four extra clips, so 2 yields 2 or 18.
					if (this.currentAnim == 0)
					{
						actionAnim = (UnityEngine.Random.value > 0.5f ? 0 : 16);
					}
					if (this.currentAnim == 1)
					{
						actionAnim = (UnityEngine.Random.value > 0.5f ? 1 : 17);
					}
					if (this.currentAnim == 2)
					{
						actionAnim = (UnityEngine.Random.value > 0.5f ? 2 : 18);
					}
					if (this.currentAnim == 3)
					{
						actionAnim = (UnityEngine.Random.value > 0.5f ? 3 : 19);
					}
					this._animation.CrossFade(this.WPActionAnims[actionAnim], 0.2f);
					// Nothing here clears this flag, so an instance reacts at most once.
					this.action = true;
				}
			}
		}
	}

	private void Start()
	{
		this._transform = base.transform;
		this._animation = base.animation;
		this.skinRenderer.materials[1].SetTexture("_MainTex", Resources.Load(string.Concat("Texture/wp_skin_", this.playerNo)) as Texture);
		// Players with higher numbers are larger: playerNo 5 gives 0.9 + 0.15 = 1.05.
		float scale = 0.9f + this.playerNo * 0.03f;
		this._transform.localScale = new Vector3(scale, scale, scale);
		this.currentAnim = UnityEngine.Random.Range(0, 16);
		this._animation.Play(this.WPIdleAnims[this.currentAnim]);
	}
}
