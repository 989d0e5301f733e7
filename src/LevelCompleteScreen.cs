using KWGameplay;
using UnityEngine;

public class LevelCompleteScreen : UI.Screen
{
    private void Awake()
    {
        StartCoroutine(ResetGame());
        // Raised as soon as the screen appears, before the level advances.
        GameplayEvents.SendChangeBackgroundColour();
    }

    System.Collections.IEnumerator ResetGame()
    {
        yield return new WaitForSeconds(3f);
        GameScreenManager.ReplaceScreen(GameScreenManager.ScreenID.GAMEPLAY_SCREEN, false);
        // The next level is selected before Reset runs.
        KWCore.Utils.MonoSingleton<GameManager>.Instance.MoveToNextLevel();
        KWCore.Utils.MonoSingleton<GameManager>.Instance.Reset();
    }
}
