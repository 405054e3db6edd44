/*
 * Creates a pool of 23 audio sources on this object at start and loads one clip into each, at a
 * fixed index. Static methods then play, stop or query a source by that index. Indices 0 and 22
 * hold looping music, and the other indices hold effects. Every play and stop method does nothing
 * while the sfxOff preference is 1, and source 0 starts only when musicOn is 1. Each frame, the
 * music volume is lowered while certain effect sources are playing. Start must run before any
 * static method is called, because they all read the shared array that Start fills.
 */
using UnityEngine;

public class AudioManager : MonoBehaviour {
	/// <summary>
	/// Shared by all the static methods and filled in Start, so it is null until then.
	/// </summary>
	static AudioSource[] audioSources;
	/// <summary>
	/// These are the base volumes for sources 0 and 22, and QuietMusic scales from them every
	/// frame.
	/// </summary>
	static float musicVolume;
	static float musicVolume2;

	// Use this for initialization
	void Start () {
		musicVolume = 0.3f;
		musicVolume2 = 0.38f;
		// GetComponents below returns every AudioSource on this object, so the index-to-clip
		// mapping assumes that these 23 are the only sources on it.
		for(int i = 0; i < 23; i++)
		{
			AudioSource newAudio = gameObject.AddComponent<AudioSource>();
			// Stops the new sources from starting on their own.
			newAudio.playOnAwake = false;
		}
		audioSources = GetComponents<AudioSource>();
		audioSources[0].clip = (AudioClip) Resources.Load("music1");
		audioSources[1].clip = (AudioClip) Resources.Load("hop1");
		audioSources[2].clip = (AudioClip) Resources.Load("hop2");
		audioSources[3].clip = (AudioClip) Resources.Load("hop3");
		audioSources[4].clip = (AudioClip) Resources.Load("hop4");
		audioSources[5].clip = (AudioClip) Resources.Load("die1");
		audioSources[6].clip = (AudioClip) Resources.Load("die2");
		audioSources[7].clip = (AudioClip) Resources.Load("die3");
		audioSources[8].clip = (AudioClip) Resources.Load("crack1");
		audioSources[9].clip = (AudioClip) Resources.Load("thump1");
		audioSources[10].clip = (AudioClip) Resources.Load("bell");
		audioSources[11].clip = (AudioClip) Resources.Load("hoprelease");
		audioSources[12].clip = (AudioClip) Resources.Load("applause1");
		audioSources[13].clip = (AudioClip) Resources.Load("applause2");
		audioSources[14].clip = (AudioClip) Resources.Load("applause3");
		audioSources[15].clip = (AudioClip) Resources.Load("applause4");
		audioSources[16].clip = (AudioClip) Resources.Load("yay1");
		audioSources[17].clip = (AudioClip) Resources.Load("yay2");
		audioSources[18].clip = (AudioClip) Resources.Load("yay3");
		audioSources[19].clip = (AudioClip) Resources.Load("bell3");
		audioSources[20].clip = (AudioClip) Resources.Load("applause5");
		audioSources[21].clip = (AudioClip) Resources.Load("applause6");
		audioSources[22].clip = (AudioClip) Resources.Load("music2");
		// On a first run, when playedBefore is not 1, music defaults to on.
		if(PlayerPrefs.GetInt("playedBefore") != 1){
			PlayerPrefs.SetInt("musicOn", 1);
		}
		if(PlayerPrefs.GetInt("musicOn") == 1){
			audioSources[0].Play();
		}
		// Source 22 gets its volume and looping here but is not started in this method.
		audioSources[0].volume = musicVolume;
		audioSources[0].loop = true;
		audioSources[22].volume = musicVolume2;
		audioSources[22].loop = true;
	}
	
	/// <summary>
	/// Flips the musicOn preference and pauses or plays source 0 to match, so the setting and the
	/// playback stay in step.
	/// </summary>
	public static void toggleMusic(){
		if(PlayerPrefs.GetInt("musicOn") == 1){
			PlayerPrefs.SetInt("musicOn",0);
			audioSources[0].Pause();
		}else{
			PlayerPrefs.SetInt("musicOn",1);
			audioSources[0].Play();
		}
	}
	
    public static void PlaySound(int soundId)
    {
        // Resets the pitch to 1 because the random-pitch methods leave their last pitch on the
        // same shared source.
        if (PlayerPrefs.GetInt("sfxOff") != 1)
        {
            audioSources[soundId].pitch = 1.0f;
			audioSources[soundId].Play();
        }
    }
	
	public static bool IsPlaying(int soundId)
    {
        return audioSources[soundId].isPlaying;
    }
	
    public static void PlaySoundWithVolume (int soundId, float vol)
    {
        if(PlayerPrefs.GetInt("sfxOff") != 1)
        {
			// The new volume stays on the source after this call, and PlaySound does not reset it.
			audioSources[soundId].volume = vol;
            audioSources[soundId].pitch = 1.0f;
			audioSources[soundId].Play();
        }
    }

    public static void PlayAnnouncerSound(int soundId)
    {
        if (PlayerPrefs.GetInt("sfxOff") != 1)
        {
            audioSources[soundId].volume = 2.0f;
            audioSources[soundId].pitch = 1.0f;
            audioSources[soundId].Play();
        }
    }

