/*
 * Shows one visual effect at a time on a ball, and inStore chooses between the store preview and
 * play. ChangeEffect first switches every effect object off, then turns on the one asked for and
 * records it in currentEffect. OnEnable calls it again, so a re-enabled ball shows its last
 * effect. Update animates Electric and Stars, but only on an object named Ball while time is
 * running.
 */
using UnityEngine;

public class Effects : MonoBehaviour {

	public bool inStore;

	public GameObject electricObj;
	public Renderer electricRenderer;
	public GameObject fireObj;
	public ParticleSystem fire;
	public TrailRenderer trailRenderer;
	public GameObject trailObj;
	public Texture2D electric;
	public Texture2D stars;

	[HideInInspector]
	public BallEffects currentEffect;

	/// <summary>
	/// Time at which the next electric flash starts; it is set 0.3 s ahead in Start and whenever
	/// Electric is chosen.
	/// </summary>
	private float timer;
	private bool anim;
	/// <summary>
	/// Counts frames of the current flash, not seconds.
	/// </summary>
	private float animTime;
	private Transform thisTransform;

	void Start () {
		timer = Time.time + 0.3f;
		thisTransform = transform;
	}

	void OnEnable () {
		ChangeEffect(currentEffect);
	}

	public void ChangeEffect(BallEffects effect) {
		electricObj.SetActive(false);
		fireObj.SetActive(false);
		anim = false;
		animTime = 0.0f;

		// Store previews switch the whole trail object, while in play only the trail renderer is
		// toggled.
		if (inStore) {
			trailObj.SetActive(false);
		} else {
			trailRenderer.enabled = false;
		}

		switch (effect) {
			// Electric only prepares the texture here; the object itself is shown by Update once
			// the timer passes.
			case BallEffects.Electric:
				timer = Time.time + 0.3f;
				electricRenderer.material.SetTexture("_MainTex", electric);
				electricRenderer.material.SetTextureScale("_MainTex", new Vector2(1.0f, 0.3f));
				break;
			
			case BallEffects.Fire:
				fireObj.SetActive(true);
				fire.Play();
				break;

			case BallEffects.Stars:
				electricObj.SetActive(true);
				electricRenderer.material.SetTexture("_MainTex", stars);
				electricRenderer.material.SetTextureScale("_MainTex", new Vector2(1.0f, 1.0f));
				electricRenderer.material.SetTextureOffset("_MainTex", new Vector2(0.0f, 0.0f));
				break;

			case BallEffects.None:
				break;

			// Any other value is treated as a trail and its tint is set per Trail0 to Trail5, all
			// with alpha 0.6; a value not listed leaves the tint as it was.
			default:
				if (inStore) {
					trailObj.SetActive(true);
					switch (effect) {
						case BallEffects.Trail0 :
							trailObj.renderer.material.SetColor("_TintColor", new Color(0.18f, 0.25f, 0.1f, 0.6f));
							break;
						case BallEffects.Trail1 :
							trailObj.renderer.material.SetColor("_TintColor", new Color(0.24f, 0.16f, 0.13f, 0.6f));
							break;
						case BallEffects.Trail2 :
							trailObj.renderer.material.SetColor("_TintColor", new Color(0.4f, 0.25f, 0.0f, 0.6f));
							break;
						case BallEffects.Trail3 :
							trailObj.renderer.material.SetColor("_TintColor", new Color(0.08f, 0.08f, 0.08f, 0.6f));
							break;
						case BallEffects.Trail4 :
							trailObj.renderer.material.SetColor("_TintColor", new Color(0.1f, 0.22f, 0.32f, 0.6f));
							break;
						case BallEffects.Trail5 :
							trailObj.renderer.material.SetColor("_TintColor", new Color(0.4f, 0.0f, 0.0f, 0.6f));
							break;
					}
				} else {
					switch (effect) {
						case BallEffects.Trail0 :
							trailRenderer.material.SetColor("_TintColor", new Color(0.18f, 0.25f, 0.1f, 0.6f));
							break;
						case BallEffects.Trail1 :
							trailRenderer.material.SetColor("_TintColor", new Color(0.24f, 0.16f, 0.13f, 0.6f));
							break;
						case BallEffects.Trail2 :
							trailRenderer.material.SetColor("_TintColor", new Color(0.4f, 0.25f, 0.0f, 0.6f));
							break;
						case BallEffects.Trail3 :
							trailRenderer.material.SetColor("_TintColor", new Color(0.08f, 0.08f, 0.08f, 0.6f));
							break;
						case BallEffects.Trail4 :
							trailRenderer.material.SetColor("_TintColor", new Color(0.1f, 0.22f, 0.32f, 0.6f));
							break;
						case BallEffects.Trail5 :
							trailRenderer.material.SetColor("_TintColor", new Color(0.4f, 0.0f, 0.0f, 0.6f));
							break;
					}
					trailRenderer.enabled = true;
				}
				break;
		}

		currentEffect = effect;
	}

	void Update () {
		if (thisTransform.name == "Ball" && Time.timeScale > 0.0f) {
			if (currentEffect == BallEffects.Electric) {
				// After a flash starts, the next one is scheduled 0.4 to 4 seconds later.
				if (timer > 0.0f && Time.time > timer) {
					timer = Time.time + Random.Range(0.4f, 4.0f);
					electricObj.SetActive(true);
					anim = true;
				}
				
				if (anim) {
					electricRenderer.material.SetTextureOffset("_MainTex", new Vector2(Random.Range(0.0f, 1.0f), Random.Range(0.0f, 1.0f)));
					animTime++;
					// Frame count times the current deltaTime approximates the flash length; at a
					// steady 60 fps deltaTime is about 0.0167, so the flash ends on frame 18,
					// since 18 × 0.0167 ≈ 0.30 > 0.3.
					if (Time.deltaTime*animTime > 0.3f) {
						animTime = 0.0f;
						electricObj.SetActive(false);
						anim = false;
					}
				}
			}

			// Stars spins the effect object at 100 degrees per second around its z axis.
			if (currentEffect == BallEffects.Stars) {
				electricObj.transform.Rotate(0.0f, 0.0f, Time.deltaTime * 100);
			}
		}
	}

}
