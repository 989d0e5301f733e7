/*
 * Asset listing, for each level, the difficulty of each of its chunks on a five-step scale from
 * easy to hard. Instances are made from the asset menu.
 */
using UnityEngine;

[CreateAssetMenu(fileName = "Scenario Difficulty Scriptable", menuName = "KWGameplay/Diffculty data", order = 1)]
public class ScenarioDifficulty : ScriptableObject
{
    public enum Difficulty
    {
        DIFFICULTY_EASY,
        DIFFICULTY_EASY_MEDIUM,
        DIFFICULTY_MEDIUM,
        DIFFICULTY_MEDIUM_HARD,
        DIFFICULTY_HARD
    }

    [System.Serializable]
    public struct LevelDifficulty
    {
        public Difficulty[] m_chunkDifficulties;
    }
    public LevelDifficulty[] Levels;
}
