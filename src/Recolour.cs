/*
 * Applies one palette colour, chosen by m_location, to the listed sprites, images, camera
 * backgrounds, texts and mesh materials. Particles are treated differently and get their start
 * colour from the palette's gradient. Colouring runs once in Awake, and again on each
 * background-colour event only when m_bg is set. The event subscription is removed in OnDestroy.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class Recolour : MonoBehaviour
{
    /// <summary>
    /// Per-renderer setting saying which shader colour property to write.
    /// </summary>
    [System.Serializable]
    private class MaterialRecolour
    {
        private MaterialRecolour(MeshRenderer mesh, string prop, bool defaultCol )
        {
            meshRender = mesh;
            propertyName = prop;
            defaultColour = defaultCol;
        }

        public MeshRenderer meshRender;
        public string propertyName;
        /// <summary>
        /// When true, or when propertyName is empty, the material's main colour is set instead of
        /// the named property.
        /// </summary>
        public bool defaultColour;
    }

    [SerializeField]private ProjectPaletteManager.Location m_location;
    [SerializeField]private List<SpriteRenderer> m_sprites;
    [SerializeField]private List<Image> m_images;
    [SerializeField]private List<UnityEngine.Camera> m_camera;
    [SerializeField]private List<Text> m_text;
    [SerializeField]private List<MaterialRecolour> m_matConfig;
    [SerializeField]private List<ParticleSystem> m_particles;
    /// <summary>
    /// Opts in to recolouring on the background-colour event. Without it, the object keeps the
    /// colour it got in Awake.
    /// </summary>
    [SerializeField]private bool m_bg;

    void Awake()
    {
        Colour();
        GameplayEvents.ChangeBackgroundColour += GameplayEvents_ChangeBackgroundColour;
    }

    void OnDestroy()
    {
        GameplayEvents.ChangeBackgroundColour -= GameplayEvents_ChangeBackgroundColour;
    }

    private void GameplayEvents_ChangeBackgroundColour()
    {
        if (m_bg)
        {
            Colour();
        }
    }

    void Colour()
    {
        // One lookup for the current level, shared by every target except particles.
        var col = ProjectPaletteManager.Instance.GetColourForLocation(m_location);

        foreach (var sprite in m_sprites)
        {
            sprite.color = col;
        }
        foreach (var image in m_images)
        {
            image.color = col;
        }
        foreach (var cam in m_camera)
        {
            cam.backgroundColor = col;
        }
        foreach (var text in m_text)
        {
            text.color = col;
        }
        foreach (var part in m_particles)
        {
            // Particles ignore m_location and take the current level's gradient as their start
            // colour.
            ProjectPalette palette = (ProjectPalette)ProjectPaletteManager.Instance.GetPaletteForLevel(KWGameplay.GameProgressManager.Level);
            ParticleSystem.MainModule main = part.main;
            main.startColor = palette.playerParticleGradient;
        }

        foreach(var mat in m_matConfig)
        {
            // Renderer.materials returns per-renderer material instances, so only this renderer
            // changes, not the shared material asset.
            foreach (var material in mat.meshRender.materials)
            {
                if (mat.defaultColour || string.IsNullOrEmpty(mat.propertyName))
                {
                    material.color = col;
                }
                else
                {
                    material.SetColor(mat.propertyName, col);
                }
            }
        }

    }

                               
}
