using UnityEngine;

namespace Mirelix
{
    /// <summary>
    /// The slot scene's sound controller; callers only reach its Instance.
    /// </summary>
    public class SlotSoundController : MonoBehaviour
    {
        public static SlotSoundController Instance;

        private void Awake()
        {
            Instance = this;
        }
    }
}
