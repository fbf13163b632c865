/*
 * Plays voices, the engine start and coin sounds through one persistent AudioSource, so each call
 * replaces the clip in use.
 */
using UnityEngine;
using System.Collections;

public class VFXManager : MonoBehaviour {

	public static VFXManager instance;
	public AudioClip jayVoice;
	public AudioClip kayVoice;
	public AudioClip engineStart;
	public AudioClip coin;
	
	/// <summary>
	/// Only the first instance becomes the static instance and survives scene loads; a copy that a
	/// scene brings again is destroyed.
	/// </summary>
	void Awake() {
	if (instance == null) {
			instance = this;

		}else if(instance != this){
			Destroy(gameObject);
			return;
		}
		DontDestroyOnLoad (this);
		
	}
	
	public void PlayJayVoice(){
		StartCoroutine(ReduceVolume(jayVoice));
	}
	
	public void PlayKayVoice(){
		StartCoroutine(ReduceVolume(kayVoice));
	}
	
	/// <summary>
	/// Stop and Play act on whichever clip was set last.
	/// </summary>
	public void StopSound(){
		audio.Stop();
	}
	
	public void ContinueSound(){
		audio.Play();
	}
	
	public void PlayEngineStart(){
		// Engine and coin sounds follow the music setting, not the sound setting.
		if(PlayerPrefs.GetInt(GameData.PREFS_MUSIC_STATE,1)==1){
			audio.clip = engineStart;
			audio.loop = false;
			audio.volume = 1.0f;
			audio.Play();
		}
	}
	
	public void PlayCoinSound(){
		if(PlayerPrefs.GetInt(GameData.PREFS_MUSIC_STATE,1)==1){
			audio.clip = coin;
			audio.loop = false;
			audio.volume = 1.0f;
			audio.Play();
		}
	}
	
	
	IEnumerator ReduceVolume(AudioClip voice){
		// Background music drops to 0.1 even when sound is off and goes back to 0.7 after 12.5 s;
		// when voices overlap, the earlier call restores it first.
		BGMManager.instance.SetVolume(0.1f);
		if(PlayerPrefs.GetInt(GameData.PREFS_SOUND_STATE,1)==1){
			audio.clip = voice;
			audio.loop = false;
			audio.volume = 1.0f;
			audio.Play();
		}
		yield return  new WaitForSeconds(12.5f);
		BGMManager.instance.SetVolume(0.7f);
	}
}
