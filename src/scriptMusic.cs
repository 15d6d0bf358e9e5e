using UnityEngine;
using System;

[Serializable]
public class scriptMusic : MonoBehaviour
{
    public scriptMusic()
    {
    }

    public virtual void Start()
    {
        // Any nonzero value mutes; a missing key reads as 0, so music plays by default.
        int actif = PlayerPrefs.GetInt("musicMute") ;
        if (actif == 0)
        {
			gameObject.audio.mute = false;
		}else{
		
			gameObject.audio.mute = true;
		}

        // Kept alive across scene loads so the music does not restart.
        DontDestroyOnLoad(gameObject);
    }

    public virtual void Main()
    {
    }

}
