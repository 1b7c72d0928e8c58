using UnityEngine;

/// <summary>
/// One room of the multiplayer room list (a copy of MenuScript.roomItem): a tap joins the room.
/// </summary>
public class RoomItem : MonoBehaviour {

	public int room;

	void OnClick () {
		GameObject.Find("MultiPlayer").GetComponent<MultiPlayer>().JoinRoom(room);
	}
}
