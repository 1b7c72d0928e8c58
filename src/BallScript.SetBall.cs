using UnityEngine;

public partial class BallScript {

	/// <summary>
	/// Shows ball ballNo: its texture, and its effect: balls 0-4 none, 5-10 a trail of colour
	/// 0-5, 11-15 electric sparks, 16-20 stars, 21-26 fire. Setting.currentBall is not changed,
	/// so a trial ball lasts one game.
	/// </summary>
	void SetBall() {
		Texture t = Resources.Load(Setting.storeBall[ballNo].texture) as Texture;
		if (t != null)
			renderer.material.mainTexture = t;
		BallEffects e = ballNo < 5 ? BallEffects.None : ballNo < 11 ? BallEffects.Trail0 + (ballNo - 5) : ballNo < 16 ? BallEffects.Electric : ballNo < 21 ? BallEffects.Stars : BallEffects.Fire;
		trailMode = e >= BallEffects.Trail0;
		sparksMode = e == BallEffects.Electric;
		starsMode = e == BallEffects.Stars;
		fireMode = e == BallEffects.Fire;
		GetComponent<Effects>().ChangeEffect(e);
	}
}
