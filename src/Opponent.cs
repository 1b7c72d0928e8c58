/*
 * Holds inspector-set references to a player's transform, animation, renderer, BallScript and ball
 * renderer, with no behaviour.
 */
using UnityEngine;

public class Opponent : MonoBehaviour {
	public Transform playerTransform;
	public Animation playerAnim;
	public SkinnedMeshRenderer playerRenderer;
	public BallScript ballScript;
	public Renderer ballRenderer;
}
