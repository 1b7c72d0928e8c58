/// <summary>
/// Arcade and TimeAttack minus one index their bonuses, ExtraBall and ExtraTime.
/// </summary>
public enum GameModes { None, Arcade, TimeAttack, NotMiss, Challange, Dribbling, Practice, Bonus, SinglePlayer, MultiPlayer }
