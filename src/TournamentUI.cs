using UnityEngine;

/// <summary>
/// The tournament's bracket in the menu: for Match1 to Match7 (quarterfinals, semifinals, final)
/// the two players' names and, once played, their scores.
/// </summary>
public static class TournamentUI {

	public static GameObject root;
	public static Tournament tournament;
	public static bool isTournamentOpen;

	public static void Show () {
		isTournamentOpen = true;
		root.SetActive(true);
		if (tournament == null)
			return;
		TournamentMatch[] m = { tournament.qua1, tournament.qua2, tournament.qua3, tournament.qua4, tournament.sem1, tournament.sem2, tournament.fin };
		for (int i = 0; i < m.Length; i++) {
			Transform t = root.transform.Find("Match" + (i + 1));
			Player(t, "A", m[i].playerA, m[i].state);
			Player(t, "B", m[i].playerB, m[i].state);
		}
	}

	static void Player (Transform t, string side, PlayerInfo p, int state) {
		t.Find("Name" + side).GetComponent<UILabel>().text = p == null ? string.Empty : p.playerName;
		t.Find("Score" + side).GetComponent<UILabel>().text = p == null || state == 0 ? string.Empty : p.score.ToString();
	}

	public static void Hide () {
		isTournamentOpen = false;
		tournament = null;
		root.SetActive(false);
	}
}