	public static void PlaySoundDelayed(int soundId, float sec)
    {
        if(PlayerPrefs.GetInt("sfxOff") != 1)
        {
            audioSources[soundId].pitch = 1.0f;
			// Play takes its delay in samples, so sec*44100 converts seconds at 44.1 kHz; for
			// example, 0.5 s becomes 22050 samples.
			audioSources[soundId].Play((ulong)(sec*44100));
        }
    }
	
	public static void PlaySoundDelayedRandomPitch(int soundId, float sec, float randomAmount)
	{
		if(PlayerPrefs.GetInt("sfxOff") != 1){
			// Pitch is drawn from 1-randomAmount to 1+randomAmount, so a randomAmount of 0.1 gives
			// a pitch between 0.9 and 1.1.
			audioSources[soundId].pitch = Random.Range(1-randomAmount, 1+randomAmount);
			audioSources[soundId].Play((ulong)(sec*44100));
		}
	}
	
	public static void StopSound(int soundId)
	{
		if(PlayerPrefs.GetInt("sfxOff") != 1){
			audioSources[soundId].Stop();
		}
	}
	
	public static void PlaySoundWithPitch(int soundId, float pitchAmount)
	{
		if(PlayerPrefs.GetInt("sfxOff") != 1){
			audioSources[soundId].pitch = pitchAmount;
			audioSources[soundId].Play();
		}
	}
	
	public static void PlaySoundRandomPitch(int soundId, float randomAmount)
	{
		if(PlayerPrefs.GetInt("sfxOff") != 1){
			audioSources[soundId].pitch = Random.Range(1-randomAmount, 1+randomAmount);
			audioSources[soundId].Play();
		}
	}
	
	/// <summary>
	/// The integer Random.Range excludes its upper bound, so rand is 1 to 4, the hop clips. The
	/// loop redraws while the picked source is busy. If all four are busy it stops looking and
	/// restarts the last source it drew.
	/// </summary>
	public static void PlaySoundVoice()
	{
		if(PlayerPrefs.GetInt("sfxOff") != 1){
			int rand = Random.Range(1,5);
			while(audioSources[rand].isPlaying){
				rand = Random.Range(1,5);
				if(audioSources[1].isPlaying && audioSources[2].isPlaying &&
					audioSources[3].isPlaying && audioSources[4].isPlaying) break;
			}
			audioSources[rand].pitch = Random.Range(0.9f, 1.1f);
			audioSources[rand].Play();
		}
	}
	
	public static void PlaySoundVoiceDelayed(int soundId, float sec)
	{
		if(PlayerPrefs.GetInt("sfxOff") != 1){
			audioSources[soundId].pitch = Random.Range(0.9f, 1.1f);
			audioSources[soundId].Play((ulong)(sec*44100));
		}
	}
	
	public static void PlaySoundRandomPitchWithVolume(int soundId, float randomAmount, float vol)
	{
		if(PlayerPrefs.GetInt("sfxOff") != 1){
			audioSources[soundId].volume = vol;
			audioSources[soundId].pitch = Random.Range(1-randomAmount, 1+randomAmount);
			audioSources[soundId].Play();
		}
	}
	
	/// <summary>
	/// Does the same work as PlaySoundRandomPitch; the music lowering happens separately in
	/// QuietMusic each frame.
	/// </summary>
	public static void PlaySoundRandomPitchQuietMusic(int soundId, float randomAmount)
	{
		if(PlayerPrefs.GetInt("sfxOff") != 1){
			audioSources[soundId].pitch = Random.Range(1-randomAmount, 1+randomAmount);
			audioSources[soundId].Play();
		}
	}
	
	public static void PlaySoundRandomPitchRandomVolume(int soundId, float randomAmount, float randomAmount2)
	{
		if(PlayerPrefs.GetInt("sfxOff") != 1){
			audioSources[soundId].pitch = Random.Range(1-randomAmount, 1+randomAmount);
			// Volume is drawn from 1-randomAmount2 to 1+randomAmount2, and it stays on the source
			// for later calls.
			audioSources[soundId].volume = Random.Range(1-randomAmount2, 1+randomAmount2);
			audioSources[soundId].Play();
		}
	}
	
	/// <summary>
	/// Lowers both music sources to 70% while any of sources 12–15 or 17–21 is playing, or to 40%
	/// when only source 16 is, and otherwise restores the base volume. For example, 0.3 becomes
	/// 0.21 or 0.12. While sfxOff is 1, the volumes stay at whatever was last set.
	/// </summary>
	void QuietMusic(){
		if(PlayerPrefs.GetInt("sfxOff") != 1){
			if(audioSources[12].isPlaying || audioSources[13].isPlaying || audioSources[14].isPlaying || audioSources[15].isPlaying
				|| audioSources[17].isPlaying || audioSources[18].isPlaying || audioSources[19].isPlaying || audioSources[20].isPlaying || audioSources[21].isPlaying){
				audioSources[0].volume = (musicVolume*70)/100;
				audioSources[22].volume = (musicVolume2*70)/100;
			}else if(audioSources[16].isPlaying){
				audioSources[0].volume = (musicVolume*40)/100;
				audioSources[22].volume = (musicVolume2*40)/100;
			}else{
				audioSources[0].volume = musicVolume;
				audioSources[22].volume = musicVolume2;
			}
		}
	}
	
	// Update is called once per frame
	void Update () {
		// Running this every frame restores the music volume as soon as the effect ends.
		QuietMusic();
	}
}
