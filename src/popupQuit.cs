/*
 * Runs a quit-confirmation popup: on a primary mouse press, tapping OUI quits the application, and
 * tapping NON destroys the popup and resumes the hero and camera scripts.
 */
using UnityEngine;
using System;

[Serializable]
public class popupQuit : MonoBehaviour
{
    public virtual void Start()
    {
    }

    public virtual void Update()
    {
        GameObject btOui	 = GameObject.Find("OUI");
		GameObject btNon	 = GameObject.Find("NON");
	
		if (Input.GetMouseButtonDown(0)) {
		
			Vector2 target = Input.mousePosition ;
			
			if (btOui.guiTexture.HitTest(target)) {
				Application.Quit ();
			}
		
			else if (btNon.guiTexture.HitTest(target)) {
				Destroy(gameObject);
				
				GameObject hero	 = GameObject.Find("heros");
				if(hero) hero.SendMessage("pauseExterne",false);
				
				GameObject zplay = GameObject.Find("zone_play");
				// Only zone_play's existence is checked; the message itself goes to the main
				// camera.
				if(zplay) Camera.main.SendMessage("switchScripts",true) ;
			}
			
		}
    }

}
