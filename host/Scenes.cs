// The scene registry: what the editor's build settings list, with the builders that make each scene.
using UnityEngine;

public static class Scenes
{
	public static void Register()
	{
		Engine.RegisterScene(0, "Loading", LoadingScene.Build);
		Engine.RegisterScene(1, "Menu", MenuScene.Build);
		Engine.RegisterScene(2, "Game", GameScene.Build);
		Engine.RegisterPrefab("MultiPlayer", MultiPlayerPrefab.Build);
	}
}
