// Stand-in for the billing service's purchase state: nothing is bought here, so NoAds is false;
// only a test's own call may set it.
public class IAPManager
{
	public static readonly IAPManager Instance = new IAPManager();

	public bool NoAds { get; set; }
}
