/*
 * Syncs the menu's sound and music icons and mute state with PlayerPrefs at scene start. It also
 * forwards menu buttons to quit, level loading, the audio toggles and leaderboards.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class Additionally : MonoBehaviour
{
    private string _subject = "New Game!";
    private string _bundleID = "com.pelnelix.ChopSmashAndHit";
    string _body;

    public Image SoundImage;
    public Image MusicImage;

    void Start()
    {
        _body = " " + _bundleID;

        // Follows AudioManagerBuilding's convention: 0 is audible, 1 is muted, and the icon shows
        // while muted. Other stored values leave both untouched. AudioManagerBuilding.Instance
        // must already exist.
        if (PlayerPrefs.GetInt("Sounds") == 0)
        {
            AudioManagerBuilding.Instance.SoundSource.mute = false;
            SoundImage.enabled = false;
        }
        if (PlayerPrefs.GetInt("Sounds") == 1)
        {
            AudioManagerBuilding.Instance.SoundSource.mute = true;
            SoundImage.enabled = true;
        }
        if (PlayerPrefs.GetInt("Music") == 0)
        {
            AudioManagerBuilding.Instance.MusicSource.mute = false;
            MusicImage.enabled = false;
        }
        if (PlayerPrefs.GetInt("Music") == 1)
        {
            AudioManagerBuilding.Instance.MusicSource.mute = true;
            MusicImage.enabled = true;
        }
    }

    public void Exit()
    {
        Application.Quit();
    }

    public void LoadLevel()
    {
        // The zero-based scroll page maps to a one-based scene name, so page 0 loads
        // "Building_Level_1".
        SceneManager.LoadSceneAsync("Building_Level_" + (ScrollSnapRect.CurrentPage + 1));
    }

    public void SoundButton()
    {
        AudioManagerBuilding.Instance.Sound(SoundImage);
    }

    public void MusicButton()
    {
        AudioManagerBuilding.Instance.Music(MusicImage);
    }



    public void LeaderboardButton(int leaderbordID)
    {
        ServicesManager.Instance.ShowLeaderboard(leaderbordID);
    }
}
