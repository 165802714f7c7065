// Scenes 5 to 10: the six minigames.
using UnityEngine;

public static class MinigameScenes
{
	public static void Register()
	{
		for (int i = 0; i < 6; i++)
		{
			int n = i;
			Engine.RegisterScene("04_Minigame_" + n, 5 + n, () => Build(n));
		}
	}

	static void Build(int n)
	{
		Builder.MainCamera();
		foreach (string part in new[] { "Manager", "GUI_Manager", "Spawner" })
			Builder.Obj("Minigame_" + n + "_" + part, Builder.ScriptType("Minigame_" + n + "_" + part));
		Builder.FillAll();
	}
}
