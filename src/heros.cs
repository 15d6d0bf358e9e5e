using System;
using UnityEngine;

[Serializable]
public class heros : MonoBehaviour
{
	// The robot's speed in the level; explosions drift with it.
	public Vector3 force;
	public bool invincible;
	// Plays the sound effects; the hero's own AudioSource plays its invincibility tune.
	public AudioSource sfx;
	
	public virtual void putPause()
	{
		Time.timeScale = 0f;
	}
	
	public virtual void pauseExterne(bool pause)
	{
		Time.timeScale = pause ? 0f : 1f;
	}
	
	public virtual void robotCollision(Collider other)
	{
		if (!this.invincible)
			this.force = Vector3.zero;
	}
	
	// "0" mutes and "1" unmutes, as switchSound stores them.
	public virtual void switchMusic(string actif)
	{
		this.audio.mute = actif == "0";
	}
	
	public virtual void switchSFX(string actif)
	{
		this.sfx.mute = actif == "0";
	}
}
