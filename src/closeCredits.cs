/*
 * Fills the credits text on start. A click on this button switches the main camera's scripts back
 * on and destroys the object two levels above the button.
 */
using System;
using UnityEngine;

[Serializable]
public class closeCredits : MonoBehaviour
{
	public virtual void Start()
	{
		GameObject msg = GameObject.Find("msg1");
		msg.guiText.text = "We are a digital entertainment agency.\n We design individual solutions like web\nand mobile games for brands.\nA new way to be engaged with\nyour consumers!";
	}
	
	public virtual void Update()
	{
		if (Input.GetMouseButtonDown(0) && this.guiTexture.HitTest(Input.mousePosition))
		{
			GameObject camera = GameObject.Find("Main Camera");
			camera.SendMessage("switchScripts", true);
			UnityEngine.Object.Destroy(this.gameObject.transform.parent.gameObject.transform.parent.gameObject);
		}
	}
}
