public class GameScreenManager : ScreenManager
{
    public enum ScreenID
    {
        START_SCREEN,
        GAMEPLAY_SCREEN,
        LEVEL_COMPLETE_SCREEN,
        GAME_OVER_SCREEN,
        LEVEL_SELECT_SCREEN,
    }

    /// <summary>
    /// Opens the screen with this id: over the top screen when keepCurrent, else in its place.
    /// </summary>
    public static void ReplaceScreen(ScreenID id, bool keepCurrent)
    {
        if (!keepCurrent)
        {
            Instance.PopScreen();
        }
        Instance.OpenScreen(id);
    }
}
