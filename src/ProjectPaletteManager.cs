/*
 * Turns a Location into a colour from the palette picked for the current level. The palette is
 * looked up again on each call, so callers such as Recolour get the new level's colours the next
 * time they ask after the level changes.
 */
using UnityEngine;
using KWCore.Utils;
using KWGameplay;

public class ProjectPaletteManager : SimplePaletteManager
{
    public enum Location
    {
        NONE,
        LEVEL_COLOUR,
        PAINT_COLOUR,
        UI_COLOUR_1,
        UI_COLOUR_2,
        PLAYER_SHADOW,
        MOVING_WALLS,
        WALLS_COLOUR,
    }



    /// <summary>
    /// Singleton access, taken from the base class's typed instance lookup.
    /// </summary>
    public static ProjectPaletteManager Instance
    {
        get
        {
            return GetTypedInstance<ProjectPaletteManager>();
        }
    }

    public UnityEngine.Color GetColourForLocation(Location loc)
    {
        var currLevel = KWGameplay.GameProgressManager.Level;

        // The level palettes must be ProjectPalette assets, or this cast throws
        // InvalidCastException.
        ProjectPalette palette = (ProjectPalette)GetPaletteForLevel(currLevel);

        switch( loc )
        {
            case Location.LEVEL_COLOUR:
                return palette.levelColour;
            case Location.PAINT_COLOUR:
                return palette.paintColour;
            case Location.UI_COLOUR_1:
                return palette.uiColour1;
            case Location.UI_COLOUR_2:
                return palette.uiColour2;
            case Location.PLAYER_SHADOW:
                return palette.playerShadow;
            case Location.MOVING_WALLS:
                return palette.movingWalls;
            case Location.WALLS_COLOUR:
                return palette.wallsColour;
        }

        // NONE, or any value without a case, falls through to red.
        return Color.red;

    }

}
