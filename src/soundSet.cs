/*
 * Sound toggle: the first run stores sound as on, Start applies the saved setting, and each
 * release flips it. SoundState saves the value, swaps the button texture (0 for on, 1 for off) and
 * sets the global listener volume to 1 or 0.
 */
using UnityEngine;

public class soundSet : MonoBehaviour {
	
	public Texture[] setTexture;
	
	public bool soundOn = true;
	

	void Awake () {
	    // FirstPlay marks that the default has been written, so a muted setting survives restarts.
	    if(PlayerPrefs.GetInt("FirstPlay") != 1)
	    {
	        PlayerPrefs.SetInt("FirstPlay",1);
	        PlayerPrefs.SetInt("Sound",1);
	    }
	}
	
	void Start () {
	GetComponent<Renderer>().material.mainTexture = setTexture[0];
	    SoundState(PlayerPrefs.GetInt("Sound"));
	}
	
	void OnMouseUp(){
	
	    if(soundOn == false)
	    {
	        soundOn = true;
	        SoundState(1);
	    }else
	    {
	        soundOn = false;
	        SoundState(0);
	    }
	
	}
	
	void SoundState(int getState){
	    PlayerPrefs.SetInt("Sound",getState);
	    soundOn = getState == 1;
	    
	    if(getState == 1)
	    {
	        GetComponent<Renderer>().material.mainTexture = setTexture[0];
	        AudioListener.volume = 1;
	    }else
	    {
	        GetComponent<Renderer>().material.mainTexture = setTexture[1];
	        AudioListener.volume = 0;
	    }
	    
	}
}
