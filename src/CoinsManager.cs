/*
 * Stores the coin balance in PlayerPrefs under "Coins". AddCoins adds to the saved value, counting
 * from initialCoins when nothing is saved yet.
 */
using UnityEngine;

namespace SgLib
{
    public class CoinsManager : MonoBehaviour
    {
        public static CoinsManager Instance;
        public int initialCoins;

        void Awake()
        {
            Instance = this;
        }

        public void AddCoins(int amount)
        {
            PlayerPrefs.SetInt("Coins", PlayerPrefs.GetInt("Coins", initialCoins) + amount);
        }
    }
}
