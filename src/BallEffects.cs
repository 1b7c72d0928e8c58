/// <summary>
/// Order counts: SetBall treats every value from Trail0 on as a trail.
/// </summary>
public enum BallEffects { None = 0, Electric, Fire, Stars, Trail0, Trail1, Trail2, Trail3, Trail4, Trail5 }
