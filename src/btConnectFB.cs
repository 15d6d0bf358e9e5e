/*
 * Shows a Facebook connect toggle as a GUI texture. Start picks the on or off image from network
 * reachability and session validity. A mouse-up on the button while the network is reachable
 * either logs out or sends AttemptLogin to the object named facebook_manager.
 */
using System;
using UnityEngine;

[Serializable]
public class btConnectFB : MonoBehaviour
{
	public Texture btOn;
	public Texture btOff;
	private GameObject theFacebookManager;
	private FacebookAndroid FacebookAccess;
	
	public virtual void Start()
	{
		if (Application.internetReachability != NetworkReachability.NotReachable)
		{
			if (FacebookAndroid.isSessionValid())
				this.guiTexture.texture = this.btOn;
			else
				this.guiTexture.texture = this.btOff;
		}
		else
			this.guiTexture.texture = this.btOff;
	}
	
	public virtual void Update()
	{
		if (!Input.GetMouseButtonUp(0))
			return;
		Vector2 mousePosition = Input.mousePosition;
		if (!this.guiTexture.HitTest(mousePosition) || Application.internetReachability == NetworkReachability.NotReachable)
			return;
		this.updateButton();
	}
	
	public virtual void updateButton()
	{
		if (FacebookAndroid.isSessionValid())
		{
			FacebookAndroid.logout();
			this.guiTexture.texture = this.btOff;
		}
		else
		{
			this.attemptFacebookLogin();
			// The on image is set as soon as the login request is sent, without waiting for its
			// outcome.
			this.guiTexture.texture = this.btOn;
		}
	}
	
	public virtual void attemptFacebookLogin()
	{
		Debug.Log("Login Message Sent");
		if (!this.theFacebookManager)
			this.theFacebookManager = GameObject.Find("facebook_manager");
		this.theFacebookManager.SendMessage("AttemptLogin");
	}
}
