using UnityEngine;

namespace KWGameplay
{
    public static class GameProgressManager
    {
        private const string LEVEL = "LEVEL";

        /// <summary>
        /// The player's level, zero-based, kept in PlayerPrefs.
        /// </summary>
        public static int Level
        {
            get { return PlayerPrefs.GetInt(LEVEL, 0); }
            set { PlayerPrefs.SetInt(LEVEL, value); }
        }
    }
}
