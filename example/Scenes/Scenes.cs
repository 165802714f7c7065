// Registers every scene by name and build index, and the prefabs.
public static class Scenes
{
	public static void RegisterAll()
	{
		Prefabs.Register();
		IntroScene.Register();
		MenuScene.Register();
		TownScene.Register();
		OnlineScenes.Register();
		MinigameScenes.Register();
	}
}
