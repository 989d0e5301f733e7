/*
 * Base for game screens. It holds the ScreenID returned by GetScreenID and a UI animator for
 * subclasses. By default, OnBackPressed and OnBlackClicked pop the top screen from ScreenManager,
 * and subclasses may override both.
 */
using UnityEngine;
using KWCore.Utils;
using ScreenID = GameScreenManager.ScreenID;


namespace UI
{
    public class Screen : MonoBehaviour
    {

        [SerializeField]
		private ScreenID m_screenID;

        [SerializeField]
		protected KWCore.UI.UIAnimator m_uiAnimator;

        public ScreenID GetScreenID()
        {
            return m_screenID;
        }

		public virtual void OnBackPressed()
		{
			ScreenManager.Instance.PopScreen();
		}
		public virtual void OnBlackClicked()
		{
			ScreenManager.Instance.PopScreen();
		}
    }
}
