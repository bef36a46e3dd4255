// The example plays the host's part, Unity's scene and player loop, for the game's scripts;
// the engine and the Android SDKs are the stand-ins in stubs/.
using UnityEngine;
using UnityEngine.UI;

public static class Program
{
    /// <summary>
    /// Creates the game's objects as its scene would: the upgrade pages and the HUD with their Texts.
    /// </summary>
    public static void LoadScene()
    {
        GameObject upgrades = new GameObject();
        upgrades.name = "Upgradepage";
        upgrades.AddComponent<Upgradepage>().Cashtext = upgrades.AddComponent<Text>();

        GameObject current = new GameObject();
        current.name = "Currentupgradespage";
        Currentupgradespage page = current.AddComponent<Currentupgradespage>();
        page.Knifestext = current.AddComponent<Text>();
        page.Bombstext = current.AddComponent<Text>();
        page.Medikittext = current.AddComponent<Text>();

        GameObject hud = new GameObject();
        hud.name = "UIcontrol";
        UIcontrol control = hud.AddComponent<UIcontrol>();
        control.Knifestext = hud.AddComponent<Text>();
        control.Bombstext = hud.AddComponent<Text>();
        control.Medikittext = hud.AddComponent<Text>();
    }

    public static void Main()
    {
        LoadScene();
        Adunion4Unity.Instance.ShowVideoIcon(Adunion4Unity.IconType.getGun_Icon);

        // the player touches the gun icon, a frame at a time, until the first gun is unlocked
        Touch onIcon = new Touch { phase = TouchPhase.Began, position = new Vector2(100, 150) };
        while (PlayerPrefs.GetString(Upgradepage.Snippergunsunlocked)[1] == '0')
        {
            Host.Frame(0.5f, onIcon);
        }
        Debug.Log("saved: " + Upgradepage.Snippergunsunlocked + " = " + PlayerPrefs.GetString(Upgradepage.Snippergunsunlocked)
            + ", CurState = " + PlayerPrefs.GetInt("CurState"));

        // one purchase, which the billing stand-in answers unpaid
        Adunion4Unity.Instance.Pay(AdPayCallback.Instance.skuList[0]);
        Debug.Log("saved: NoAds = " + PlayerPrefs.GetInt("NoAds"));
    }
}
