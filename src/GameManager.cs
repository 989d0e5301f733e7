using System.Collections.Generic;
using KWCore.Utils;
using KWGameplay;
using UnityEngine;
using ScreenID = GameScreenManager.ScreenID;

/// <summary>
/// The level: columns x rows cells from (0, 0), and the paint on them.
/// </summary>
public class GameManager : MonoSingleton<GameManager>
{
    [SerializeField]
    private int m_columns;

    [SerializeField]
    private int m_rows;

    private readonly HashSet<(int, int)> m_painted = new HashSet<(int, int)>();

    public float PercentComplete()
    {
        return m_painted.Count / (float)(m_columns * m_rows);
    }

    /// <summary>
    /// Paints the cell at the position rounded to whole x and y, if inside; the last completes the level.
    /// </summary>
    public void Paint(Vector3 position)
    {
        var x = (int)Mathf.Round(position.x);
        var y = (int)Mathf.Round(position.y);
        if (x < 0 || y < 0 || x >= m_columns || y >= m_rows || !m_painted.Add((x, y)))
        {
            return;
        }
        if (m_painted.Count == m_columns * m_rows)
        {
            GameScreenManager.ReplaceScreen(ScreenID.LEVEL_COMPLETE_SCREEN, false);
        }
    }

    public void GameOver()
    {
        PlayerController.s_canMove = false;
        GameScreenManager.ReplaceScreen(ScreenID.GAME_OVER_SCREEN, false);
    }

    public void MoveToNextLevel()
    {
        GameProgressManager.Level = GameProgressManager.Level + 1;
    }

    public void Reset()
    {
        m_painted.Clear();
        FindObjectOfType<PlayerController>().MoveToStart();
    }
}
