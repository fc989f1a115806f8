/*
 * Menu button handlers that load scenes by name through LevelLoader, toggle mute on SoundManager,
 * open help and quit the application.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class MainMenuNavigation : MonoBehaviour
{
    public GameObject helpPrefab;
    public PhaseFade fadeWall;

    /// <summary>
    /// This is a coroutine, so calling it without StartCoroutine does nothing. The one-second wait
    /// gives the fade wall time before MainScene loads.
    /// </summary>
    public IEnumerator Play()
    {
        SoundManager.instance.menuFading = true;
        AnalyticsCall.Play("startriad");
        fadeWall.Fade(1f);
        yield return new WaitForSeconds(1);
        LevelLoader.LoadLevel("MainScene");
    }

    /// <summary>
    /// Each call spawns a new copy of the prefab, while LocalHelp only activates the referenced
    /// object.
    /// </summary>
    public void Help()
    {
        Instantiate(helpPrefab);
    }

    public void LocalHelp()
    {
        helpPrefab.SetActive(true);
    }

    public void Sound()
    {
        if (SoundManager.instance.isMuted)
        {
            SoundManager.instance.UnmuteSound();
        }
        else
        {
            SoundManager.instance.MuteSound();
        }
    }

    public void BackToMenu()
    {
        LevelLoader.LoadLevel("MainMenu");
    }

    public void HighScore()
    {
       LevelLoader.LoadLevel("Ranking");
    }

    public void Exit()
    {

        Application.Quit();
    }
	
}
