/*
 * Shows a reward popup whose icon and optional "+amount" label depend on the type id, plus a
 * video-failed notice; the first instance to wake is kept.
 */
using UnityEngine;

public class RewardPopupManager : MonoBehaviour {
	public static RewardPopupManager instance;
	public GameObject popuppanel;
	public UILabel coinstext;
	public UISprite Product;
	public GameObject VideoFailed;

	void Awake(){
		if (instance == null) {
			instance = this;	
		}
		
	}
	public void ShowPopupReward(int id,string reward){
		// The label starts hidden, so ids 3 and 4 show only the sprite named by reward; e.g. id 1
		// with "50" shows the coin and "+50".
		coinstext.gameObject.SetActive (false);
		popuppanel.SetActive (true);
		if(id==1){
			coinstext.gameObject.SetActive (true);
			Product.spriteName="coin";
			coinstext.text="+"+reward;
		}else if(id==2){
			coinstext.gameObject.SetActive (true);
			Product.spriteName="ticket";
			coinstext.text="+"+reward;
		}else if(id==3){
			Product.spriteName=reward;
		}else if(id==4){
			Product.spriteName=reward;
		
		}
	}
	public void hidepanel(){
		popuppanel.SetActive (false);
	}
	public void showVideoFailed()
	{
		VideoFailed.SetActive(true);
	}
}
