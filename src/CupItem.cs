/*
 * Holds one cup's data: a name and win and share coin amounts fixed at construction, plus a scene
 * object, a position and available and shared counts that can be changed later.
 */
using UnityEngine;

public class CupItem
{
	string _name;
	GameObject _cup;
	Vector3 _pos;
	int _win_coins;
	int _share_coins;
	int _available;
	int _shared;
		
	/// <summary>
	/// Copies every argument into its field unchanged, with no checks.
	/// </summary>
	public CupItem(string inName, GameObject inCup, Vector3 inPos, int inWinCoins, 
		int inShareCoins, int inAvailable, int inShared) 
	{
		_name =  inName;
				
		_cup = inCup;
		_pos = inPos;
		_win_coins = inWinCoins;
		_share_coins = inShareCoins;
		_available = inAvailable;
		_shared = inShared;		
	}
	
	public string name
	{
		get { return _name; }	
	}
		
	public GameObject cup {
		get {
			return _cup;
		}
		
		set {
			_cup = value;
		}
	}
	
	public Vector3 pos {
		get {
			return _pos;
		}
		
		set {
			_pos = value;
		}
	}

	public int win_coins
	{
		get { return _win_coins; }
	}

	public int share_coins
	{
		get { return _share_coins; }
	}
	public int available
	{
		get { return _available; }
		set { _available = value; }
	}
	public int shared
	{
		get { return _shared; }
		set { _shared = value; }
	}
}
