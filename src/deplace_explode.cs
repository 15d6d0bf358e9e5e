/*
 * Moves this object against the hero's force every frame, scaled by frame time.
 */
using System;
using UnityEngine;

[Serializable]
public class deplace_explode : MonoBehaviour
{
	public virtual void Update()
	{
		GameObject hero = GameObject.Find("heros");
		heros component = hero.GetComponent("heros") as heros;
		Vector3 force = component.force;
		// Equals 60 × deltaTime. At 60 fps it is 1, so a force.x of 200 moves the object 2 units
		// left per frame.
		float num = 60f / (1f / Time.deltaTime);
		this.transform.position = new Vector3(this.transform.position.x - num * (force.x / 100f), this.transform.position.y, this.transform.position.z);
		this.transform.position = new Vector3(this.transform.position.x, this.transform.position.y - num * (force.y / 200f), this.transform.position.z);
	}
}
