/*
 * Runs the trial-ball flow: recommends a locked ball, offers it on a paused start panel, lets a
 * rewarded video equip it for one game, and at game over offers another video to unlock it before
 * the game-over screen. PlayerPrefs "TrialBall" holds the offered id and "OverBall" marks an
 * accepted trial.
 */
using UnityEngine;

public class TrialPanelManager : MonoBehaviour {
	public static TrialPanelManager instance;
	public GameObject TrialStartPanel;
	public GameObject TrialOverPanel;
	public UISprite StartBall;
	public UISprite OverBall;
	public GameObject Startpopup;
	public GameObject Overpopup;
	public BallScript _BallScript;
	public UISprite _StartBall;
	public UISprite _OverBall;
	/// <summary>
	/// Set by ShowOverpanel; showgameover maps 1 and 2 to screens, and the default 0 shows none.
	/// </summary>
	int gameid;

	void Awake(){
		if (instance == null) {
			instance = this;	
		}

	}
	public void ShowStartpanel(int id){
		PlayerPrefs.SetInt("TrialBall",id);
		Time.timeScale=0;
		TrialStartPanel.SetActive (true);
		StartBall.spriteName = "ball" + id;
	}
	public int GetRecommendBallId(){
		int id;
		int nowid = Setting.currentBall;
		// Ball 22 and up gets no offer; below 5 the candidates are 5 to 7, else the next three,
		// e.g. ball 10 gives 11 to 13.
		if (nowid >= 22) {
			return -1;		
		}
		if (nowid < 5) {			
			id=GetRandomid(5,7);
		} else {
			id=GetRandomid(nowid+1,nowid+3);			
		}
		return id;
	}
	/// <summary>
	/// Picks uniformly among unopened ids in start..end, skipping ids above 22; Setting.storeBall
	/// must reach index 22.
	/// </summary>
	public int GetRandomid(int start,int end){
		int[] num = {-1, -1, -1, -1};
		int count = 0;
		for (int i=start; i<=end; i++) {			
			if(i>22)continue;
			if(Setting.storeBall[i].opened != 1){
				num[count]=i;
				count++;
			}
		}
		if (count == 0) {
			// If all candidates are opened, scans upward from end to 22 for the first unopened id,
			// returning -1 if none.
			return GetOrderid(end);		
		}
		int ran=Random.Range(0,count);
		return num[ran];
	}
	public int GetOrderid(int start){
		int id=0;
		while (start+id<=22) {
			if(Setting.storeBall[start + id].opened != 1){
				return start+id;
			}
			id++;		
		}
		return -1;
	}
	public void ShowOverpanel(int gameoverid){
		// Set to 1 only by a successful video in YesButtonStart.
		if (PlayerPrefs.GetInt ("OverBall", 0) == 0) {
			return;		
		}
		Time.timeScale=0;
		gameid = gameoverid;
		TrialOverPanel.SetActive (true);
		OverBall.spriteName = "ball" + PlayerPrefs.GetInt("TrialBall",5);
	}
	public void YesButtonStart(){
		if (_BallScript != null) {
			AdTool.ShowAdAndVideo (AdTool.AdShowType.VideoAd02, () => {
				PlayerPrefs.SetInt("OverBall",1);
				_BallScript.currentBall=PlayerPrefs.GetInt("TrialBall",Setting.currentBall);
				Startpopup.SetActive(true);
				_StartBall.spriteName = "ball" + PlayerPrefs.GetInt("TrialBall",5);
				// Startpopup is active by now, so hideStartpanel leaves the game paused.
				hideStartpanel();
			}, () => {
				RewardPopupManager.instance.showVideoFailed();
			});
		}
	}
	
	public void YesButtonOver(){
		if (_BallScript != null) {
			AdTool.ShowAdAndVideo (AdTool.AdShowType.VideoAd05, () => {
				int id=PlayerPrefs.GetInt("TrialBall",Setting.currentBall);
				UserPrefs.SetInt("Ball", id);
				UserPrefs.SetInt("Ball" + id + "_Open", 1);
				// Unlocks the ball in saved data and in the store list, and selects it.
				Setting.storeBall[id].opened = 1;
				Overpopup.SetActive(true);
				_OverBall.spriteName = "ball" + PlayerPrefs.GetInt("TrialBall",5);
				hideOverPanel();
			}, () => {
				RewardPopupManager.instance.showVideoFailed();
			});
		}
	}
	
	public void hideStartpanel(){
		if(!Startpopup.activeInHierarchy){
			Time.timeScale=1;
		}
		TrialStartPanel.SetActive (false);
	}
	public void hideOverPanel(){
		PlayerPrefs.SetInt ("OverBall", 0);
		TrialOverPanel.SetActive (false);
		// While the unlock popup shows, PopupDelayFalse.hidepanel calls showgameover for an object
		// named TrialPopupOver.
		if (!Overpopup.activeInHierarchy) {
			showgameover();
			Time.timeScale=1;
		}
	}
	public void showgameover(){
		if (gameid == 2) {
			_BallScript.gameScript.showgame_2();		
		} else if (gameid == 1) {
			_BallScript.gameScript.showgame_1();		
		}
	}
}
