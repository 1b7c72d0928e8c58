// The "MultiPlayer" prefab (with the opponent's name and score shown over a match) and the Menu
// scene's multiplayer page, room list, friend list, searching box and tournament bracket.
using UnityEngine;
using static SceneKit;

public static class MultiPlayerPrefab
{
	public static GameObject Build()
	{
		// Uses new GameObject rather than Obj, so each Build makes a separate MultiPlayer even
		// when one by that name exists.
		GameObject go = new GameObject("MultiPlayer");
		MultiPlayer mp = go.AddComponent<MultiPlayer>();
		mp.opponentName = Label("Hud/OpponentName", "", go);
		mp.opponentScore = Label("Hud/OpponentScore", "", go);
		// Hud is the object the two labels above were made under, so hiding it hides them too.
		mp.hud = Obj("Hud", go);
		mp.hud.SetActive(false);
		return go;
	}

	public static void AddMenuObjects(MenuScript menu)
	{
		GameObject page = menu.multiPage = Obj("MultiPage");
		menu.roomList = Obj("RoomList", page);
		menu.roomListLabel = Label("RoomList/Title", "Rooms", page);
		menu.roomPanel = Add<UIGrid>("RoomList/Panel", page).gameObject;
		// The room item is a template: its Name and Coins labels are added, then it is hidden.
		menu.roomItem = Add<RoomItem>("RoomList/Item", page).gameObject;
		Label("Name", "", menu.roomItem);
		Label("Coins", "", menu.roomItem);
		menu.roomItem.SetActive(false);
		menu.roomArena = Obj("RoomList/Arena", page);
		menu.roomCam = Obj("RoomList/Camera", page);
		menu.friendList = Obj("FriendList", page);
		menu.friendListLabel = Label("FriendList/Title", "Friends", page);
		menu.friendPanel = Add<UIGrid>("FriendList/Panel", page).gameObject;
		menu.friendItem = Obj("FriendList/Item", page);
		menu.friendItem.SetActive(false);
		menu.friendArena = Obj("FriendList/Arena", page);
		menu.friendCam = Obj("FriendList/Camera", page);
		menu.multiStatus = Label("Status", "", page);
		// MultiMenu is a root object, not a child of the page.
		MultiPlayerMenu mm = menu.multiMenu = Add<MultiPlayerMenu>("MultiMenu");
		mm.multiPage = page;
		mm.playerProfile = Obj("Profile", page);
		// "LevelStar/LevelNo" makes LevelNo under a LevelStar child.
		foreach (string l in new[] { "PlayerName", "LevelStar/LevelNo" })
			Label(l, "", mm.playerProfile);
		Sprite("XpBar", "", mm.playerProfile);
		Add<UITexture>("Flag", mm.playerProfile);
		mm.searchingMenu = Obj("Searching", page);
		Label("Title", "Searching for an opponent", mm.searchingMenu);
		Label("Header/CoinLabel", "", mm.searchingMenu);
		mm.searchingMenu.SetActive(false);
		// The page is hidden only after all its children are built.
		page.SetActive(false);
		// Needs menu.gameModes set first; with it null, Obj would look for a root TournamentLevel
		// instead.
		menu.tournamentLevel = Label("TournamentLevel", "", menu.gameModes);
		GameObject bracket = TournamentUI.root = Obj("Tournament");
		// Seven matches with four labels each, 28 labels under the bracket.
		for (int m = 1; m <= 7; m++)
			foreach (string l in new[] { "NameA", "ScoreA", "NameB", "ScoreB" })
				Label("Match" + m + "/" + l, "", bracket);
		bracket.SetActive(false);
		// The tournament's static state is reset each time the menu is built.
		TournamentUI.isTournamentOpen = false;
		TournamentUI.tournament = null;
	}
}
