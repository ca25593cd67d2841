/*
 * Holds the coin total, read once from the saved TotalCoins key.
 */
using UnityEngine;

public class MenuPage : MonoBehaviour
{
    public static float TotalCoins = PlayerPrefs.GetInt(gameEnum.TotalCoins);
}
