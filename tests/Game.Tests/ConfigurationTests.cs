/*
 * Checks which Configuration values outlive Relaunch: those saved with PlayerPrefs.Save come back,
 * while unsaved ones are lost and defaults such as level 1 and sound on apply.
 */
using UnityEngine;
using Xunit;

public class ConfigurationTests : GameTest
{
	[Fact]
	public void StoredValuesSurviveASaveAndANewLaunch()
	{
		Configuration.cherries(120);
		Configuration.soundIsOn(false);
		Configuration.currentCharacterId("bug2");
		Configuration.unlockedCharacter("bug3", true);
		PlayerPrefs.Save();

		Relaunch();

		Assert.Equal(120, Configuration.cherries());
		Assert.False(Configuration.soundIsOn());
		Assert.Equal("bug2", Configuration.currentCharacterId());
		Assert.True(Configuration.unlockedCharacter("bug3"));
	}

	[Fact]
	public void UnsavedValuesAreLostAndDefaultsApply()
	{
		Configuration.melons(7);

		Relaunch();

		Assert.Equal(0, Configuration.melons());
		Assert.Equal(1, Configuration.playerLevel());
		Assert.True(Configuration.soundIsOn());
	}
}
