/*
 * Drives a Facebook post button. Start picks the on or off texture from network reachability and
 * session validity. While online, a click sends facebook_manager a post message, or a
 * login-then-post message when no session is valid.
 */
using UnityEngine;
using System;

[Serializable]
public class postToFacebook : MonoBehaviour
{
    public UnityEngine.Texture  btOn;
    public UnityEngine.Texture  btOff;

    private UnityEngine.GameObject  theFacebookManager;
    private FacebookAndroid FacebookAccess;


    public virtual void Start()
    {
        theFacebookManager= GameObject.Find("facebook_manager");
        
        		// The texture is set only here, so it does not follow later network or session
        		// changes.
        		if(Application.internetReachability != NetworkReachability.NotReachable){
         	      	if(FacebookAndroid.isSessionValid()){
        				guiTexture.texture= btOn;
            		}else{
            			guiTexture.texture= btOff;
            		}
        		}else{
					guiTexture.texture= btOff;
            	}
    }

    public virtual void Update()
    {
    	// Offline, every click is ignored.
    	if(Application.internetReachability != NetworkReachability.NotReachable){
        	if(Input.GetMouseButtonDown(0)){
        	
            		var target = (Vector2)(Input.mousePosition);
            		if(guiTexture.HitTest(target)){
                			if(FacebookAndroid.isSessionValid()){
                  				Debug.Log("Facebook Post Attempt");  
                  				theFacebookManager.SendMessage("PostToFacebook");
    	             		}else{
        	            		Debug.Log("Facebook Post On Login Attempt"); 
            	        		theFacebookManager.SendMessage("AttemptLoginThenPostToFacebook");   
                			}
            		}
        	}
        }
    }

}
