/*
 * Shows a paged tutorial of images, with the main camera's scripts switched off while it is open.
 * changepage moves the page index, clamps it and toggles the buttons at either end. In mode 1,
 * going past the last page or closing calls goToGame, which records the tutorial as seen and sends
 * goTo to zone_play. Mode 2, set by changeMode, instead re-enables the camera scripts and destroys
 * the tutorial.
 */
using UnityEngine;
using System;

[Serializable]
public class tuto : MonoBehaviour
{
    public GUITexture img;
    public UnityEngine.Texture[]  imgTotal ;
    GameObject masque	 ;
    public GUITexture  btNext;
    public GUITexture  btPrev;
    public GUITexture  btClose;
	int tutoState;
	int tutoMode = 1;


    public virtual void Start()
    {		
		GameObject camera = GameObject.Find("Main Camera");
			
		camera.SendMessage("switchScripts",false) ;
		
		tutoState = 0;
		btPrev.gameObject.SetActive(false);
		
    }

    public virtual void changeMode()
    {
		tutoMode =2;
    }

    public virtual void changepage(uint n)
    { 
		// Previous passes uint.MaxValue, whose unchecked cast is -1, so one parameter steps both
		// ways: page 2 plus -1 gives page 1.
		tutoState += (int)n;
		//pas a la fin du tuto
		if(tutoState <= imgTotal.Length-1){
			//borne min
			if(tutoState<=0){
				btPrev.gameObject.SetActive(false);
				tutoState = 0;
			}else{
				btPrev.gameObject.SetActive(true);
			}
				img.texture = imgTotal[tutoState];
				
				if(tutoState == imgTotal.Length-1){
					btNext.gameObject.SetActive(false);
				}else{
					btNext.gameObject.SetActive(true);
				}
			
		}else{
			// Past the end, the index is clamped back to the last page before leaving or hiding
			// next.
			tutoState = imgTotal.Length-1;
		
			if(tutoMode == 1){
				goToGame();
				
			}else{
				btNext.gameObject.SetActive(false);
			}
		}
	}
    public virtual void Update()
    {
	

		if (Input.GetMouseButtonDown(0)) {
		
			var target = (Vector2)(Input.mousePosition);
			
			if(btNext.HitTest(target)){
				changepage(1) ;
			}else if(btPrev.HitTest(target)){
				changepage(uint.MaxValue);
				
			}else if(btClose.HitTest(target)){
				
				if(tutoMode == 1 ){
					goToGame();
				}else{
					GameObject camera = GameObject.Find("Main Camera");
			
					camera.SendMessage("switchScripts",true) ;
					Destroy(gameObject);
				}
				
			}else if(img.HitTest(target)){
				
				changepage(1) ;
			}
			
		}
    }

 

   
	
    //gestion des redirections
    
    public virtual void goToGame()
    {
    
		if(tutoMode == 1){
			PlayerPrefs.SetInt("tuto" ,1) ;
			GameObject go =  GameObject.Find("zone_play") as GameObject;
			
			
			
			go.SendMessage("goTo");
			
			Destroy(this.gameObject);
		}else{
			GameObject camera = GameObject.Find("Main Camera");
			
			camera.SendMessage("switchScripts",true) ;
			Destroy(this.gameObject);
		}
    }

}
