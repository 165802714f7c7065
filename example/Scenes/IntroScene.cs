// Scene 0: the logo and the managers that live through every scene.
using UnityEngine;

public static class IntroScene
{
	public const string Name = "00_Intro";

	public static void Register() => Engine.RegisterScene(Name, 0, Build);

	static void Build()
	{
		Builder.MainCamera();
		var intro = Builder.Add<Intro>("Intro");
		intro.logo = Builder.Add<SpriteRenderer>("Logo");
		// Alpha 0 with a white tint, so the logo starts fully transparent while its sprite keeps
		// its own colours.
		intro.logo.color = new Color(1, 1, 1, 0);
		Builder.Obj("PetData", typeof(PetData));
		Builder.Obj("LanguageManager", typeof(LanguageManager));
		Builder.Obj("BadWordsManager", typeof(BadWordsManager));
		Builder.Obj("InAppBillingManager", typeof(InAppBillingManager));
		Builder.Obj("AdMob_Ads_Manager", typeof(AdMob_Ads_Manager));
		// The manager and its AudioSource sit on one object, and looping is set here so the music
		// starts over instead of stopping after one play.
		Builder.Obj("MusicManager", typeof(MusicManager), typeof(AudioSource)).GetComponent<AudioSource>().loop = true;
		Builder.Obj("VersionManager", typeof(VersionManager));
		var weather = Builder.Obj("WeatherManager", typeof(WeatherManager), typeof(AudioSource)).GetComponent<WeatherManager>();
		weather.rain = Builder.Add<ParticleSystem>("Rain");
		// Because worldPositionStays is false, Rain keeps its local offset relative to the weather
		// manager rather than its world position, and it moves with that manager.
		weather.rain.transform.SetParent(weather.transform, false);
		weather.GetComponent<AudioSource>().loop = true;
		Builder.FillAll();
	}
}
