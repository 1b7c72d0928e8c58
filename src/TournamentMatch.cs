/// <summary>
/// Holds data for one match: a name, integer state and type, and two players.
/// </summary>
public class TournamentMatch
{
	public string name;
	public int state;
	public int type;
	
	public PlayerInfo playerA;
	public PlayerInfo playerB;
}
