using UnityEngine;

/// <summary>
/// Plays the game's sounds. There is no audio device here: each sound is written to the log.
/// </summary>
public class SoundMgr
{
    public void PlaySe(Se.TYPE type)
    {
        if (type == Se.TYPE.NONE)
        {
            return;
        }
        Debug.Log("se " + type);
    }

    /// <summary>Loads a cue sheet of sounds for the scene that plays them.</summary>
    public void LoadSe(string cueSheetName)
    {
        Debug.Log("se sheet " + cueSheetName + " loaded");
    }

    public void UnloadSe(string cueSheetName)
    {
        Debug.Log("se sheet " + cueSheetName + " unloaded");
    }
}
