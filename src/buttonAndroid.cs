/*
 * Handles the Android back and menu keys and app pauses. Escape pauses the hero, turns the
 * camera's scripts off when a play zone exists, and creates the quit popup only once, because it
 * is named so that later lookups find it.
 */
using System;
using UnityEngine;

[Serializable]
public class buttonAndroid : MonoBehaviour
{
	public GameObject popquit;
	/// <summary>
	/// Toggled by each Menu key press. While it is set, pausing the app sends no putPause, and the
	/// next resume clears it.
	/// </summary>
	private bool isMenuTouch;
	
	public virtual void Start()
	{
	}
	
	public virtual void Update()
	{
		if (Input.GetKeyDown(KeyCode.Escape))
			this.displayPopup();
		else if (Input.GetKeyDown(KeyCode.Menu))
		{
			if (!this.isMenuTouch)
			{
				this.isMenuTouch = true;
			}
			else
			{
				if (!this.isMenuTouch)
					return;
				this.isMenuTouch = false;
			}
		}
	}
	
	public virtual void OnApplicationPause(bool b)
	{
		if (this.isMenuTouch)
		{
			if (b)
				return;
			this.isMenuTouch = false;
		}
		else
		{
			if (!b)
				return;
			GameObject hero = GameObject.Find("heros");
			if (!hero)
				return;
			hero.SendMessage("putPause");
		}
	}
	
	public virtual void displayPopup()
	{
		GameObject hero = GameObject.Find("heros");
		if (hero)
			hero.SendMessage("pauseExterne", true);
		GameObject zplay = GameObject.Find("zone_play");
		if (zplay)
			Camera.main.SendMessage("switchScripts", false);
		GameObject popup = GameObject.Find("popupQuit");
		if (!popup)
		{
			popup = (GameObject) UnityEngine.Object.Instantiate(this.popquit, new Vector3(0.5f, 0.5f, 1f), Quaternion.identity);
			popup.name = "popupQuit";
			GameObject textTitre = GameObject.Find("text_titre");
			textTitre.guiText.text = "Veux tu vraiment\nquitter le jeu ?";
		}
	}
}
