/*
 * Toggles the music setting when the object is named zone_music, and the sound-effects setting
 * otherwise. The setting is stored in PlayerPrefs as "1" or "0", and the on/off texture is
 * swapped. Turning music off tells the hero and destroys the music and music2 objects. Turning it
 * on spawns a prefab named music if none exists. Clicks are ignored while a popupQuit object
 * exists.
 */
using UnityEngine;
using System;

[Serializable]
public class switchSound : MonoBehaviour
{
    public UnityEngine.Texture  textureCaseOn;
    public UnityEngine.Texture  textureCaseOff;
    public GameObject  music;
	bool actif = true;
	string type;
     

    public virtual void Start()
    {
		String actif = null;
		if(gameObject.name == "zone_music"){
			actif = PlayerPrefs.GetString("actif_music") ;
			type = "actif_music";
		}else{
			actif = PlayerPrefs.GetString("actif_sfx") ;
			type = "actif_sfx";
		}
		
			
		
		// A key that was never set reads as empty and counts as on, and the texture is left as it
		// is.
		if(actif == String.Empty || actif == "1"){
			
			this.actif = true;
		}else{
			this.actif = false;
			this.guiTexture.texture = this.textureCaseOff ; 
		}
    }

    public virtual void Update()
    {
		GameObject popupQuit = GameObject.Find("popupQuit");
		if(popupQuit)
			return;
			
		if (Input.GetMouseButtonDown(0)) {
		
			if(this.guiTexture.HitTest(Input.mousePosition)){
				GameObject music;
				GameObject music2;
				GameObject hero;
				
				hero = GameObject.Find("heros");
				
				if(this.actif){
				
					this.guiTexture.texture = this.textureCaseOff ; 
					this.actif = false; 
					PlayerPrefs.SetString(type ,"0") ;
					if(type == "actif_music"){
						
						music = GameObject.Find("music");
						music2 = GameObject.Find("music2");
						

						if(hero)hero.SendMessage("switchMusic","0");

						if(music){
							Destroy(music);
						}
						if(music2){
							Destroy(music2);
						}
					}else{
						if(hero)hero.SendMessage("switchSFX","0");
						
					}
				}else{
					this.guiTexture.texture = this.textureCaseOn ; 
					this.actif = true; 
					PlayerPrefs.SetString(type ,"1") ;
					if(type == "actif_music"){
						music = GameObject.Find("music");
						music2 = GameObject.Find("music2");
						
						heros herosAccess = null;
						
						if(hero){
							hero.SendMessage("switchMusic","1");
							// If the hero has no heros component this stays null, and the else
							// branch spawns music as if no hero existed.
							herosAccess= hero.GetComponent("heros") as heros;
						}
	
						
						GameObject temp = null;
						if(herosAccess){
							// With an invincible hero, no music is spawned even when none exists.
							if(!herosAccess.invincible){
								if(!music ||music == null){
									temp = Instantiate(this.music , new Vector3(0 , 0, 0) , Quaternion.identity) as GameObject;
									temp.name = "music" ;
								}
							}
						}else{
							if(!music ||music == null){
									temp = Instantiate(this.music , new Vector3(0 , 0, 0) , Quaternion.identity) as GameObject;
									temp.name = "music" ;
								}
						}
						
					}else{
						if(hero)hero.SendMessage("switchSFX","1");
					}
				}

			}
		
		}
		
    }

}
