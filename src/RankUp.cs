/*
 * Shows a rank-up banner. AnimStart activates the five banner objects, sets the label text and the
 * rank sprite ("rank_" plus the new rank), and plays the animation and a sound through a scene
 * object named "SoundManager". AnimEnd hides the same five objects again.
 */
using UnityEngine;

public class RankUp : MonoBehaviour {
	public GameObject nlFlare;
	public GameObject nlTitle;
	public GameObject nlLabel;
	public GameObject nlBg;
	public GameObject nlRank;
	public Animation rankAnim;
	public UILabel rankLabel;
	public UISprite rankRank;
	public AudioClip tadaSound;
	
	public void AnimStart(int newRank, string label) {
		nlFlare.SetActive(true);
		nlTitle.SetActive(true);
		nlBg.SetActive(true);
		nlLabel.SetActive(true);
		nlRank.SetActive(true);
		rankLabel.text = label;
		rankRank.spriteName = "rank_" + newRank;
		rankAnim.Play();
		GameObject.Find("SoundManager").GetComponent<SoundManager>().PlayOneShot(tadaSound);
	}
	
	void AnimEnd() {
		nlFlare.SetActive(false);
		nlTitle.SetActive(false);
		nlBg.SetActive(false);
		nlLabel.SetActive(false);
		nlRank.SetActive(false);
	}
	
	
}
