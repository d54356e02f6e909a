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
        // A level plays its own LevelMusic clip; a scene that is not in the level list, or a
        // level without a clip, plays LevelSelect.
        levelIndex = System.Array.IndexOf(GameManager.instance.levelNames, Application.loadedLevelName);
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
