using UnityEngine;
using System.Collections;

public class BGMManager : MonoBehaviour {

	public static BGMManager instance;
	public AudioClip danceLoop;
	public AudioClip busted;
	public AudioClip mock;
	public AudioClip win;
	
	/// <summary>
	/// Built like VFXManager: the first instance becomes the static instance, and it survives scene
	/// loads; a copy that a scene brings again is destroyed.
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
	
	public void PlayDanceLoop(){
		PlayClip(danceLoop, true);
	}
	
	public void PlayBusted(){
		PlayClip(busted, false);
	}
	
	public void PlayMock(){
		PlayClip(mock, false);
	}
	
	public void PlayWin(){
		PlayClip(win, false);
	}
	
	public void StopMusic(){
		audio.Stop();
	}
	
	public void ContinueMusic(){
		audio.Play();
	}
	
	public void SetVolume(float volume){
		audio.volume = volume;
	}
	
	/// <summary>
	/// Music plays only while the music setting is on.
	/// </summary>
	void PlayClip(AudioClip clip, bool loop){
		if(PlayerPrefs.GetInt(GameData.PREFS_MUSIC_STATE,1)==1){
			audio.clip = clip;
			audio.loop = loop;
			audio.Play();
		}
	}
}
