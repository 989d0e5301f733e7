/*
 * Three seconds after this screen wakes, it returns to the gameplay screen, advances the level,
 * raises the background-colour event and resets the game.
 */
using KWGameplay;
using UnityEngine;

public class LevelCompleteScreen : UI.Screen
{
    private void Awake()
    {
        StartCoroutine(ResetGame());
    }

    System.Collections.IEnumerator ResetGame()
    {
        yield return new WaitForSeconds(3f);
        GameScreenManager.ReplaceScreen(GameScreenManager.ScreenID.GAMEPLAY_SCREEN, false);
        GameManager.Instance.MoveToNextLevel();
        GameplayEvents.SendChangeBackgroundColour();
        GameManager.Instance.Reset();
    }
}
