/*
 * Derives the x scale from the y scale, the inverse camera aspect and the texture's
 * width-to-height ratio, so the texture keeps its proportions on any screen.
 */
using UnityEngine;

[System.Serializable]
public class guiAutoSize : MonoBehaviour {

	public virtual void Awake () {
		RefreshAspect() ;
	}

	public virtual void RefreshAspect () {
		float _scaleRatio = 1/Camera.main.aspect ;
		if (this.guiTexture.texture) 
		{
			transform.localScale = new Vector3( transform.localScale.y*_scaleRatio*this.guiTexture.texture.width/this.guiTexture.texture.height , transform.localScale.y , transform.localScale.z ) ;
		}
	}

}
