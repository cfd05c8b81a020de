// Stand-in for the ad SDK's GDPR consent lookup: no request is made; it answers on the next frame
// from its settings, which a test may change (an error makes AdManager retry).
using System;
using System.Collections;
using UnityEngine;

public static class GDPRValidation
{
	public static bool isEU = false;
	public static string error = null;

	public static void GDPRStatusCheck(MonoBehaviour host, string publisherId, Action<bool, string> done)
	{
		host.StartCoroutine(Answer(done));
	}

	static IEnumerator Answer(Action<bool, string> done)
	{
		yield return null;
		done(isEU, error);
	}
}
