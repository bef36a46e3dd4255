/*
 * Shows the saved knife, bomb and medikit counts on the in-game display. Other code refreshes it
 * through the static instance whenever item counts change.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 游戏中的HUD: 显示道具数量
/// </summary>
public class UIcontrol : MonoBehaviour
{
    public static UIcontrol Mee;
    public Text Knifestext;
    public Text Bombstext;
    public Text Medikittext;

    void Awake()
    {
        // Set in Awake, so the instance exists before any Start method or reward call uses it.
        Mee = this;
    }

    /// <summary>
    /// 显示存档中的飞镖, 手雷, 医药包数量
    /// </summary>
    public void Checkvalues()
    {
        Knifestext.text = PlayerPrefs.GetInt(Upgradepage.Knifesavailable).ToString();
        Bombstext.text = PlayerPrefs.GetInt(Upgradepage.Bombsavailable).ToString();
        Medikittext.text = PlayerPrefs.GetInt(Upgradepage.Medikitavailable).ToString();
    }
}
