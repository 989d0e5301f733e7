using UnityEngine;

namespace KWCore.UI
{
    public class UIAnimator : MonoBehaviour
    {
    }
}
