/// <summary>
/// The game's economy; higher modes show more of it.
/// </summary>
public static class Economics
{
	public enum Mode
	{
		None,
		Coins,
		Energy
	}

	public static Mode EconomicsMode = Mode.None;
}
