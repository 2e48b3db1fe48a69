using UnityEngine;
using UnityEngine.UI;

namespace Mirelix
{
    /// <summary>
    /// The level-XP popup's text, filled by SlotGuiController.ShowLevelXP.
    /// </summary>
    public class LevelXPController : MonoBehaviour
    {
        public Text XPValue;
    }
}
