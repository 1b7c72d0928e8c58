/*
 * Holds tournament data only: an id, seven TournamentMatch fields (qua1–qua4, sem1, sem2, fin),
 * players keyed by string, and state, count and finished fields.
 */
using System.Collections.Generic;


public class Tournament
{
	public int tournamentId;

	public TournamentMatch qua1;
	public TournamentMatch qua2;
	public TournamentMatch qua3;
	public TournamentMatch qua4;
	public TournamentMatch sem1;
	public TournamentMatch sem2;
	public TournamentMatch fin;

	public Dictionary<string, PlayerInfo> players;
	public int state = 0;
	public int userCount = 0;

	public bool isFinished = false;
}
