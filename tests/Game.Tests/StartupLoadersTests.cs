/*
 * Checks that the startup loaders fill the game's static balance and ad-mediation fields in three
 * cases: bundled data alone, server data that is saved and reused when the servers can't be
 * reached, and server data that fails to parse. Each test starts the game with StartToTitle,
 * sometimes inside a LocalServer that answers requests by path. It then reads the static fields
 * directly.
 */
using System.Collections;
using System.IO;
using GameHost;
using UnityEngine;
using Xunit;

public class StartupLoadersTests : GameTest
{
	[Fact]
	public void TheBundledBalanceAndMediationReachTheGame()
	{
		// No LocalServer runs here, so every expected value below comes from the bundled files.
		StartToTitle();

		Assert.Equal(50, Module.SHOULD_PLACE_POWER_UP);
		Assert.Equal(2.8f, Configuration.MIN_START_SPEED_TUTORIAL);
		Assert.Equal(700, Upgrades.PRICE_BASE["saveMeCost"]);
		Assert.Equal(2, Upgrades.REQUIRED_LEVEL["saveMeCost"]);
		Assert.Equal(5, PowerUp.BASE_GREEN_CHERRY_AMOUNT);
		Assert.Equal(15000, ((Hashtable)CharacterData.BUGS_DATA["bug2"])["price"]);
		Assert.Equal(true, ((Hashtable)CharacterData.BUGS_DATA["bug1"])["unlockedDefault"]);
		Assert.Equal(2500, ProductIds.VALUES["melons4"]);
		Assert.True(AdsManager.ADS_ENABLED);
		Assert.Equal(3, AdsManager.NUMBER_OF_CLICKS);
		Assert.Equal("nativex", AdsManager.AD_PROVIDERS_LIST[1].getProviderName());
		Assert.True(AdsManager.AD_PROVIDERS_LIST[1].getEnglishOnly());
		Assert.True(AdsManager.AD_PROVIDERS_LIST[0].getFirstProvider());
	}

	[Fact]
	public void TheServersDataComesFirstAndASavedBalanceOutranksTheBundledOne()
	{
		string bundled = File.ReadAllText(System.IO.Path.Combine(Resources.Folder, "BalanceData.xml"));
		// Only xpPerLevel changes, so reading 35 after startup proves that the served copy was
		// used instead of the bundled 4.
		string remoteBalance = bundled.Replace("<xpPerLevel>4</xpPerLevel>", "<xpPerLevel>35</xpPerLevel>");
		string mediation = "<config><adProviders><p><name>Chartboost</name><percent>100</percent></p></adProviders>"
			+ "<options><enableAds>false</enableAds><numberOfClicks>7</numberOfClicks></options></config>";
		// The server picks its answer from the path: the edited balance for game-configuration,
		// the mediation XML for ad-configuration, and null for anything else. It is disposed right
		// after StartToTitle, so the relaunch below finds no server.
		using (new LocalServer(path => path.Contains("game-configuration") ? remoteBalance : path.Contains("ad-configuration") ? mediation : null))
			StartToTitle();

		Assert.Equal(35, Configuration.XP_PER_LEVEL);
		Assert.Equal(7, AdsManager.NUMBER_OF_CLICKS);
		Assert.False(AdsManager.ADS_ENABLED);
		Assert.Equal("chartboost", AdsManager.AD_PROVIDERS_LIST[0].getProviderName());

		// Next launch the servers can't be reached: the saved balance wins over the bundled one.
		Configuration.XP_PER_LEVEL = 0;
		PlayerPrefs.Save();
		Relaunch();
		StartToTitle();
		Assert.Equal(35, Configuration.XP_PER_LEVEL);
		// The click count is back to the bundled 3, so only the balance is expected to come from
		// saved data.
		Assert.Equal(3, AdsManager.NUMBER_OF_CLICKS);
	}

	[Fact]
	public void ServerDataThatDoesNotParseFallsBackToTheBundledDataAndIsNotSaved()
	{
		string bundled = File.ReadAllText(System.IO.Path.Combine(Resources.Folder, "BalanceData.xml"));
		// With the xpPerLevel element removed, this balance is expected to be rejected: no
		// exception, the bundled 4, and nothing saved as remote balance.
		string remoteBalance = bundled.Replace("<xpPerLevel>4</xpPerLevel>", "");
		// "<config>" is unclosed XML, so the mediation is expected to fall back to the bundled
		// values, 3 clicks with nativex second.
		using (new LocalServer(path => path.Contains("game-configuration") ? remoteBalance : path.Contains("ad-configuration") ? "<config>" : null))
			StartToTitle();

		Assert.Empty(Engine.Exceptions);
		Assert.Equal(4, Configuration.XP_PER_LEVEL);
		Assert.Equal("", Configuration.remoteBalance());
		Assert.Equal(3, AdsManager.NUMBER_OF_CLICKS);
		Assert.Equal("nativex", AdsManager.AD_PROVIDERS_LIST[1].getProviderName());
	}
}
