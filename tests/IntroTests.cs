/*
 * Drives the intro scene through run time: the logo's alpha rises and then falls, and the menu
 * scene replaces the intro a little after two seconds, showing empty slot labels.
 */
using UnityEngine;
using Xunit;

public class IntroTests
{
	[Fact]
	public void LogoFadesAndMenuLoadsTwoSecondsAfterStart()
	{
		World.Reset();
		Engine.LoadNow(IntroScene.Name);
		var logo = World.Find<Intro>().logo;
		World.Run(0.5f);
		float early = logo.color.a;
		Assert.True(early > 0.3f && early < 0.7f);
		World.Run(1.2f);
		Assert.True(World.Find<Intro>().isDecreasing);
		Assert.True(logo.color.a < 1f);
		Assert.Equal(IntroScene.Name, World.Scene);
		// After 1.7 s the scene is still the intro. After 2.2 s it must be the menu.
		World.Run(0.5f);
		Assert.Equal(MenuScene.Name, World.Scene);
	}

	[Fact]
	public void StartShowsTheMenuWithEmptySlotLabels()
	{
		World.Boot();
		Assert.Equal(MenuScene.Name, World.Scene);
		Assert.Equal("Acquire new pet", World.Find<MainMenuGUIManager>().menuLabel[19].text);
	}
}
