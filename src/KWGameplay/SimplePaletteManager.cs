using System.Collections.Generic;
using KWCore.Utils;
using UnityEngine;

namespace KWGameplay
{
    public class SimplePaletteManager : MonoSingleton<SimplePaletteManager>
    {
        [SerializeField]
        private List<SimplePaletteScriptable> m_palettes;

        /// <summary>
        /// Levels cycle through the palettes.
        /// </summary>
        public SimplePaletteScriptable GetPaletteForLevel(int level)
        {
            return m_palettes[level % m_palettes.Count];
        }

        protected static T GetTypedInstance<T>() where T : SimplePaletteManager
        {
            return Instance as T;
        }
    }
}
