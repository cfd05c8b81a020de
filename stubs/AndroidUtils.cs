// Stand-in for the Android device query: there is no display cutout here.
public static class AndroidUtils
{
	public static bool IsNotch
	{
		get { return false; }
	}
}
