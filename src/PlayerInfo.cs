/*
 * Holds one player's profile and match data: identity strings, a version number, equipment choices
 * (skin, jersey, crampon, ball), rank, energy, score, state and position, plus a winner flag and
 * an avatar address. The full constructor copies each argument into its matching private field.
 * Every property reads and writes that field directly with no checks, so null or out-of-range
 * values pass through unchanged.
 */
using UnityEngine;
	
public class PlayerInfo
{
	private string _id;
	private string _name;
	private string _facebook_id;
	private string _country;
	private int _version;
	private int _skin;
	private int _jersey;
	private int _crampon;
	private int _ball;
	private float _rank;
	private float _energy;
	private int _score;
	private int _state;
	private int _position;
	public bool isWinner;
	public string avatar_url = string.Empty;
		
	// Use this for initialization
	public PlayerInfo(string inId, string inName, string inFacebookId, string inCountry, int inVersion,
		int inSkin, int inJersey, int inCrampon, int inBall, float inRank, float inEnergy, int inScore, int inState,
		int inPosition, string inAvatarUrl) {
		_id = inId;
		_name = inName;
		_facebook_id = inFacebookId;
		_country = inCountry;
		_version = inVersion;
		_skin = inSkin;
		_jersey = inJersey;
		_crampon = inCrampon;
		_ball = inBall;
		_rank = inRank;
		_energy = inEnergy;
		_score = inScore;
		_state = inState;
		_position = inPosition;
		avatar_url = inAvatarUrl;
	}
	
	/// <summary>
	/// Leaves every private field at its language default: null strings, zero numbers and a false
	/// isWinner. avatar_url keeps its field initializer.
	/// </summary>
	public PlayerInfo() {
		
	}
	
	/* ********************** PUBLIC VARIABLES ********************** */
	public string id {
		set{_id = value;}
		get{return _id;}
	}
		
	public string playerName {
		set{_name = value;}
		get{return _name;}
	}
	
	public string facebook_id {
		set{_facebook_id = value;}
		get{return _facebook_id;}
	}
	
	public string country {
		set{_country = value;}
		get{return _country;}
	}
		
	public int version {
		set{_version = value;}
		get{return _version;}
	}
	public int skin {
		set{_skin = value;}
		get{return _skin;}
	}
	
	public int jersey {
		set{_jersey = value;}
		get{return _jersey;}
	}
	
	public int crampon {
		set{_crampon = value;}
		get{return _crampon;}
	}
	
	public int ball {
		set{_ball = value;}
		get{return _ball;}
	}
	
	public float rank {
		set{_rank = value;}
		get{return _rank;}
	}
	public float energy {
		set{_energy = value;}
		get{return _energy;}
	}
	public int score {
		set{_score = value;}
		get{return _score;}
	}
	
	public int state {
		set{_state = value;}
		get{return _state;}
	}
	public int position {
		set{_position = value;}
		get{return _position;}
	}
}
