// Stand-in for the Facebook plug-in (FacebookAndroid, FacebookManager), a sign-in service not reached
// from here: login opens a session when the network is reachable, and a dialog is only logged.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public class FacebookAndroid
{
	static bool session;

	public static void init(bool printDebug)
	{
	}

	public static void login()
	{
		if (Application.internetReachability == NetworkReachability.NotReachable)
		{
			FacebookManager.loginFailedEvent?.Invoke("network not reachable");
			return;
		}
		session = true;
		FacebookManager.sessionOpenedEvent?.Invoke();
	}

	public static void logout() => session = false;
	public static bool isSessionValid() => session;

	public static void showDialog(string dialogType, Dictionary<string, string> parameters) =>
		Debug.Log("Facebook dialog " + dialogType + ": " + string.Join(" | ", parameters.Select(p => p.Key + "=" + p.Value)));
}

public static class FacebookManager
{
	public static Action sessionOpenedEvent;
	public static Action<string> loginFailedEvent;
}
