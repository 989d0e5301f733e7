/*
 * Asset holding one level's colours for the level, walls, paint, two UI roles, player shadow and
 * moving walls. It also holds a gradient that Recolour uses as the particle start colour.
 */
using KWGameplay;

[ UnityEngine.CreateAssetMenu ( fileName = "SimplePaletteData", menuName = "KWGameplay/Simple Palette Data" ,order  = 1) ]
public class ProjectPalette : SimplePaletteScriptable
{
    public UnityEngine.Color levelColour;
    public UnityEngine.Color wallsColour;
    public UnityEngine.Color paintColour;
    public UnityEngine.Color uiColour1;
    public UnityEngine.Color uiColour2;
    public UnityEngine.Color playerShadow;
    public UnityEngine.Color movingWalls;
    public UnityEngine.Gradient playerParticleGradient;
}
