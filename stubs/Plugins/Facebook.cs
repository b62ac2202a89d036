// Stand-in for the Facebook SDK sign-in: there is no Facebook session here, so every request fails.
using System;

public static class FB
{
	public static bool IsLoggedIn { get { return false; } }

	public static void Login(Action onSuccess, Action<string> onFail)
	{
		if (onFail != null)
			onFail("no Facebook session");
	}

	public static void GetAvatar(Action<string> onSuccess, Action<string> onFail)
	{
		if (onFail != null)
			onFail("no Facebook session");
	}
}
