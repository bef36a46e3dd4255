/*
 * Holds the save-key names that every screen shares and shows the saved cash. On wake it also
 * seeds the gun-unlock strings, so the first gun of each kind starts unlocked.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 升级页面: 显示现金; 存档键名都放在这里
/// </summary>
public class Upgradepage : MonoBehaviour
{
    /// <summary>
    /// These are static, so other classes and tests read and write the same save entries without
    /// needing an instance.
    /// </summary>
    public static string Earnedcash = "Earnedcash";
    public static string Knifesavailable = "Knifesavailable";
    public static string Bombsavailable = "Bombsavailable";
    public static string Medikitavailable = "Medikitavailable";
    public static string Snippergunsunlocked = "Snippergunsunlocked";
    public static string Assaultgunsunlocked = "Assaultgunsunlocked";

    public static Upgradepage Mee;
    public Text Cashtext;

    void Awake()
    {
        Mee = this;
        //每把枪一位, '1' 表示已解锁, 第一把默认解锁
        if (PlayerPrefs.GetString(Snippergunsunlocked) == "")
        {
            // Seeds only when nothing is stored, so saved unlock progress is never overwritten.
            PlayerPrefs.SetString(Snippergunsunlocked, "100");
        }
        if (PlayerPrefs.GetString(Assaultgunsunlocked) == "")
        {
            PlayerPrefs.SetString(Assaultgunsunlocked, "100");
        }
    }

    /// <summary>
    /// 显示存档中的现金
    /// </summary>
    public void Checkcash()
    {
        Cashtext.text = PlayerPrefs.GetInt(Earnedcash).ToString();
    }
}
