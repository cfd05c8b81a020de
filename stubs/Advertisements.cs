// Stand-in for Unity Ads' UnityEngine.Advertisements: only the show result that AdManager reads.
namespace UnityEngine.Advertisements
{
	public enum ShowResult
	{
		Failed,
		Skipped,
		Finished
	}
}
