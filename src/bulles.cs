/*
 * Pushes this object's live particles sideways by setting each one's x velocity to the given value
 * and keeping y and z.
 */
using System;
using UnityEngine;

[Serializable]
public class bulles : MonoBehaviour
{
	public ParticleSystem wind;
	public ParticleSystem.Particle[] array;
	
	public virtual void windFunction(float value1)
	{
		this.wind = this.particleSystem;
		this.array = new ParticleSystem.Particle[this.wind.particleCount];
		// GetParticles returns how many particles were copied, and SetParticles writes back that
		// many.
		int maxParticles = this.wind.GetParticles(this.array);
		print(this.wind.particleCount);
		for (int index = 0; index < this.array.Length; ++index)
		{
			this.array[index].velocity = new Vector3(value1, this.array[index].velocity.y, this.array[index].velocity.z);
		}
		this.wind.SetParticles(this.array, maxParticles);
	}
}
