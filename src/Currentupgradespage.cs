/*
 * Writes the saved knife, bomb and medikit counts into three labels on the upgrades screen. Reward
 * code refreshes them through the static instance after it changes those counts.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 当前升级页面: 显示道具数量
/// </summary>
public class Currentupgradespage : MonoBehaviour
{
    public static Currentupgradespage Mee;
    public Text Knifestext;
    public Text Bombstext;
    public Text Medikittext;

    void Awake()
    {
        // Whichever instance wakes last replaces any earlier one as the shared instance.
        Mee = this;
    }

    /// <summary>
    /// 显示存档中的飞镖, 手雷, 医药包数量
    /// </summary>
    public void SetAvailKitValues()
    {
        Knifestext.text = PlayerPrefs.GetInt(Upgradepage.Knifesavailable).ToString();
        Bombstext.text = PlayerPrefs.GetInt(Upgradepage.Bombsavailable).ToString();
        Medikittext.text = PlayerPrefs.GetInt(Upgradepage.Medikitavailable).ToString();
    }
}
