/*
 * Each frame, keeps this shadow under the tracked object at a fixed height, turned with the
 * object's yaw, and fades it as the object rises.
 */
using UnityEngine;

public class ObjShadow : MonoBehaviour {
	public Transform obj;
	public Renderer shadowRenderer;
	private Transform _shadowTransform;

	public float minSize = 0.1f;
	public float maxAlpha = 0.8f;
	public float alphaFactor = 0.8f;
	public Vector2 sizeMargin;
	public Vector3 posMargin;
	
	// Use this for initialization
	void Start () {
		_shadowTransform = transform;	
	}
	
	// Update is called once per frame
	void Update () {
		_shadowTransform.position = new Vector3(obj.position.x + posMargin.x, posMargin.y, obj.position.z + posMargin.z);
		_shadowTransform.eulerAngles = new Vector3(0, obj.eulerAngles.y - 90, 0);
		// With maxAlpha 0.8 and alphaFactor 0.8, a height of 0.4 gives alpha 0.8 - 0.5 = 0.3.
		shadowRenderer.material.color = new Color(shadowRenderer.material.color.r, shadowRenderer.material.color.g, shadowRenderer.material.color.b, maxAlpha - obj.position.y / alphaFactor);
	}
}
