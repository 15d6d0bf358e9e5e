/*
 * Grabs the overlay camera singleton's stage at start and leaves stage unset when no instance
 * exists.
 */
using System;
using pumpkin.display;

[Serializable]
public class simpleButton : UnityEngine.MonoBehaviour
{
	public Stage stage;
	
	public virtual void Start()
	{
		if (MovieClipOverlayCameraBehaviour.instance == null)
			return;
		this.stage = MovieClipOverlayCameraBehaviour.instance.stage;
	}
	
	public virtual void Update()
	{
	}
}
