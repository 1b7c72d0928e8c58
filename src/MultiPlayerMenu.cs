using UnityEngine;

/// <summary>
/// The multiplayer page of the menu: the room list, the player's profile and the box shown while
/// the server looks for an opponent.
/// </summary>
public class MultiPlayerMenu : MonoBehaviour {

	public enum CurrentMenu { none, friends, history, search }

	public CurrentMenu currentMenu;
	public GameObject multiPage;
	public GameObject searchingMenu;
	public GameObject playerProfile;
	public MultiPlayer multiPlayer;

	public void OpenRooms () {
		HideAll();
		multiPage.SetActive(true);
	}

	public void ShowSearching () {
		searchingMenu.SetActive(true);
		currentMenu = CurrentMenu.search;
	}

	public void CloseAllMulti () {
		HideAll();
	}

	public void HideAll () {
		multiPage.SetActive(false);
		searchingMenu.SetActive(false);
		currentMenu = CurrentMenu.none;
	}
}
