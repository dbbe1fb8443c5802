using UnityEngine;

using UnityEngine.SceneManagement;

/// <summary>
/// Keeps one background track playing across scenes, crossfading at fadeRate volume per second.
/// Short stings (indices 3 to 5) play over the top without becoming the current song.
/// </summary>
public class MusicManager : MonoBehaviour {

    [SerializeField]
    AudioSource[] songs;


    player_manager PM;

    int currentSong;

    int fadeOutSong; //will fade down to 0 and stop
    int fadeInSong; //will fade up to 80%

    float fadeRate;
    bool fadeOut;
    bool fadeIn;
    

    void Start()
    {
        DontDestroyOnLoad(gameObject);
        ChangeSongs("TitleScreen");
        fadeRate = 4; //higher = faster fade, lower slower
    }

    void Update()
    {
        if (PM == null)
        {
            if (SceneManager.GetActiveScene().name != "menu")
            {
                PM = GameObject.Find("PLAYER_MANAGER").GetComponent<player_manager>();
            }
        }

        if (fadeOut)
        {
            songs[fadeOutSong].volume -= Time.deltaTime * fadeRate;
            if(songs[fadeOutSong].volume <= 0)
            {
                fadeOut = false;
            }
        }

        if (fadeIn)
        {
            // Fade-in waits until the fade-out has finished, so the two tracks never rise and fall
            // together.
            if (!fadeOut)
            {
                songs[fadeInSong].volume += Time.deltaTime * fadeRate;
                // Fade-in stops at a volume of 0.8.
                if (songs[fadeInSong].volume >= 0.8f)
                {
                    fadeIn = false;
                }
            }
        }
    }

    //uses the AudioSource.Pause/UnPause API to pause or play the current song
    public void PauseCurrentSong(bool pause)
    {
        if (pause)
        {
            songs[currentSong].Pause();
        }
        else
        {
            songs[currentSong].UnPause();
        }
    }

    //Changes the songs based on the name given, betweeen title screen, pregame, game, and pause
    public void ChangeSongs(string songName)
    {
        bool miscellaneous = false;
        switch (songName)
        {
            case "TitleScreen":
                currentSong = 0;
                break;

            case "Pregame":
                fadeOutSong = currentSong;
                fadeOut = true;
                currentSong = 1; //pregame music
                break;

            case "Pause":
                fadeOutSong = currentSong;
                fadeOut = true;
                // Pause only fades the track out. Resuming goes through another ChangeSongs call
                // that restarts the fade-in.
                miscellaneous = true; //not going to adjust currentSong because when we unpause we want the same song
                break;

            case "Game":
                fadeOutSong = currentSong;
                fadeOut = true;
                currentSong = 2; //game music
                // Needs PM, which is only found after leaving the menu scene. The track starts
                // offset by the time already used, minus 0.2 s; for example, 45 s of time left
                // starts it at 14.8 s.
                if (PM.GetCurrentRunner().R_GetTime() < 60)
                {
                    songs[currentSong].time = (60- PM.GetCurrentRunner().R_GetTime()) - 0.2f;
                }
                else
                {
                    songs[currentSong].time = 0f;
                }
                break;

            case "Success":
                fadeOutSong = currentSong;
                fadeOut = true;
                songs[3].Play();
                miscellaneous = true;
                break;

            case "FailDeath":
                fadeOutSong = currentSong;
                fadeOut = true;
                songs[4].Play();
                miscellaneous = true;
                break;

            case "FailTime":
                fadeOutSong = currentSong;
                fadeOut = true;
                songs[5].Play();
                miscellaneous = true;
                break;
        }

        // Only real track changes reset the volume and fade the new song in from 0.
        if (!miscellaneous) //if we're not just playing a victory/failure/other sting, do stuff starting here
        {
            songs[currentSong].volume = 0; //reset the currently played songs volume to 0
            fadeInSong = currentSong; //fadeIn is set to the currently playing song
            fadeIn = true;

            songs[currentSong].Play(); //play whatever song the switch statement decided
        }
    }

    public void StopAll()
    {
        foreach (AudioSource song in songs)
        {
            song.Stop();
        }
    }

}
