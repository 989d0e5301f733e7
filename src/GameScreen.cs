/*
 * Runs the in-game HUD. Every frame it shows the completion percent and the one-based level. It
 * also shows the move hint until the ball is first moved, and the power-pill hint once, keeping
 * both flags in player prefs. Handlers for BallMoved and GotPowerPill are added in Awake and
 * removed in OnDestroy, so they stop when the screen goes.
 */
using KWCore.Utils;
using KWGameplay;
using UnityEngine;
using UnityEngine.UI;

public class GameScreen : UI.Screen
{
    [SerializeField]
    private Text m_percent;

    [SerializeField]
    private Text m_levelText;

    [SerializeField]
    private GameObject m_moveTutorial;

    [SerializeField]
    private GameObject m_powerPillTutorial;

    private const string SEEN_TUTORIAL = "SEEN_TUTORIAL";

    const string SEEN_POWERPILL_TUTORIAL = "SEEN_POWERPILL_TUTORIAL";

    bool m_ballHasBeenMoved;

    private void Awake()
    {
        // The hint is only scheduled while the flag is unset; the flag is written by the
        // ball-moved handler, so quitting before moving shows the hint again next time.
        var seenTutorial = PlayerPrefsExtension.GetBool(SEEN_TUTORIAL, false);
        m_ballHasBeenMoved = false;
        if (!seenTutorial)
            StartCoroutine(StartTutorialAfterADelay());

        GameplayEvents.BallMoved += GameplayEvents_BallHasBeenMoved;
        GameplayEvents.GotPowerPill += GameplayEvents_GotPowerPill;
    }

    private void OnDestroy()
    {
        GameplayEvents.BallMoved -= GameplayEvents_BallHasBeenMoved;
        GameplayEvents.GotPowerPill -= GameplayEvents_GotPowerPill;
    }

    System.Collections.IEnumerator StartTutorialAfterADelay()
    {
        yield return new WaitForSeconds(0.5f);
        // If the ball moved during the half-second wait, the hint never appears.
        if (!m_ballHasBeenMoved)
            m_moveTutorial.SetActive(true);
    }

    private void Update()
    {
        var percent = GameManager.Instance.PercentComplete();
        // Rounds the fraction to two decimals, then scales it to percent, e.g. 0.4567 becomes 0.46
        // and shows as 46%.
        var roundedPercent = (Mathf.Round(percent * 100.0f) / 100.0f) * 100.0f;
        m_percent.text = roundedPercent.ToString() + "%";
        // The stored level is zero-based, so level 0 shows as LEVEL: 1.
        m_levelText.text = "LEVEL: " + (GameProgressManager.Level + 1).ToString();
    }

    private void GameplayEvents_BallHasBeenMoved()
    {
        m_ballHasBeenMoved = true;
        PlayerPrefsExtension.SetBool(SEEN_TUTORIAL, true);
        m_moveTutorial.SetActive(false);
    }

    void GameplayEvents_GotPowerPill()
    {
        bool powerPillSeen = PlayerPrefsExtension.GetBool(SEEN_POWERPILL_TUTORIAL, false);

        if (!powerPillSeen)
        {
            // The flag is set before the hint runs, so later pills, in this session or a later
            // one, don't show it again.
            PlayerPrefsExtension.SetBool(SEEN_POWERPILL_TUTORIAL, true);
            StartCoroutine(PowerPillTutorial());
        }
    }

    System.Collections.IEnumerator PowerPillTutorial()
    {
        // The hint appears 0.3 s after the pill and hides 2.4 s later.
        yield return new WaitForSeconds(0.3f);
        m_powerPillTutorial.SetActive(true);
        yield return new WaitForSeconds(2.4f);
        m_powerPillTutorial.SetActive(false);
    }
}
