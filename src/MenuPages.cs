/// <summary>
/// The page the menu opens on, set before loading the Menu scene.
/// </summary>
public enum MenuPages { None, Home, GameModes, Store, Achievement, Setting, MultiPlayer, Tournament, Replays, TopList, Loading }
