/*
 * Handles the in-game buttons: view change, pause and resume, menu, restart, level loading and two
 * reward buttons. Update turns Escape into a pause toggle, fills the loading bar from the async
 * load once LoadLevel has run, and counts toward a pause ad. Single-player pauses run that count
 * in Update, while multiplayer pauses wait in a coroutine. Both paths show the ad only if the game
 * is still paused, and LoadLevel stops both before leaving the scene.
 */
using UnityEngine;
using System.Collections;

public class GameButton : MonoBehaviour {
		
	public GameScript gameScript;
	public GameObject gameGuiObj;
	public GameObject gamePauseObj;
	public GameObject gameOverObj;
	public GameObject multiOverObj;
	public GameObject gameLoadingObj;
	public Transform camContainer;
	public Transform camTarget;
	
	private AsyncOperation asyncLevel;
		
	private string loadLevel = string.Empty;
	
	void Update () {
		if (Input.GetKeyUp(KeyCode.Escape)) {
			BtnPause();
		}
		
		if (loadLevel != string.Empty) {
			gameLoadingObj.transform.Find("Foreground").GetComponent<UISprite>().fillAmount = asyncLevel.progress;
		}

		if (canshowad) {
			// Adds fixedDeltaTime × 1.6 each frame whatever the frame length; with a
			// fixedDeltaTime of 0.02 that is 0.032 per frame.
			_time += Time.fixedDeltaTime * 8 / 5;
			if (_time >= AdController.instance.PauseDelayTime)
			{
				canshowad = false;
				_time = 0;
				ShowPauseAd();
			}
		}
	}

	private void BtnView ()	{
		if (!Setting.gameEnded && !Setting.gamePaused) {
			gameScript.ChangeViewMode();
		}
	}

	public void BtnMenu() 
	{
		if (gameScript.multiPlayer != null) {
			// Once the game has ended the player leaves at once; otherwise leaving waits for the
			// player to confirm with Ok.
			if (Setting.gameEnded) {
				gameScript.multiPlayer.ExitGame();
			} else {

				MessageBox.Show("MPEscapeConfirm", MessageBoxType.OkCancel, AlertType.Question);
				MessageBox.messageOk += delegate {
					gameScript.multiPlayer.Escape();
					LoadLevel("Menu");
				};

			}
		} else {
			LoadLevel("Menu");
		}
	}

	public void BtnRestart () {
		LoadLevel(Application.loadedLevelName);
	}

	public void BtnResume () {
		if (Setting.multiMode) {
			gameScript.MultiPause(false);
		} else {
			gameScript.Pause(false);
		}
	}

	private bool canshowad = false;
	private float _time = 0;

	public void BtnPause () 
	{
		// Clearing the flag first means a press that resumes the game also cancels a pending
		// single-player pause ad.
		canshowad = false;

		if (gameScript.tutorialMode) {
			if (gameScript.tutorialMode) {
				UserPrefs.SetInt("Tutorial", 1);
				gameScript.Tutorial(0, 0);
			}
			LoadLevel("Menu");
		} else if (gameScript.tourEnded) {
			LoadLevel("Menu");
		} else if (Setting.multiMode) {

			gameScript.MultiPause(!Setting.gamePaused);

			StartCoroutine(delayshowPauseAD());
		} else {
			gameScript.Pause(!Setting.gamePaused);
			_time = 0;
			canshowad = true;
		}
	}
	public IEnumerator delayshowPauseAD()
	{
		yield return new WaitForSeconds(AdController.instance.PauseDelayTime);
		if (Setting.gamePaused)
		{
			StartCoroutine(AdTool.ShowAdAndVideoDelay(AdTool.AdShowType.TableScreenAd02, 0.0f, null, null));
		}
	}

	public void ShowPauseAd()
	{
		if (Setting.gamePaused)
		{
			StartCoroutine(AdTool.ShowAdAndVideoDelay(AdTool.AdShowType.TableScreenAd02, 0.0f, null, null));
		}
	}

	/// <summary>
	/// Hides the banner, resets the camera to full screen and stops pending invokes, coroutines and
	/// the pause-ad count, so no delayed pause ad shows, before the loading screen and the async load.
	/// </summary>
	public void LoadLevel (string level) 
	{
		Setting.HideAdMob();
		GameObject.Find("GameBoard").transform.Find("Camera").camera.rect = new Rect(0, 0, 1, 1);
		CancelInvoke();
		StopAllCoroutines();
		canshowad = false;
		// A non-empty loadLevel makes Update read asyncLevel.progress, so asyncLevel is assigned
		// in this same call.
		loadLevel = level;
		gameGuiObj.SetActive(false);
		gamePauseObj.SetActive(false);
		gameOverObj.SetActive(false);
		gameLoadingObj.SetActive(true);
		asyncLevel = Application.LoadLevelAsync(loadLevel);
	}

    public GameObject Mp500Button;
    public GameObject VideoButton;

    public void BtnOnclick500()
    {
        Setting.lastCoins += 500;
        RewardPopupManager.instance.ShowPopupReward(1, "500");
        // Hiding both buttons after the grant keeps the player from claiming a second reward from
        // this screen.
        Mp500Button.SetActive(false);
        VideoButton.SetActive(false);
    }

    public void BtnOnclickVideo()
    {
        // The first delegate grants a reward; the second shows the video-failed popup.
        AdTool.ShowAdAndVideo(AdTool.AdShowType.VideoAd04, delegate() { 
            VideoButton.SetActive(false);
            Mp500Button.SetActive(false);
            string reward = AdController.instance.GetRandomReward();
            // An empty reward hides the buttons but grants nothing.
            if(reward != string.Empty)
            {
                if (reward.StartsWith("Crampon"))
                {
                    // Skips the seven letters of Crampon, so Crampon3 unlocks crampon 3 and saves
                    // it as Crampon3_Open.
                    int crampon_index = int.Parse(reward.Substring(7));
                    UserPrefs.SetInt("Crampon" + crampon_index + "_Open", 1);
                    Setting.storeCrampon[crampon_index].opened = 1;
                    RewardPopupManager.instance.ShowPopupReward(3, reward);
                }
                else if (reward.StartsWith("Jersey"))
                {
                    // Jersey has six letters, so Jersey2 becomes index 2.
                    int jersey_index = int.Parse(reward.Substring(6));
                    UserPrefs.SetInt("Jersey" + jersey_index + "_Open" , 1);
                    Setting.storeJersey[jersey_index].opened = 1;
                    RewardPopupManager.instance.ShowPopupReward(4, reward);
                }
                else if(int.Parse(reward)<10)
                {
                    Setting.playerTicket += int.Parse(reward);
                    RewardPopupManager.instance.ShowPopupReward(2, reward);
                }
                else
                {
                    Setting.lastCoins += int.Parse(reward);
                    RewardPopupManager.instance.ShowPopupReward(1, reward);
                }
            }

        }, () => { RewardPopupManager.instance.showVideoFailed(); });

    }
}
