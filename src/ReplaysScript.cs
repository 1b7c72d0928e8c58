/*
 * Lists saved replays kept in UserPrefs under "ReplayCount" and per-index "Replay{i}_..." keys.
 * Show activates the views and rebuilds the list by cloning the inactive listItem template once
 * per replay. Each clone is named by its index, so BtnReplayItem can parse it back and load the
 * Game level in replay mode. Delete asks for confirmation through MessageBox, then removes every
 * per-replay key, resets the count and rebuilds the list.
 */
using UnityEngine;

public class ReplaysScript : MonoBehaviour {
	public MenuScript menuScript;
	
	public GameObject arenaObj;
	public GameObject listObj;
	public GameObject listCam;
	public GameObject listOffset;
	public GameObject listItem;
	public GameObject deleteButton;
	public GameObject emptyLabel;
	
	public void Show() {
		arenaObj.SetActive(true);
		listObj.SetActive(true);
		listCam.SetActive(true);
		ListItems();
	}
	
	public void Hide() {
		arenaObj.SetActive(false);
		listObj.SetActive(false);
		listCam.SetActive(false);
	}
	
	void ListItems() {
		listItem.SetActive(false);
		ClearItems();
		
		int c = UserPrefs.GetInt("ReplayCount", 0);
		bool hasItems = false;
		
		for (int i = 0; i < c; i++) {
			GameObject item = Instantiate(listItem) as GameObject;
			item.SetActive(true);
			item.name = i.ToString();
			item.transform.parent = listOffset.transform;
			// Rows sit 70 units apart and move upward with the index; row 2 is at y 140.
			item.transform.localPosition = new Vector3(0, i*70, 0);
			item.transform.localScale = new Vector3(1, 1, 1);
			item.transform.FindChild("Text").GetComponent<UILabel>().text = (i + 1) + ") " + UserPrefs.GetString("Replay" + i + "_Name", "");
			hasItems = true;
		}
		if (hasItems) {
			emptyLabel.SetActive(false);
			deleteButton.SetActive(true);
		} else {
			emptyLabel.SetActive(true);
			deleteButton.SetActive(false);
		}
	}
	
	/// <summary>
	/// Only active children are destroyed, which spares the inactive listItem template if it sits
	/// under listOffset. Destroy completes at the end of the frame, so childCount does not shrink
	/// during this loop.
	/// </summary>
	void ClearItems() {
		for (int i = 0; i < listOffset.transform.childCount; i++) {
			if (listOffset.transform.GetChild(i).gameObject.activeSelf) {
				Destroy(listOffset.transform.GetChild(i).gameObject);
			}
		}
	}
	
	void BtnReplayItem(GameObject item) {
		Setting.replayNo = int.Parse(item.name);
		Setting.replayMode = true;
		Setting.currentStadium = UserPrefs.GetInt("Replay" + item.name + "_Stadium", 0);
		menuScript.LoadLevel("Game");
	}
	
	void DeleteItems() {
		int c = UserPrefs.GetInt("ReplayCount", 0);
		for (int i = 0; i < c; i++) {
			UserPrefs.DeleteKey("Replay" + i + "_Name");
			UserPrefs.DeleteKey("Replay" + i + "_Stadium");
			UserPrefs.DeleteKey("Replay" + i + "_Ball");
			UserPrefs.DeleteKey("Replay" + i + "_Forma");
			UserPrefs.DeleteKey("Replay" + i + "_PositionX");
			UserPrefs.DeleteKey("Replay" + i + "_PositionY");
			UserPrefs.DeleteKey("Replay" + i + "_PositionZ");
			UserPrefs.DeleteKey("Replay" + i + "_Distance");
			UserPrefs.DeleteKey("Replay" + i + "_Speed");
			UserPrefs.DeleteKey("Replay" + i + "_Direction");
			UserPrefs.DeleteKey("Replay" + i + "_Level");
			UserPrefs.DeleteKey("Replay" + i + "_Fire");
			UserPrefs.DeleteKey("Replay" + i + "_FireNew");
			UserPrefs.DeleteKey("Replay" + i + "_Bonus");
		}
		UserPrefs.SetInt("ReplayCount", 0);
		ClearItems();
		ListItems();
	}
	
	void BtnDelete() {
		MessageBox.Show("DConfirm", MessageBoxType.YesNo, AlertType.Question);
		MessageBox.messageOk += ConfirmOk;
	}
	
	void ConfirmOk() {
		DeleteItems();
	}
}
