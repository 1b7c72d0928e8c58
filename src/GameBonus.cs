/// <summary>
/// Order counts: GameScript turns FactoryX2, X4, X6 (2, 3, 4) into factor (value-1)*2.
/// </summary>
public enum GameBonus { ExtraBall, ExtraTime, FactoryX2, FactoryX4, FactoryX6 }
