/// <summary>
/// Screen subclass with no members of its own, using only the base behaviour.
/// </summary>
public class LevelSelectScreen : UI.Screen
{
}
