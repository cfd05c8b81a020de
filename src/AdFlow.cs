/// <summary>
/// The places in the game that ask AdManager for an ad.
/// </summary>
public enum AdFlow
{
	Change,
	Create,
	Quest,
	Colorize,
	Greenscreen,
	BuySlime,
	Guess,
	GetEnergy,
	GetEnergyBackup,
	PlaySlime
}

public enum AdType
{
	Interstitial,
	Rewarded,
	Banner
}
