using System;
using UnityEngine;

[Serializable]
public class switchScriptsCamera : MonoBehaviour
{
	/// <summary>
	/// Receives "switchScripts" on the camera: false disables and true enables every other script
	/// on the camera's object.
	/// </summary>
	public virtual void switchScripts(bool actif)
	{
		foreach (MonoBehaviour script in this.GetComponents<MonoBehaviour>())
		{
			if (script != this)
				script.enabled = actif;
		}
	}
}
