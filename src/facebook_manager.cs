/*
 * Keeps a Facebook session manager alive across scene loads. Start initialises the Android plugin,
 * Awake subscribes to the login success and failure events, and OnDestroy removes those handlers.
 * Logins are requested by message. When finalAction is "post", a successful login opens a share
 * dialog with the stored score, and finalAction then returns to "me". The request handlers log any
 * errors and save a shortened user name to player preferences.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

[Serializable]
public class facebook_manager : MonoBehaviour
{
	public string myfacebookName;
	/// <summary>
	/// Chooses what happens after a login succeeds. Any value other than "post" does nothing.
	/// </summary>
	public string finalAction;
	private FacebookAndroid FacebookAccess;
	public facebook_manager()
	{
		this.myfacebookName = string.Empty;
		this.finalAction = "me";
	}
	
	public virtual void Awake()
	{
		FacebookManager.sessionOpenedEvent += new Action(this.OnEventFacebookLogin);
		FacebookManager.loginFailedEvent += new Action<string>(this.OnEventFacebookLoginFailed);
	}
	
	public virtual void OnDestroy()
	{
		// Removing a newly built delegate still detaches the handler, because delegate equality
		// compares the target and the method.
		FacebookManager.sessionOpenedEvent -= new Action(this.OnEventFacebookLogin);
		FacebookManager.loginFailedEvent -= new Action<string>(this.OnEventFacebookLoginFailed);
	}
	
	public virtual void Start()
	{
		FacebookAndroid.init(true);
		UnityEngine.Object.DontDestroyOnLoad(this.gameObject);
	}
	
	public virtual void Update()
	{
	}
	
	public virtual void OnEventFacebookLogin()
	{
		Debug.Log("Login Success. Reauthorization attempted.");
		switch (this.finalAction)
		{
			case "post":
				this.PostToFacebook();
				break;
			case "me":
				Debug.Log("No Action");
				break;
			default:
				Debug.Log("No Action");
				break;
		}
	}
	
	public virtual void meRequestHandler(string error, Hashtable result)
	{
		if (error != null)
		{
			Debug.LogError("Me Request Error : " + error);
		}
		else
		{
			Debug.LogError("User Name : " + (result["name"] as string));
			this.myfacebookName = result["name"] as string;
			// Names over 18 characters are cut to their first 15. A 20-character name keeps 15
			// characters, and an 18-character name stays whole.
			if (this.myfacebookName.Length > 18)
				this.myfacebookName = this.myfacebookName.Substring(0, 15);
			PlayerPrefs.SetString("prenom", this.myfacebookName);
		}
	}
	
	public virtual void facebookPostHandler(string error, Hashtable result)
	{
		if (error != null)
			Debug.LogError("Facebook Post Error : " + error);
		else
			Debug.Log(result.Count);
	}
	
	public virtual void OnEventFacebookLoginFailed(string errorMessage) => Debug.LogError("FB Login failed : " + errorMessage);
	
	public virtual void AttemptLogin()
	{
		Debug.Log("Login Attempted");
		FacebookAndroid.login();
	}
	
	public virtual void AttemptLoginThenPostToFacebook()
	{
		Debug.Log("Login Then Post Attempted");
		this.finalAction = "post";
		FacebookAndroid.login();
	}
	
	public virtual void PostToFacebook()
	{
		Debug.Log("Share score request attempt");
		// This is reset before the session check, so a post that fails here is not retried on the
		// next login.
		this.finalAction = "me";
		if (!FacebookAndroid.isSessionValid())
			return;
		Dictionary<string, string> dictionary = new Dictionary<string, string>();
		int score = PlayerPrefs.GetInt("scoreTemp");
		dictionary["message"] = "J'ai réalisé un score de " + score + " points sur Speed Robot. Venez tenter de me battre !";
		dictionary["caption"] = dictionary["message"];
		dictionary["link"] = "http://www.shop.example";
		dictionary["picture"] = "http://www.studio.example/2013-06/speed-robot.png";
		dictionary["name"] = "Speed Robot";
		FacebookAndroid.showDialog("stream.publish", dictionary);
	}
}
