using UnityEngine;
using UnityEngine.UI;

namespace Mirelix
{
    /// <summary>
    /// The slot player: its coins are kept in PlayerPrefs and shown in coinsText.
    /// </summary>
    public class SlotPlayer : MonoBehaviour
    {
        public static SlotPlayer Instance;
        public Text coinsText;
        private string saveCoinsKey = "slot_coins";

        public int Coins
        {
            get { return PlayerPrefs.GetInt(saveCoinsKey, 0); }
        }

        private void Awake()
        {
            Instance = this;
            ShowCoins();
        }

        public void AddCoins(int count)
        {
            PlayerPrefs.SetInt(saveCoinsKey, Coins + count);
            ShowCoins();
        }

        private void ShowCoins()
        {
            coinsText.text = Coins.ToString();
        }
    }
}
