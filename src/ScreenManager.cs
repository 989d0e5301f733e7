using System.Collections.Generic;
using KWCore.Utils;
using UnityEngine;
using ScreenID = GameScreenManager.ScreenID;

/// <summary>
/// The open screens, top last, each made from the prefab with its id. The back key goes to the top one.
/// </summary>
public class ScreenManager : MonoSingleton<ScreenManager>
{
    [SerializeField]
    private List<UI.Screen> m_screenPrefabs;

    private readonly List<UI.Screen> m_openScreens = new List<UI.Screen>();

    public IReadOnlyList<UI.Screen> OpenScreens
    {
        get { return m_openScreens; }
    }

    public void OpenScreen(ScreenID id)
    {
        m_openScreens.Add(Instantiate(m_screenPrefabs.Find(screen => screen.GetScreenID() == id)));
    }

    /// <summary>
    /// Closes the top screen, so the one under it shows again.
    /// </summary>
    public void PopScreen()
    {
        if (m_openScreens.Count > 0)
        {
            var top = m_openScreens[m_openScreens.Count - 1];
            m_openScreens.Remove(top);
            Destroy(top.gameObject);
        }
    }

    private void Update()
    {
        if (Input.GetKeyDown(KeyCode.Escape) && m_openScreens.Count > 0)
        {
            m_openScreens[m_openScreens.Count - 1].OnBackPressed();
        }
    }
}
