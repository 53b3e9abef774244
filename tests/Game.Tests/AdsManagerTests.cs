/*
 * Checks how AdsManager picks ad providers by reading the lines it logs to Debug.History. Manager
 * sets the static ad settings and the provider list before adding the component. Each test then
 * calls showAd and looks at which providers were chosen or shown, and in what order.
 */
using System.Collections.Generic;
using UnityEngine;
using Xunit;

public class AdsManagerTests : GameTest
{
	static AdProviderObject Provider(string name, int rate, bool englishOnly)
	{
		AdProviderObject p = new AdProviderObject();
		p.setProviderName(name);
		p.setShowRate(rate);
		p.setEnglishOnly(englishOnly);
		p.Initialize();
		return p;
	}

	AdsManager Manager(params AdProviderObject[] providers)
	{
		// These settings are static, so they are set before the component is added; with
		// NUMBER_OF_CLICKS at 3, the first test expects providers to be picked only on the third
		// showAd call.
		AdsManager.ADS_ENABLED = true;
		AdsManager.NUMBER_OF_CLICKS = 3;
		AdsManager.DID_SHOW_FIRST_AD = true;
		AdsManager.AD_PROVIDERS_LIST = new List<AdProviderObject>(providers);
		return new GameObject("AdsManager").AddComponent<AdsManager>();
	}

	static List<string> Chosen()
	{
		return Debug.History.FindAll(l => l.StartsWith("choosen PID"));
	}

	[Fact]
	public void EveryThirdCallTriesTheProvidersHighestRateFirst()
	{
		AdsManager manager = Manager(Provider("chartboost", 30, false), Provider("nativex", 70, false));

		manager.showAd();
		manager.showAd();
		Assert.Empty(Chosen());

		// On the third call adOccurrence has counted all three calls, and both providers are
		// tried: nativex (rate 70) ahead of chartboost (rate 30).
		manager.showAd();
		Assert.Equal(3, Configuration.adOccurrence());
		List<string> chosen = Chosen();
		Assert.Equal(2, chosen.Count);
		Assert.EndsWith("adNetwork[nativex]", chosen[0]);
		Assert.EndsWith("adNetwork[chartboost]", chosen[1]);
	}

	[Fact]
	public void EachProviderIsScoredOnItsOwnHistoryWhateverTheListOrder()
	{
		AdsManager manager = Manager(Provider("chartboost", 60, false), Provider("nativex", 65, false));

		manager.showAd(true, false);

		Assert.EndsWith("adNetwork[nativex]", Chosen()[0]);
	}

	[Fact]
	public void AnEnglishOnlyProviderIsSkippedOnAnotherLanguage()
	{
		Application.systemLanguage = SystemLanguage.German;
		AdsManager manager = Manager(Provider("chartboost", 50, true));

		manager.showAd(true, false);

		Assert.Contains(Debug.History, l => l.StartsWith("SHOW AD chartboost"));
		Assert.DoesNotContain(Debug.History, l => l.Contains("CHARTBOOST showAd()"));
		// Application.systemLanguage stays set from one test to the next, so it is put back to
		// English here.
		Application.systemLanguage = SystemLanguage.English;
	}

	[Fact]
	public void NothingIsShownOnceAdsAreRemoved()
	{
		AdsManager manager = Manager(Provider("chartboost", 50, false));
		Configuration.adsRemoved(true);

		manager.showAd(true, false);

		Assert.Empty(Chosen());
		Assert.Equal(0, Configuration.adOccurrence());
	}
}
