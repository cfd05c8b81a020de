using UnityEngine;
using Xunit;

public class AdTests : GameTest
{
	[Fact]
	public void InterstitialPacingPerFlow()
	{
		MainScene scene = Scene();
		int done = 0;

		Assert.True(scene.ads.ShowIfAvailable(AdFlow.Create, () => done++));
		Assert.Contains("AdShow {placement=Interstitial, flow=Create", Log);
		Assert.False(scene.slimer.slimeGraphics.activeSelf);
		Frames(StandInAdNetwork.AD_SECONDS + 0.2f);
		Assert.Equal(1, done);
		Assert.True(scene.slimer.slimeGraphics.activeSelf);
		Assert.Equal(0, PlayerPrefs.GetInt("AdCreateCounter"));

		// Held back by the delay between ads, then due again once the counter has come round.
		Assert.False(scene.ads.ShowIfAvailable(AdFlow.Create));
		Assert.Equal(0, PlayerPrefs.GetInt("AdCreateCounter"));
		MinutesPass(scene.ads, 1.5);
		Assert.False(scene.ads.ShowIfAvailable(AdFlow.Create));
		Assert.False(scene.ads.ShowIfAvailable(AdFlow.Create));
		Assert.True(scene.ads.ShowIfAvailable(AdFlow.Create));
	}
}
