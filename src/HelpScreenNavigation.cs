/*
 * Pages through help images shown on one sprite, using currentScreen as an index into screenNames.
 * On the last page the next button is swapped for the play button, and stepping past either end
 * resets the index to zero and hides the panel.
 */
using UnityEngine;
using System.Collections.Generic;
using System;

public class HelpScreenNavigation : MonoBehaviour
{
    public tk2dSprite screen;
    public List<string> screenNames;
    [SerializeField]
    public int currentScreen;

    public GameObject advanceButton;
    public GameObject playButton;

    private void Start()
    {
        UpdateScreen();
    }

    private void InstructionBack()
    {
        --currentScreen;
        UpdateScreen();
        SoundManager.instance.PlaySfxByName("sfx_button", 0f);
    }

    private void InstructionNext()
    {
        ++currentScreen;
        UpdateScreen();
        SoundManager.instance.PlaySfxByName("sfx_button", 0f);
    }

    private void Close()
    {
        gameObject.SetActive(false);
        SoundManager.instance.PlaySfxByName("sfx_button", 0f);
    }

    private void UpdateScreen()
    {
        // Going back from page 0 to -1, or forward past the last page, lands here; with 3 names,
        // index 3 resets to 0, hides the panel and shows play.
        if (currentScreen < 0 || currentScreen >= screenNames.Count)
        {
            currentScreen = 0;
            gameObject.SetActive(false);
            playButton.SetActive(true);
            return;

        }
        else
        {
            screen.spriteId = screen.GetSpriteIdByName(screenNames[currentScreen]);
        }

        bool isEnd = currentScreen == screenNames.Count - 1;

        advanceButton.SetActive(!isEnd);
        playButton.SetActive(isEnd);
    }

	
}
