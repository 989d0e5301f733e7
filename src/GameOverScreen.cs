/*
 * Waits three seconds after this screen wakes, then switches to the start screen and resets the
 * game.
 */
using UnityEngine;

public class GameOverScreen : UI.Screen
{

    private void Awake()
    {
        StartCoroutine(ResetGame());
    }

    System.Collections.IEnumerator ResetGame()
    {
        yield return new WaitForSeconds(3f);
        GameScreenManager.ReplaceScreen(GameScreenManager.ScreenID.START_SCREEN, false);
        GameManager.Instance.Reset();
    }
}
