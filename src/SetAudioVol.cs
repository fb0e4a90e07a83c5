using UnityEngine;

/// <summary>
/// Scales the source's starting volume by the music or sound setting every frame.
/// </summary>
public class SetAudioVol : MonoBehaviour {
    public bool isMusic =   true;

    float def_vol;
	// Use this for initialization
	void Awake () {
        def_vol = audio.volume;
        // Starting volume is kept so repeated scaling never compounds.
        if(audio)audio.volume =	def_vol *(isMusic?MMusic.volume : MSound.volume);
	}
	
	// Update is called once per frame
	void Update () {
        audio.volume = def_vol *(isMusic?MMusic.volume : MSound.volume);

	}
}
