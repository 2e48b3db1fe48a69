/*
 * Holds the sprites and wild-substitution setting for one slot icon as a serializable data object,
 * filled by either constructor, the shorter of which leaves the win prefab null.
 */
using UnityEngine;

namespace Mirelix
{
    [System.Serializable]
    public class SlotIcon
    {
       public Sprite iconSprite;
       public Sprite addIconSprite;
       private GameObject winPrefab;
       public bool useWildSubstitute = true;

        /// <summary>
        /// The field initializer still runs here, so useWildSubstitute stays true.
        /// </summary>
        public SlotIcon(Sprite iconSprite, Sprite addIconSprite)
        {
            this.iconSprite = iconSprite;
            this.addIconSprite = addIconSprite;
        }

        public SlotIcon(Sprite iconSprite, Sprite addIconSprite, GameObject winPrefab, bool useWildSubstitute)
        {
            this.iconSprite = iconSprite;
            this.addIconSprite = addIconSprite;
            this.winPrefab = winPrefab;
            this.useWildSubstitute = useWildSubstitute;
        }
    } 
}
