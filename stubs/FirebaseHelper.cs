// Stand-in for Firebase Remote Config: values a test sets, else the caller's default.
using System.Collections.Generic;

public static class FirebaseHelper
{
	public static readonly Dictionary<string, float> values = new Dictionary<string, float>();

	public static float GetFloat(string key, float defaultValue)
	{
		float value;
		return values.TryGetValue(key, out value) ? value : defaultValue;
	}
}
