using UnityEngine;
using System;

[Serializable]
public class scriptMusic : MonoBehaviour
{
    public virtual void Start()
    {
        // switchSound stores "0" for off, which mutes; a missing key reads as "", so music plays by default.
        int actif = PlayerPrefs.GetString("actif_music") == "0" ? 1 : 0 ;
        if (actif == 0)
        {
			gameObject.audio.mute = false;
		}else{
		
			gameObject.audio.mute = true;
		}

        // Kept alive across scene loads so the music does not restart.
        DontDestroyOnLoad(gameObject);
    }

}
