/*
 * Shows the one-based level. On the first mouse press it switches to the gameplay screen, lets the
 * player move and sends the game-started event.
 */
using UnityEngine;
using UnityEngine.UI;
using KWCore.Utils;
using KWGameplay;
using KWCore.UI;

public class StartScreen : UI.Screen
{
    const string ANIM_STARTSCREEN = "Startscreen";
    const string ANIM_DEFAULT = "Default";

    [SerializeField]
    Text m_levelText;

    [SerializeField]
    KWCore.UI.UIAnimator m_anim;

    private void Awake()
    {
        m_levelText.text = "LEVEL: " + (GameProgressManager.Level + 1).ToString();
    }

    private bool m_starting;

    void Update()
    {
        // m_starting makes the press act only once, even if this screen still updates for more
        // frames after ReplaceScreen.
        if (Input.GetMouseButtonDown(0) && !m_starting)
        {
            m_starting = true;
            GameScreenManager.ReplaceScreen(GameScreenManager.ScreenID.GAMEPLAY_SCREEN, false);
            PlayerController.s_canMove = true;
            GameplayEvents.SendGameStartedEvent();
        }
    }
}
