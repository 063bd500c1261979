/*
 * Handles main menu buttons: it toggles the options, fight and other panels, the music, and the
 * league badge for the player's win count. Scene changes go through SceneManager by build index.
 * Closing a panel, resetting the fighter or quitting saves the profile through the persistent
 * tracker.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class MainMenuScript : MonoBehaviour
{
    private GameTrackerScript gcInstance;

    public GameObject optionsPanel;

    public GameObject fightPanel;

    public GameObject modeSelectPanel;

    public GameObject bgmActive;

    public GameObject bgmInActive;

    public AudioSource sfxSource;
    public AudioSource sfxSource2;

    public AudioSource bgmSource;

    public GameObject minorLeague, majorLeague, worldLeague;
    // Start is called before the first frame update
    void Start()
    {
        gcInstance = GameTrackerScript.gcInstance;
    }

    public void OptionsPanel()
    {
        // With sfxSource assigned, opening options also mutes the music and freezes time with
        // timeScale 0, and closing restores both; without it, only the panel toggles.
        if (sfxSource != null)
        {
            sfxSource.PlayOneShot(sfxSource.clip);
            if (optionsPanel.activeInHierarchy)
            {
                optionsPanel.SetActive(false);
                bgmSource.volume = 1.0f;
                Time.timeScale = 1f;
            }
            else
            {
                bgmSource.volume = 0.0f;
                optionsPanel.SetActive(true);
                Time.timeScale = 0f;
            }
        }
        else 
        {
            if (optionsPanel.activeInHierarchy)
            {
                optionsPanel.SetActive(false);
            }
            else
            {
                optionsPanel.SetActive(true);
            }
        }
        
    }

    public void OpenPanel(GameObject panel)
    {
        // Closing a panel saves the profile so its changes persist; opening and closing play
        // different sounds.
        if (panel.activeInHierarchy)
        {
            panel.SetActive(false);
            if (sfxSource2 != null)
            {
                sfxSource2.PlayOneShot(sfxSource2.clip);
            }
            gcInstance.Save();
        }
        else
        {
            panel.SetActive(true);
            if (sfxSource != null)
            {
                sfxSource.PlayOneShot(sfxSource.clip);
            }
        }
        SetLeagueDisplay();
    }

    public void FightSelect()
    {
        if (fightPanel.activeInHierarchy)
        {
            fightPanel.SetActive(false);
        }
        else
        {
            fightPanel.SetActive(true);
        }
        SetLeagueDisplay();
    }

    // This function toggle the state of the background music
    public void BGMToggle(AudioSource audioSource)
    {
        // The icons follow whether the source is playing, and Pause keeps the position so Play
        // resumes from it.
        if (audioSource.isPlaying)
        {
            bgmActive.SetActive(false);
            bgmInActive.SetActive(true);
            audioSource.Pause();
        }
        else
        {
            bgmActive.SetActive(true);
            bgmInActive.SetActive(false);
            audioSource.Play();
        }
    }

    public void ResetFighter(GameObject succesPanel)
    {
        // Resets the shared profile in memory, then saves so the defaults replace the file.
        GameTrackerScript.playerFighter.Reset();
        succesPanel.SetActive(true);
        gcInstance.Save();
    }

    // This function changes the start a new fight using the scene manager
    public void StartFight(int fightIndex)
    {
        SceneManager.LoadScene(fightIndex);
    }

    public void Training()
    {
        SceneManager.LoadScene(2);
    }

    public void BackToMenu()
    {
        // Restores time first, because the options panel may have left timeScale at 0.
        Time.timeScale = 1.0f;
        SceneManager.LoadScene(0);
    }

    public void SetLeagueDisplay()
    {
        int wins = GameTrackerScript.playerFighter.numFightsWon;

        // Under 5 wins shows minor, 5 to 9 shows major, and 10 or more shows world; for example, 7
        // wins shows only the major badge.
        if(wins < 5)
        {
            minorLeague.SetActive(true);
            majorLeague.SetActive(false);
            worldLeague.SetActive(false);
        }
        else if (wins > 4 && wins < 10)
        {
            minorLeague.SetActive(false);
            majorLeague.SetActive(true);
            worldLeague.SetActive(false);
        }
        else if (wins > 9)
        {
            minorLeague.SetActive(false);
            majorLeague.SetActive(false);
            worldLeague.SetActive(true);
        }
    }

    // Directs the player to the Unity Privacy Policy
    public void ViewPrivacyPolicy()
    {
        // A fixed privacy policy page, opened in the system browser by OpenURL.
        string fullPath = "https://unity3d.com/legal/privacy-policy";

        Application.OpenURL(fullPath);
    }

    // For exits the build
    public void QuitGame()
    {
        // Saves before quitting so the latest profile reaches disk.
        GameTrackerScript.gcInstance.Save();
        Application.Quit();
    }
}
