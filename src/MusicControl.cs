/*
 * Central audio player driven through static fields. Other scripts request a sound effect by
 * writing a code to seCall, pick music with bgmCall, and set the mute, fade, pause and restart
 * flags. Update handles each request on its next frame, and LerpVolume keeps the fade timer for
 * the music.
 */
using UnityEngine;

public class MusicControl : MonoBehaviour {
	
    /// <summary>
    /// Mute, fade-out, pause and restart requests are all static, so any script can set them
    /// without holding a reference.
    /// </summary>
    public static bool bgmOFF;
    public static bool seOFF;
    public static bool audioLerpOFF;
    public static bool audioPause;
    public static bool audioReplay;
	
	public static int seCall; // 0-no_SE 1-click 2-hit 3-boom 4-rush 5-diamond 6-ice 7-skill 8-skill03 9-getplayer 10-startgame 11-laser
	public static int bgmCall;// 0-menu 1-game 2-gameover
    /// <summary>
    /// volumeTime runs from 0 to 1 and drives the fade. lerpOFFTemp remembers the last fade
    /// direction so that a change in direction can be detected.
    /// </summary>
    private float volumeTime;
    private bool lerpOFFTemp;
	
	public AudioSource bgmAudioSource;
	public AudioSource seAudioSource;
	public AudioClip mainBGM;
	public AudioClip gameBGM;
	public AudioClip gameOverBGM;
	private AudioClip clickSE;
	private AudioClip hitSE;
	private AudioClip boomSE;
	private AudioClip rushSE;
	private AudioClip diamondSE;
	private AudioClip iceSE;
	private AudioClip skillSE;
	private AudioClip skill03SE;
	private AudioClip getplayerSE;
	private AudioClip startgameSE;
	private AudioClip laserSE;
	
	void Start ()
	{
		clickSE = Resources.Load <AudioClip> ("SE/click");
		hitSE = Resources.Load <AudioClip> ("SE/hit");
		boomSE = Resources.Load <AudioClip> ("SE/boom");
		rushSE = Resources.Load <AudioClip> ("SE/rush");
		diamondSE = Resources.Load <AudioClip> ("SE/diamond");
		iceSE = Resources.Load <AudioClip> ("SE/ice");
		skillSE = Resources.Load <AudioClip> ("SE/skill");
		skill03SE = Resources.Load <AudioClip> ("SE/skill03");
		getplayerSE = Resources.Load <AudioClip> ("SE/getplayer");
		startgameSE = Resources.Load <AudioClip> ("SE/startgame");
		laserSE = Resources.Load <AudioClip> ("SE/laser");
	}
	
	void Update ()
	{
		// While seOFF is set, requests are neither played nor cleared, so the last one stays
		// pending until effects are turned back on.
		if (seCall != 0 && !seOFF)
		{
			if (seCall == 1)
				seAudioSource.PlayOneShot (clickSE);
			else if (seCall == 2)
				seAudioSource.PlayOneShot (hitSE);
			else if (seCall == 3)
				seAudioSource.PlayOneShot (boomSE);
			else if (seCall == 4)
				seAudioSource.PlayOneShot (rushSE);
			else if (seCall == 5)
				seAudioSource.PlayOneShot (diamondSE);
			else if (seCall == 6)
				seAudioSource.PlayOneShot (iceSE);
			else if (seCall == 7)
				seAudioSource.PlayOneShot (skillSE);
			else if (seCall == 8)
				seAudioSource.PlayOneShot (skill03SE);
			else if (seCall == 9)
				seAudioSource.PlayOneShot (getplayerSE);
			else if (seCall == 10)
				seAudioSource.PlayOneShot (startgameSE);
			else if (seCall == 11)
				seAudioSource.PlayOneShot (laserSE);
			
			// Clearing the code makes each request play once. An unknown code is cleared without
			// playing anything.
			seCall = 0;
		}
		
		if (!bgmOFF){
			// A bgmCall outside 0 to 2 matches no branch and keeps whatever clip is already
			// assigned.
			if (bgmCall == 0)
				bgmAudioSource.clip = mainBGM;
			else if (bgmCall == 1)
				bgmAudioSource.clip = gameBGM;
			else if (bgmCall == 2)
				bgmAudioSource.clip = gameOverBGM;
			
			// When fades are on, the volume goes 0 to 1 and fades in. When they are off, it goes 1
			// to 0 and fades out.
			if (!audioLerpOFF)
			{
                LerpVolume();
				bgmAudioSource.volume = Mathf.Lerp (0, 1, volumeTime);
			}
			else
			{
				LerpVolume();
				bgmAudioSource.volume = Mathf.Lerp (1, 0, volumeTime);
			}
			
			if (!bgmAudioSource.isPlaying)
                bgmAudioSource.Play();
            // Stopping here leaves the source idle. The isPlaying check on the next frame then
            // starts the clip again from the beginning, which gives the restart.
            if (audioReplay)
            {
                audioReplay = false;
                bgmAudioSource.Stop();
            }
		}
		else
			bgmAudioSource.clip = null;

		
        // Pause is applied every frame, even while music is off.
        if (audioPause)
            bgmAudioSource.Pause ();
		else
			bgmAudioSource.UnPause ();
	}
	
    /// <summary>
    /// Restarts the fade whenever audioLerpOFF flips, then advances it and caps it at 1. Example:
    /// half a second after a switch to fade-out, volumeTime is 0.5, so the volume is 0.5, and after
    /// one second it reaches 0.
    /// </summary>
    private void LerpVolume()
    {
        if (lerpOFFTemp != audioLerpOFF)
            volumeTime = 0;
        lerpOFFTemp = audioLerpOFF;
        volumeTime += RealTime.deltaTime;
        if (volumeTime >= 1)
            volumeTime = 1;
    }
}
