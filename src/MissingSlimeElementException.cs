using System;

/// <summary>
/// A saved slime names a resource the build does not hold. Off by default: loading then goes on
/// without it.
/// </summary>
public class MissingSlimeElementException : Exception
{
	public static bool enabled = false;

	public MissingSlimeElementException(string message) : base(message)
	{
	}

	public static void throwIfEnabled(string message)
	{
		if (enabled)
		{
			throw new MissingSlimeElementException(message);
		}
	}
}
