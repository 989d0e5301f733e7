using System;

public static class GameplayEvents
{
    public static event Action BallMoved;
    public static event Action GotPowerPill;
    public static event Action ChangeBackgroundColour;
    public static event Action GameStarted;

    public static void SendBallMoved()
    {
        BallMoved?.Invoke();
    }

    public static void SendGotPowerPill()
    {
        GotPowerPill?.Invoke();
    }

    public static void SendChangeBackgroundColour()
    {
        ChangeBackgroundColour?.Invoke();
    }

    public static void SendGameStartedEvent()
    {
        GameStarted?.Invoke();
    }
}
