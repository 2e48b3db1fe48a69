using UnityEngine;

namespace Mirelix
{
    /// <summary>
    /// A popup window (main menu, settings, shop, level XP); GuiController.ShowPopUp opens a copy of its prefab.
    /// </summary>
    public class PopUpsController : MonoBehaviour
    {
    }
}
