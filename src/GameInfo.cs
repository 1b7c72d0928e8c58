/*
 * Holds the data for one game: id, players, room, mode, time, coins, prize and xp lists, stadium,
 * goalkeeper, opponent and name. Id, coins, prize, xp and opponent can only be set through the
 * full constructor; the others also have setters.
 */
using UnityEngine;
using System.Collections;

public class GameInfo {

	public GameInfo (string inId, PlayerInfo[] inPlayers, int inRoom, string inMode, int inTime, int inCoins, ArrayList inPrize, ArrayList inXp, int inStadium, int inGoalkeeper, int inOpponent, string inName) {
		_id = inId;
		_players = inPlayers;
		_room = inRoom;
		_mode = inMode;
		_time = inTime;
		_coins = inCoins;
		_prize = inPrize;
		_xp = inXp;
		_stadium = inStadium;
		_goalkeeper = inGoalkeeper;
		_opponent = inOpponent;
		_name = inName;
	}
	
	/// <summary>
	/// Leaves every field at its default, null for references and 0 for numbers, so id, coins,
	/// prize, xp and opponent keep those values for good.
	/// </summary>
	public GameInfo () {
		
	}

	private string _id;
	private PlayerInfo[] _players;
	/// <summary>
	/// Neither constructor sets this field; only the opponentPlayer setter fills it.
	/// </summary>
	private PlayerInfo _opponentPlayer;
	private int _room;
	private string _mode;
	private int _time;
	private int _coins;
	private ArrayList _prize;
	private ArrayList _xp;
	private int _stadium;
	private int _goalkeeper;
	private int _opponent;
	private string _name;
	
	public string id
	{
	get
	{
		return _id;
	}
	}
 
	public PlayerInfo[] players {
		get 
		{
			return _players;
		}
		
		set 
		{
			_players = value;
		}
	}
	
	public int room {
		get 
		{
			return _room;
		}
		
		set 
		{
			_room = value;
		}
	}
	
	public string mode {
		get 
		{
			return _mode;
		}
		
		set 
		{
			_mode = value;
		}
	}

	public int time {
		get 
		{
			return _time;
		}
		
		set 
		{
			_time = value;
		}
	}

	public int coins {
		get 
		{
			return _coins;
		}
	}
		
	public ArrayList prize {
		get 
		{
			return _prize;
		}
	}
	
	public ArrayList xp {
		get 
		{
			return _xp;
		}
	}
	
	public int stadium {
		get 
		{
			return _stadium;
		}
		
		set 
		{
			_stadium = value;
		}
	}

	public int goalkeeper {
		get 
		{
			return _goalkeeper;
		}
		
		set 
		{
			_goalkeeper = value;
		}
	}
	
	public int opponent {
		get 
		{
			return _opponent;
		}
	}
	
	public PlayerInfo opponentPlayer {
		get 
		{
			return _opponentPlayer;
		}
		
		set 
		{
			_opponentPlayer = value;
		}
	}
	
	public string name {
		get 
		{
			return _name;
		}
		
		set 
		{
			_name = value;
		}
	}
	
}
