/*
 * Forwards each trigger entry's collider to the hero's robotCollision handler.
 */
using System;
using UnityEngine;

[Serializable]
public class collisionRobot : MonoBehaviour
{
	public virtual void OnTriggerEnter(Collider other)
	{
		GameObject hero = GameObject.Find("heros");
		hero.SendMessage("robotCollision", other);
	}
}
