// Scenes 3 and 4: the online town, with PVP and without.
using UnityEngine;

public static class OnlineScenes
{
	public const string Pvp = "03_MiniTown_OnLine", NoPvp = "03_MiniTown_OnLine_No_PVP";

	public static void Register()
	{
		Engine.RegisterScene(Pvp, 3, () => Build(true));
		Engine.RegisterScene(NoPvp, 4, () => Build(false));
	}

	static void Build(bool pvp)
	{
		Builder.MainCamera(typeof(MultiplayerCamera_Manager));
		GameObject ui = Builder.Obj("OnLine", pvp ? typeof(MiniTownOnLine_Connect) : typeof(MiniTownOnLine_Connect_No_PVP),
			typeof(MiniTownOnLine_UI), typeof(PhotonView), typeof(MiniTownOnLine_Manager), typeof(MiniTownOnLine_Spawner));
		Builder.FillAll();
		var manager = ui.GetComponent<MiniTownOnLine_Manager>();
		manager.timeForSun = 480f; manager.timeForRain = 120f;
	}
}
