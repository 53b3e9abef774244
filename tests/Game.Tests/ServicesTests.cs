/*
 * Tests how the game talks to outside services through the fake plugins, whose calls show up as
 * Debug history lines, and through a LocalServer standing in for the data server. It covers the
 * analytics session and events, posting the push token and device data, the review answers, when
 * the interstitial ad shows, how an ad's show, hide and audio events change input and volume, and
 * the OpenUDID demo scene.
 */
using GameHost;
using Prime31;
using UnityEngine;
using Xunit;

public class ServicesTests : GameTest
{
	/// <summary>
	/// Counts the logged lines that start with the given text, so a test can check that a call was
	/// made exactly once.
	/// </summary>
	int Logged(string start)
	{
		return Debug.History.FindAll(l => l.StartsWith(start)).Count;
	}

	[Fact]
	public void TheAnalyticsSessionStartsOnceAndTapToPlayReportsTheSoundSetting()
	{
		StartToTitle();
		Engine.Run(10);
		Commands.Run("tap TapToPlay");
		Application.LoadLevel(Scenes.GAME);
		Engine.Run(1);

		Assert.Equal(1, Logged("Flurry onStartSession YOUR_FLURRY_ANDROID_KEY"));
		Assert.Equal(1, Logged("Flurry logEvent Sound Enabled {By Unique=Yes}"));
	}

	[Fact]
	public void ThePushTokenAndTheDeviceDataArePostedOnceAndMarkedOnlyWhenDelivered()
	{
		StartToTitle();
		// With no server answering, the token cannot be posted, so neither flag is set.
		Commands.Run("send TheFirst remoteRegistrationDidSucceed 0a0b");
		Assert.False(Configuration.pnTokenSent());
		Assert.False(Configuration.dataCollected());

		// Requests go to this local server from here on, and each one is answered "ok".
		using (LocalServer server = new LocalServer(path => "ok"))
		{
			// The relaunch keeps the stored state of the failed attempt, so the post is tried
			// again at this start.
			Relaunch();
			StartToTitle();
			Commands.Run("send TheFirst remoteRegistrationDidSucceed 0a0b");
			// Sending the token twice still gives two collect_data posts, one for the token and
			// one for the device data.
			Commands.Run("send TheFirst remoteRegistrationDidSucceed 0a0b");
			Assert.True(Configuration.pnTokenSent());
			Assert.True(Configuration.dataCollected());
			Assert.Equal(2, server.Requests.FindAll(r => r.StartsWith("/dcs/services/collect_data/")).Count);
			Assert.Contains(server.Requests, r => r.Contains("\"pnToken\":\"Cgs=\""));
			Assert.Contains(server.Requests, r => r.Contains("\"deviceId\":\"" + OpenUDID.value() + "\""));
		}
	}

	[Fact]
	public void EachReviewAnswerIsLoggedOnce()
	{
		StartToTitle();
		Commands.Run("send EtceteraAndroidManager askForReviewDontAskAgain");
		Commands.Run("send EtceteraAndroidManager askForReviewRemindMeLater");
		Commands.Run("send EtceteraAndroidManager askForReviewWillOpenMarket");

		Assert.Equal(1, Logged("Flurry logEvent Ask For Review {By Session=Don't Ask Again}"));
		Assert.Equal(1, Logged("Flurry logEvent Ask For Review {By Session=Remind Me Later}"));
		Assert.Equal(1, Logged("Flurry logEvent Ask For Review {By Session=Rate}"));
	}

	[Fact]
	public void TheInterstitialShowsFromTheSecondLaunchOnceAndNotAfterAdsAreRemoved()
	{
		// The first launch shows no interstitial.
		StartToTitle();
		Assert.Equal(0, Logged("Heyzap interstitial Show"));

		Application.Quit();
		Relaunch();
		StartToTitle();
		Application.LoadLevel(Scenes.GAME);
		Engine.Run(1);
		// From the second launch the interstitial shows once on entering the game scene.
		Assert.Equal(1, Logged("Heyzap interstitial Show"));

		// With ads removed, the next launch shows no interstitial.
		Configuration.adsRemoved(true);
		Application.Quit();
		Relaunch();
		StartToTitle();
		Assert.Equal(0, Logged("Heyzap interstitial Show"));
	}

	[Fact]
	public void WhileAnAdShowsInputIsBlockedAndWhileItsAudioPlaysTheGameIsMuted()
	{
		StartToTitle();
		// The ad's show event blocks input and its hide event lets it through again.
		Heyzap.HZInterstitialAd.Report("show");
		Assert.True(InteractionUtils.interactionDisabled);
		Heyzap.HZInterstitialAd.Report("hide");
		Assert.False(InteractionUtils.interactionDisabled);

		Heyzap.HZInterstitialAd.Report("audio_starting");
		Assert.Equal(0f, AudioListener.volume);
		// When the ad's audio ends the volume comes back only if sound is on: 0 with it off, 1
		// with it on.
		Configuration.soundIsOn(false);
		Heyzap.HZInterstitialAd.Report("audio_finished");
		Assert.Equal(0f, AudioListener.volume);
		Configuration.soundIsOn(true);
		Heyzap.HZInterstitialAd.Report("audio_finished");
		Assert.Equal(1f, AudioListener.volume);
	}

	[Fact]
	public void TheOpenUdidDemoShowsTheDeviceIdUnderEachSetting()
	{
		// The OpenUDID demo scene is started by name, without the game's own scenes.
		Program.Start(prefsFolder, "OpenUDIDDemo");
		Commands.Run("wait 1");
		string id = OpenUDID.value();
		Assert.NotEmpty(id);
		Assert.Contains("OpenUDIDDemo: My iOS Device's Open UDID:   " + id, Commands.Screen());
		Assert.Contains("GUI button: Set Opt Out, then Get Value", Commands.Screen());

		Commands.Run("tap Set Opt Out, then Get Value");
		// After opting out the id after the label is empty, and opting back in shows the same id
		// again.
		Assert.Contains("OpenUDIDDemo: My iOS Device's Open UDID after opting out:   ", Commands.Screen());
		Commands.Run("tap Set Dont Opt Out, then Get Value");
		Assert.Contains("OpenUDIDDemo: My iOS Device's Open UDID after opting in:   " + id, Commands.Screen());
	}
}
