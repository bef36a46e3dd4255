/*
 * Receives video ad results from the native ad plugin and grants the matching rewards.
 * Adunion4Unity.Init creates the "AdVedioCallBack" GameObject, registers its name with the ad
 * plugin and adds this component. Adunion4Unity.ShowVideoIcon(IconType) shows a reward icon and
 * stores one of the VideoReward_ methods through SetCallback; Update polls touches so that a tap
 * on the icon plays video "14", and a touch elsewhere hides a pop icon. When the plugin reports
 * "1", handleResult runs the stored callback once. Gun unlock progress lives in CurState and
 * CurGunState, which are saved in PlayerPrefs and reloaded in Awake.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Text;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

/// <summary>
/// 广告监听器,用于监听广告关闭之后继续游戏
/// </summary>
  
public class AdVedioCallBack : MonoBehaviour
{
    private Action callback;
    private Action<bool> callback_bool;
    private static AdVedioCallBack mInstance;
    public static AdVedioCallBack Instance
    {
        get
        {
            return mInstance;
        }
    }
    void Awake()
    {
        Debug.Log("+++AdVedioCallBack Awake: ");
        mInstance = this;
        DontDestroyOnLoad(gameObject);     
        InitGunIconState();
    }


    /// <summary>
    /// 这个方法的作用，就是广告关闭之后,根据result 来执行，回调操作
    /// </summary>
    /// <param name="result"></param>
    public void handleResult(string result)
    {
        Debug.Log("+++AdVedioCallBack handleResult: "+result);
        if (!string.IsNullOrEmpty(result))
        {
            // The result must be an integer string; only 1 grants a reward, and any other value
            // only clears callback_bool.
            switch (int.Parse(result))
            {
                case 1:
                    Debug.Log("+++AdVedioCallBack");
                    // callback_bool takes precedence; when it is set, the plain callback is
                    // neither run nor cleared.
                    if (callback_bool != null)
                    {
                        callback_bool(true);
                    }
                    else if(callback!=null)
                    {
                        // The callback is copied and cleared before it runs, so one that registers
                        // a new callback (VideoReward_GetGun does, through
                        // ShowVideoIcon(getGun_Icon)) keeps that new registration.
                        Action action = callback;
                        callback = null;
                        action();
                    }
                    break;
                default:
                    break;
            }
        }
      
        //无论成功或失败,清空回调
        callback_bool = null;
    }

    /// <summary>
    /// Sets the callback.
    /// </summary>
    /// <param name="action">Action.</param>
    public void SetCallback(Action action)
    {
        callback = action;
    }

    public void SetCallback(Action<bool> action)
    {
        this.callback_bool = action;
    }

    private IEnumerator IEShowDelay(string adNumber)
    {
        Debug.Log("+++ IEnumerator IEShowDelay()");
        //然后立刻启弹窗广告
        float delay;
        // Ad number "11" waits 3 seconds; every other number waits 0.3 seconds.
        if(adNumber == "11")
        {
             delay = 3;
        }
        else
        {
            delay = 0.3f;
        }
        // 暂停delay秒
        float targetTime = Time.realtimeSinceStartup + delay;
        // Real time is used, so the wait still ends while Time.timeScale is 0.
        while (Time.realtimeSinceStartup < targetTime)
        {
            yield return 0;
        }
        Adunion4Unity.Instance.ShowFullScreenAd(adNumber);
        Debug.Log("+++ Show Delay Ad after "+delay+" seconds");

    }

    public void ShowDelayFullScreen(string adNumber)
    {
        // Stopping any pending delay first means only the latest request shows an ad; starting by
        // string name is what lets StopCoroutine("IEShowDelay") find it.
        CancelPauseAd();
        Debug.Log("+++ void ShowDelayFullScreen(string adNumber)");
        StartCoroutine("IEShowDelay", adNumber);
    }

    public void CancelPauseAd()
    {
        Debug.Log("+++ void CancelPauseAd()");
        StopCoroutine("IEShowDelay");
    }

    public void Update()
    {
        // This is true only on the frame a touch begins inside the icon while an icon is shown.
        if (Adunion4Unity.Instance.CheckInVideoIconArea())
        {
            Adunion4Unity.Instance.ShowVideoAd("14");
        }
      
        // isShowPopIcon turns true 0.4 seconds after a "Pop" icon appears, so touches during that
        // window do not hide it.
        if (Input.touchCount > 0 && Adunion4Unity.Instance.isShowPopIcon && !Adunion4Unity.Instance.CheckInVideoIconArea())
        {
            Adunion4Unity.Instance.HiddenVideoIcon();
            Debug.Log("+++ isShowPopIcon is false!!!");
        }
    }

    public string[] gunList = { "RexterGK", "Lkiv95", "GaugeDestyarevsk"};
    /// <summary>
    /// When all three guns are earned, CurState equals gunList.Length, and every gunList lookup is
    /// guarded against that value.
    /// </summary>
    public int CurState = 0;             // 0 , 1 , 2 分别表示获得 RexterGK、 Lkiv95、GaugeDestyarevsk，用于显示第几个视频icon；最多3个icon（视频）
    public int CurGunState = 0;        //0，1，2分别表示watch视频次数，watch完成则表示获得新枪。

    /// <summary>
    /// Adds 2 to each of the three item counts and refreshes the upgrades page if it exists.
    /// </summary>
    public void VideoReward_3Items()
    {
        
        int knifes = PlayerPrefs.GetInt(Upgradepage.Knifesavailable) + 2;
        PlayerPrefs.SetInt(Upgradepage.Knifesavailable, knifes);
        
        int bombs = PlayerPrefs.GetInt(Upgradepage.Bombsavailable) + 2;
        PlayerPrefs.SetInt(Upgradepage.Bombsavailable, bombs);
        
        int medikits = PlayerPrefs.GetInt(Upgradepage.Medikitavailable) + 2;
        PlayerPrefs.SetInt(Upgradepage.Medikitavailable, medikits);
        
        if(Currentupgradespage.Mee != null) {
            Currentupgradespage.Mee.SetAvailKitValues();
        }
        Adunion4Unity.Instance.HiddenVideoIcon();
        var msg = "Congratulations! Get Ninja Stars x2,Granade x2,Medikit x2.";
        Adunion4Unity.Instance.Toast(msg);
    }

    public void VideoReward_5000Cash()
    {
        int cash = PlayerPrefs.GetInt (Upgradepage.Earnedcash)+5000;
        PlayerPrefs.SetInt (Upgradepage.Earnedcash, cash);
        Upgradepage.Mee.Checkcash();
        Adunion4Unity.Instance.HiddenVideoIcon();
        var msg = "Congratulations! Get Cash x5000.";
        Adunion4Unity.Instance.Toast(msg);
    }

    public void VideoReward_2000Cash()
    {
        int cash = PlayerPrefs.GetInt (Upgradepage.Earnedcash)+2000;
        PlayerPrefs.SetInt (Upgradepage.Earnedcash, cash);
        Upgradepage.Mee.Checkcash();
        Adunion4Unity.Instance.HiddenVideoIcon();
        var msg = "Congratulations! Get Cash x2000.";
        Adunion4Unity.Instance.Toast(msg);
    }


    public void VideoReward_1Knife()
    {
        int knifes = PlayerPrefs.GetInt(Upgradepage.Knifesavailable) + 1;
        PlayerPrefs.SetInt(Upgradepage.Knifesavailable, knifes);
        UIcontrol.Mee.Checkvalues();
    }

    public void VideoReward_1Bomb()
    {
        int bombs = PlayerPrefs.GetInt(Upgradepage.Bombsavailable) + 1;
        PlayerPrefs.SetInt(Upgradepage.Bombsavailable, bombs);
        UIcontrol.Mee.Checkvalues();
    }

    public void VideoReward_1Medikit()
    {      
        int medikits = PlayerPrefs.GetInt(Upgradepage.Medikitavailable) + 1;
        PlayerPrefs.SetInt(Upgradepage.Medikitavailable, medikits);
        UIcontrol.Mee.Checkvalues();
    }

    public int levelReward = 0;
    /// <summary>
    /// Adds levelReward once through AddCoinsNew, while the message reports levelReward * 2.
    /// </summary>
    public void VideoReward_Double()
    {
        Adunion4Unity.Instance.HiddenVideoIcon();
        CallbacksController.AddCoinsNew(this.levelReward);
        var msg = "Congratulations!Ger double reward,Cash x" +  (this.levelReward * 2) + ".";
        Adunion4Unity.Instance.Toast(msg);
    }

    /// <summary>
    /// Adds levelReward * 4, while the message reports levelReward * 5.
    /// </summary>
    public void VideoReward_Quintuple()
    {       
        CallbacksController.AddCoinsNew(this.levelReward*4);
        var msg = "Congratulations!Ger quintuple reward,Cash x" + (this.levelReward * 5) + ".";
        Adunion4Unity.Instance.Toast(msg);
    }

    /// <summary>
    /// Each completed video counts once. For example, with CurState 0 the first watch sets
    /// CurGunState to 1 and the toast says "Watch the ADS 2 more!". The third watch reaches 3,
    /// unlocks RexterGK, resets the count to 0 and moves CurState to 1, where five watches are
    /// needed.
    /// </summary>
    public void VideoReward_GetGun()
    {
        Adunion4Unity.Instance.HiddenVideoIcon();
        CurGunState++;
        switch (CurState)
        {
            case 0:
                if (CurGunState>=3)
                {
                    VideoReward_RexterGK5();
                    CurGunState = 0;
                    CurState++;
                }
                else
                {
                    var msg = "Watch the ADS " + (3-CurGunState) + " more!";
                    Adunion4Unity.Instance.Toast(msg);
                }
                break;
            case 1:
                if (CurGunState >= 5)
                {
                    VideoReward_Lkiv95();
                    CurGunState = 0;
                    CurState++;
                }
                else
                {
                    var msg = "Watch the ADS " + (5 - CurGunState) + " more!";
                    Adunion4Unity.Instance.Toast(msg);
                }
                break;
            case 2:
                if (CurGunState >= 3)
                {
                    VideoReward_12GaugeDestyarevsk();
                    CurGunState = 0;
                    CurState++;
                }
                else
                {
                    var msg = "Watch the ADS " + (3 - CurGunState) + " more!";
                    Adunion4Unity.Instance.Toast(msg);
                }
                break;
                
        }
        // The stage is saved, and the count is saved under the current gun's name as key; once the
        // last gun is earned, neither the key nor the icon is used again.
        PlayerPrefs.SetInt("CurState", CurState);
        if (CurState < gunList.Length)
        {
            PlayerPrefs.SetInt(gunList[CurState], CurGunState);
        }

        if (CurState < gunList.Length)
        {     
            // The icon is shown again with an image name made of gun name plus count, for example
            // "Lkiv952".
            Adunion4Unity.Instance.ShowVideoIcon(Adunion4Unity.IconType.getGun_Icon);
        }
    }

    /// <summary>
    /// Sets character 1 of the saved Snippergunsunlocked string to '1', which needs the string to
    /// have at least two characters; the other two unlocks set character 2 of their own strings.
    /// </summary>
    public void VideoReward_RexterGK5()
    {
        string val = PlayerPrefs.GetString(Upgradepage.Snippergunsunlocked);
        char[] chars = val.ToCharArray();
        chars[1] = '1';
        val = new string(chars);
        PlayerPrefs.SetString(Upgradepage.Snippergunsunlocked, val);

        var msg = "Congratulations!Get a sniper:Rexter GK-5.Enjoy it!!!";
        Adunion4Unity.Instance.Toast(msg);
    }

    public void VideoReward_Lkiv95()
    {
        string val = PlayerPrefs.GetString(Upgradepage.Snippergunsunlocked);
        char[] chars = val.ToCharArray();
        chars[2] = '1';
        val = new string(chars);
        PlayerPrefs.SetString(Upgradepage.Snippergunsunlocked, val);

        var msg = "Congratulations!Get a sniper:9.75Lkiv 95.Enjoy it!!!";
        Adunion4Unity.Instance.Toast(msg);
    }

    public void VideoReward_12GaugeDestyarevsk()
    {
        string val = PlayerPrefs.GetString(Upgradepage.Assaultgunsunlocked);
        char[] chars = val.ToCharArray();
        chars[2] = '1';
        val = new string(chars);
        PlayerPrefs.SetString(Upgradepage.Assaultgunsunlocked, val);

        var msg = "Congratulations!Get a Assaultgun:12Gauge Destyarevsk.Enjoy it!!!";
        Adunion4Unity.Instance.Toast(msg);
    }

    public void BeginFreeze()
    {
        StartCoroutine("FreezeTimer");
    }

    /// <summary>
    /// isFreezeOk stays false for 120 seconds, and ShowVideoIcon(levelMenuPop_Icon) returns early
    /// during that time, so the level-menu pop appears at most once per 120 seconds.
    /// </summary>
    IEnumerator FreezeTimer()
    {
        Debug.Log("+++ Begin 60s freeze!");
        Adunion4Unity.Instance.isFreezeOk = false;
        yield return new WaitForSeconds(120);
        Adunion4Unity.Instance.isFreezeOk = true;
        Debug.Log("+++ Freezz is ok!");
    }

    IEnumerator SetPopIcon()
    {
        yield return new WaitForSeconds(0.4f);
        Adunion4Unity.Instance.isShowPopIcon = true;
        Debug.Log("+++ isShowPopIcon is true!!!");
    }

    public void StartIESetPopIcon()
    {
        StartCoroutine("SetPopIcon");
    }

    /// <summary>
    /// Called from Awake to restore saved progress; when every gun is earned, CurGunState keeps its
    /// field value.
    /// </summary>
    public void InitGunIconState()
    {
        CurState = PlayerPrefs.GetInt("CurState", 0);
        if (CurState < gunList.Length)
        {
            CurGunState = PlayerPrefs.GetInt(gunList[CurState], 0);
        }
    }
}
