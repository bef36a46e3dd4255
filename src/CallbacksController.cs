/*
 * Adds coins to the saved cash by reading the stored total and writing back the sum.
 */
using UnityEngine;

public class CallbacksController : MonoBehaviour
{
    /// <summary>
    /// 把金币加到存档中的现金
    /// </summary>
    public static void AddCoinsNew(int coins)
    {
        PlayerPrefs.SetInt(Upgradepage.Earnedcash, PlayerPrefs.GetInt(Upgradepage.Earnedcash) + coins);
    }
}
