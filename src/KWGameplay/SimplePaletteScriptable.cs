using UnityEngine;

namespace KWGameplay
{
    public class SimplePaletteScriptable : ScriptableObject
    {
    }
}
