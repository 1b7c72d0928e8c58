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
	public void ShowPopupReward(int id,string num){
		coinstext.gameObject.SetActive (false);
		popuppanel.SetActive (true);
		if(id==1){
			coinstext.gameObject.SetActive (true);
			Product.spriteName="coin";
			coinstext.text="+"+num;
		}else if(id==2){
			coinstext.gameObject.SetActive (true);
			Product.spriteName="ticket";
			coinstext.text="+"+num;
		}else if(id==3){
			Product.spriteName=num;
		}else if(id==4){
			Product.spriteName=num;
		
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
