using UnityEngine;

public class MusicPlayerScript : MonoBehaviour
{
    public AudioSource musicPlayer;
    public AudioClip[] LevelMusic;
    public AudioClip LevelSelect;
    private int levelIndex;
    private bool playing = true;
    private bool paused;
    // Use this for initialization
    void Start()
    {
        musicPlayer = gameObject.audio;
        // levelIndex is never assigned here, so it stays 0 and the first LevelMusic clip is used
        // when one exists; otherwise LevelSelect plays.
        if (levelIndex > -1 && levelIndex < LevelMusic.Length)
        {
            musicPlayer.clip = LevelMusic[levelIndex];
        }
        else
        {
            musicPlayer.clip = this.LevelSelect;
        }
         
        // panLevel 0 makes the music fully 2D, so it does not fade with distance.
        musicPlayer.panLevel = 0.0f;
        musicPlayer.volume = 0.5f;
        musicPlayer.loop = true;
        musicPlayer.Play();
    }

    // Update is called once per frame
    void Update()
    {
        // The music pauses while the game is paused (timeScale 0) and resumes once, when time runs
        // again.
        if(Time.timeScale == 0)
        {
            musicPlayer.Pause();
            paused = true;
        }
        else if (paused)
        {
            musicPlayer.Play();
            paused = false;
        }
    }


}
