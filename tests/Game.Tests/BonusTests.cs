/*
 * Checks the daily melon bonus given at launch. Each case stores a bonus time so many hours back,
 * a last bonus step and 10 melons, then saves them. It then starts the game and reads the melons
 * and the streak that the bonus leaves.
 */
using GameHost;
using UnityEngine;
using Xunit;

public class BonusTests : GameTest
{
	/// <summary>Starts with the bonus last given so many hours ago, up to the title screen.</summary>
	void StartHoursAfterBonus(int hours, int lastBonus)
	{
		// Save comes before Relaunch because values that are not saved are lost on a new launch,
		// as ConfigurationTests checks.
		Configuration.bonusTimestamp((int)Utils.getTimeStamp(System.DateTime.Now) - hours * 3600);
		Configuration.lastBonus(lastBonus);
		Configuration.melons(10);
		PlayerPrefs.Save();
		Relaunch();
		Program.Start(prefsFolder);
		Engine.Run(4);
	}

	[Fact]
	public void ADayAfterTheLastBonusTheStreakGrowsAndClosingLetsTheTitleGoOn()
	{
		// Thirty hours after step 3, the streak grows to 4 and 4 melons are added, so 10 + 4 = 14.
		StartHoursAfterBonus(30, 3);

		Assert.Equal(14, Configuration.melons());
		Assert.Equal(4, Configuration.lastBonus());
		Assert.Contains("melonsText: +4", Commands.Screen());
		Assert.True(Commands.Find("mainMenuButton") == null);

		Commands.Run("tap closeButton");
		Engine.Run(10);
		Assert.True(Commands.Find("BonusPopup(Clone)") == null);
		Assert.True(Commands.Find("mainMenuButton") != null);
		Assert.Equal(BonusState.NO_MELONS_YET, BonusSystem.bonusState);
	}

	[Fact]
	public void TheStreakCapsAtSevenRestartsAfterTwoDaysAndWaitsWithinADay()
	{
		StartHoursAfterBonus(25, 7);
		Assert.Equal(17, Configuration.melons());
		Assert.Equal(7, Configuration.lastBonus());

		// Fifty hours after step 5, the streak restarts at 1, so 10 + 1 = 11; after 20 hours
		// nothing is added and no popup appears.
		StartHoursAfterBonus(50, 5);
		Assert.Equal(11, Configuration.melons());
		Assert.Equal(1, Configuration.lastBonus());

		StartHoursAfterBonus(20, 5);
		Assert.Equal(10, Configuration.melons());
		Assert.True(Commands.Find("BonusPopup(Clone)") == null);
	}
}
