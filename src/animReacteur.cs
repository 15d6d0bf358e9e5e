/*
 * Makes a reactor flame flicker by toggling the object's local scale between its starting size and
 * a size 1.5 times wider and 1.2 times taller every fourth Update call, with z left untouched.
 */
using System;
using UnityEngine;

[Serializable]
public class animReacteur : MonoBehaviour
{
	private float initY;
	private float initX;
	/// <summary>
	/// Counts Update calls and is reset to zero each time it reaches 4, so the scale changes once
	/// every four frames.
	/// </summary>
	private uint frame;
	private float scalex;
	private float scaley;
	
	public virtual void Start()
	{
		this.initX = this.transform.localScale.x;
		this.initY = this.transform.localScale.y;
		this.scalex = initX * 1.5f;
		this.scaley = initY * 1.2f;
	}
	
	public virtual void Update()
	{
		++this.frame;
		if (this.frame != 4U)
			return;
		this.frame = 0U;
		if (this.transform.localScale.x == this.scalex)
		{
			this.transform.localScale = new Vector3(this.initX, this.transform.localScale.y, this.transform.localScale.z);
			this.transform.localScale = new Vector3(this.transform.localScale.x, this.initY, this.transform.localScale.z);
		}
		else
		{
			this.transform.localScale = new Vector3(this.scalex, this.transform.localScale.y, this.transform.localScale.z);
			this.transform.localScale = new Vector3(this.transform.localScale.x, this.scaley, this.transform.localScale.z);
		}
	}
}
