/*
 * Drives one menu button. A click on its GUITexture, when no score2 object exists, either spawns
 * the tutorial prefab (if the "tuto" pref isn't 1) or starts goTo. goTo branches on sceneToLoad:
 * "scores" opens the scores popup, and "close" removes it and re-enables the scores button. Any
 * other value plays a timed exit sequence: menu items fly off, the robot dives and splashes, the
 * mask fades in, and the scene loads asynchronously. Meanwhile moveRobot and reloadMoveRobot call
 * each other to move the robot to a random waypoint every 1.5 seconds, until stopLoop is set.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class gotoScene : MonoBehaviour {
	public string sceneToLoad;
	public GameObject scorePop;
	public GUITexture titre;
	public GUITexture btplay;
	public GUITexture btmusic;
	public GUITexture btsfx;
	public GameObject bkg;
	public GUITexture offer;
	public GameObject robot;
	public GameObject requin;
	public GUITexture masque;
	public GameObject splash;
	public GameObject btScore;
	public GameObject btFB;
	public GameObject tutoriel;
	public GameObject btTuto;
	private bool stopLoop;
	private bool canClic = true;
	private float pyBKG = 20;
	public GameObject chargement;

	public virtual void Start () {
		// On a 2048-pixel-wide screen the background shrinks by 1.2 (scale 1.2 becomes 1.0), and
		// its final slide target drops from 20 to 19.
		if (Screen.width == 2048) 
		{
			pyBKG = 19;
			bkg.transform.localScale = new Vector3( (bkg.transform.localScale.x/1.2f) , (bkg.transform.localScale.y/1.2f) , 1 ) ;
		}
		Application.targetFrameRate = 60 ;
		// A zero-length fade makes the mask transparent at once; goTo fades it back to opaque
		// before loading.
		iTween.FadeTo( masque.gameObject,new Hashtable(){{"alpha",0},{"time",0f}}) ;
		reloadMoveRobot() ;
		// The instance is renamed so this Find matches it on later loads, since Instantiate would
		// name it with a "(Clone)" suffix.
		if (!GameObject.Find("facebook_manager")) 
		{
			GameObject fbObj = ((GameObject)(Instantiate(Resources.Load("facebook_manager", typeof(GameObject)), Vector3.zero, Quaternion.identity))) ;
			fbObj.name = "facebook_manager" ;
		}
	}

	public virtual void Update () {
		// canClic is cleared by goTo; only the scores popup's close button sets it again, on the
		// scores button.
		if (!canClic) {
			return;
		}
		if (Input.GetMouseButtonDown(0)) 
		{
			// The test uses this object's own GUITexture, so each button instance reacts only to
			// clicks on itself.
			if (this.guiTexture.HitTest(Input.mousePosition)) 
			{
				GameObject sc = GameObject.Find("score2") ;
				if (sc) return ;
				checkTuto() ;
			}
		}
	}

	public virtual void reloadMoveRobot () {
		// Only goTo's exit branch sets stopLoop; the running coroutine finishes its wait and then
		// the chain stops here.
		if (!stopLoop) StartCoroutine( moveRobot() ) ;
	}

	public virtual IEnumerator moveRobot () {
		// The integer Range excludes its maximum, so the target is one of wp1 to wp14.
		int _rand = UnityEngine.Random.Range(1, 15);
		GameObject wp;
		wp = GameObject.Find("wp" + _rand) ;
		iTween.MoveTo( robot,new Hashtable(){{"y",wp.transform.position.y},{"x",wp.transform.position.x},{"time",1.5f}, {"easetype","easeOutSine"} }) ;
		// The robot faces its direction of travel: negative x scale when the target lies to its
		// left, positive otherwise.
		if (!(robot.transform.position.x <= wp.transform.position.x)) 
		{
			robot.transform.localScale = new Vector3( -Mathf.Abs(robot.transform.localScale.x) , robot.transform.localScale.y , robot.transform.localScale.z ) ;
		}else
		{
			robot.transform.localScale = new Vector3( Mathf.Abs(robot.transform.localScale.x) , robot.transform.localScale.y , robot.transform.localScale.z ) ;
		}
		// The wait matches the 1.5 s move, so the next target is picked on arrival.
		yield return new WaitForSeconds(1.5f);
		reloadMoveRobot() ;
	}

	public virtual void checkTuto () {
		if (PlayerPrefs.GetInt("tuto") != 1) 
		{
			// The tutorial takes the place of the scene change on this click; goTo runs only once
			// the pref equals 1.
			Instantiate(tutoriel, new Vector3( 0.5f , 0.5f, 10 ), Quaternion.identity) ;
		}else
		{
			StartCoroutine( goTo() ) ;
		}
	}

	public virtual IEnumerator goTo () {
		canClic = false;
		GameObject cam;
		cam = GameObject.Find("Main Camera") ;
		// The camera receives true only for "close", and false in every other case.
		cam.SendMessage("switchScripts", sceneToLoad == "close") ;
		GameObject sc = null;
		if (sceneToLoad == "scores") 
		{
			sc = GameObject.Find("scores") ;
			GameObject sco = ((GameObject)(Instantiate(scorePop, new Vector3( 0.5f , 0.5f , 5 ), Quaternion.identity))) ;
			sco.name = "scores" ;
		}else {
			if (sceneToLoad == "close") 
			{
				// The popup is found by the name it was given on creation.
				sc = GameObject.Find("scores") ;
				Destroy(sc) ;
				(btScore.GetComponent("gotoScene") as gotoScene).canClic = true ;
			}else {
				// This ends the random wandering so it can't compete with the exit tweens.
				stopLoop = true;
				GameObject wp;
				wp = GameObject.Find("wpEnd") ;
				robot.transform.localScale = new Vector3( Mathf.Abs(robot.transform.localScale.x) , robot.transform.localScale.y , robot.transform.localScale.z ) ;
				// The pressed button shrinks to 95% as feedback.
				transform.localScale = new Vector3( transform.localScale.x*0.95f , transform.localScale.y*0.95f , transform.localScale.z ) ;
				iTween.MoveTo( robot,new Hashtable(){{"y",wp.transform.position.y},{"x",wp.transform.position.x},{"time",1.5f}, {"easetype","easeOutSine"} }) ;
				iTween.RotateTo( robot,new Hashtable(){{"z",90},{"time",1.5f}, {"easetype","linear"} }) ;
				// The menu elements leave one by one, 0.2 s apart; easeInBack pulls each back
				// slightly before it exits.
				iTween.MoveTo( titre.gameObject,new Hashtable(){{"y",titre.gameObject.transform.position.y+0.7f},{"time",0.6f}, {"easetype","easeInBack"} }) ;
				yield return new WaitForSeconds(0.2f);
				iTween.MoveTo( btplay.gameObject,new Hashtable(){{"x",btplay.gameObject.transform.position.x-0.7f},{"time",0.6f}, {"easetype","easeInBack"} }) ;
				yield return new WaitForSeconds(0.2f);
				iTween.MoveTo( btsfx.gameObject,new Hashtable(){{"x",btsfx.gameObject.transform.position.x+0.3f},{"time",0.3f}, {"easetype","easeInBack"} }) ;
				yield return new WaitForSeconds(0.2f);
				iTween.MoveTo( btmusic.gameObject,new Hashtable(){{"x",btmusic.gameObject.transform.position.x+0.4f},{"time",0.3f}, {"easetype","easeInBack"} }) ;
				yield return new WaitForSeconds(0.2f);
				iTween.MoveTo( btScore.gameObject,new Hashtable(){{"x",btScore.gameObject.transform.position.x + 0.7f},{"time",0.3f}, {"easetype","easeInBack"} }) ;
				yield return new WaitForSeconds(0.2f);
				iTween.MoveTo( btFB.gameObject,new Hashtable(){{"x",btFB.gameObject.transform.position.x-0.3f},{"time",0.3f}, {"easetype","easeInBack"} }) ;
				yield return new WaitForSeconds(0.2f);
				iTween.MoveTo( offer.gameObject,new Hashtable(){{"x",offer.gameObject.transform.position.x-0.35f},{"time",0.3f}, {"easetype","easeInBack"} }) ;
				yield return new WaitForSeconds(0.2f);
				iTween.MoveTo( btTuto.gameObject,new Hashtable(){{"x",btTuto.gameObject.transform.position.x - 0.7f},{"time",0.3f}, {"easetype","easeInBack"} }) ;
				yield return new WaitForSeconds(0.2f);
				yield return new WaitForSeconds(0.4f);
				// The scale is saved before being tripled so the later ScaleTo can restore it.
				float scx = robot.transform.localScale.x ;
				float scy = robot.transform.localScale.y ;
				robot.transform.localScale = new Vector3( robot.transform.localScale.x*3 , robot.transform.localScale.y*3 , robot.transform.localScale.z ) ;
				iTween.RotateTo( robot,new Hashtable(){{"z",-90},{"time",0.2f}, {"easetype","linear"} }) ;
				iTween.MoveTo( robot,new Hashtable(){{"y",robot.transform.position.y-13}, {"time",1.4f}, {"easetype","linear"} }) ;
				yield return new WaitForSeconds(0.8f);
				iTween.ScaleTo( robot,new Hashtable(){{"x",scx}, {"y",scy}, {"time",1f}, {"easetype","linear"} }) ;
				// The background slides to the absolute y of pyBKG (20, or 19 on 2048-wide
				// screens) over 2 s.
				iTween.MoveTo( bkg,new Hashtable(){{"y",pyBKG}, {"time",2}, {"easetype","linear"} }) ;
				yield return new WaitForSeconds(0.8f);
				GameObject spl = ((GameObject)(Instantiate(splash, robot.transform.position, Quaternion.identity))) ;
				// Parenting the splash to the background makes it move with the background's
				// slide.
				spl.transform.parent = bkg.transform ;
				yield return new WaitForSeconds(0.4f);
				iTween.RotateTo( robot,new Hashtable(){{"z",360}, {"time",0.5f}, {"easetype","linear"} }) ;
				yield return new WaitForSeconds(0.5f);
				iTween.MoveTo( robot,new Hashtable(){{"x",robot.transform.position.x+20}, {"time",1.2f}, {"easetype","linear"} }) ;
				iTween.MoveTo( requin,new Hashtable(){{"x",requin.transform.position.x+30}, {"time",1.5f}, {"easetype","linear"} }) ;
				yield return new WaitForSeconds(2);
				// The mask reaches full opacity before the load begins, hiding the switch.
				iTween.FadeTo( masque.gameObject,new Hashtable(){{"alpha",1},{"time",1f}}) ;
				yield return new WaitForSeconds(1);
				// The loading prefab appears once loading has started; the coroutine resumes when
				// the new scene has finished loading.
				AsyncOperation async = Application.LoadLevelAsync (sceneToLoad);
				Instantiate(chargement, new Vector3( 0.5f , 0.5f , 60 ), Quaternion.identity) ;
				yield return async;
			}
		}
	}

}
