using UnityEngine;
using UnityEngine.EventSystems;
#if UNITY_IPHONE || UNITY_TVOS
using UnityEngine.SocialPlatforms;
using UnityEngine.SocialPlatforms.GameCenter;
#endif

public class Adunion4Unity
{
    private static Adunion4Unity mInstance;
    private readonly string AndroidAdClassName = "com.sdkcallsep.UnityCallOnline";
    private readonly string UnityPlayerName = "com.unity3d.player.UnityPlayer";
    private readonly string AndroidPayClassName = "paycom.paysepnew.PayCallOnline";
    private AndroidJavaClass mAndroidAdClass;
    private AndroidJavaClass mAndroidPayClass;
    private AndroidJavaObject mActivity;

    private bool isShowVideoIcon = false;
    public bool isShowPopIcon = false;
    public int levelMenuPopCount = 0;
    public bool isFreezeOk = true;

    public static Adunion4Unity Instance
    {
        get
        {
            if (mInstance == null)
            {
                mInstance = new Adunion4Unity();
                mInstance.Init();
            }
            return mInstance;
        }
    }

    /// <summary>
    /// 插件初始化,首次访问Instance时执行
    /// </summary>
    private void Init()
    {
        if (null == mAndroidAdClass)
        {
            this.mAndroidAdClass = new AndroidJavaClass(AndroidAdClassName);
        }

        if (null == mAndroidPayClass)
        {
            this.mAndroidPayClass = new AndroidJavaClass(AndroidPayClassName);
        }

        if (null == mActivity)
        {
            using (AndroidJavaClass unityPlayer = new AndroidJavaClass(UnityPlayerName))
            {
                this.mActivity = unityPlayer.GetStatic<AndroidJavaObject>("currentActivity");
            }
        }


        //android广告初始化
        if (this.mAndroidAdClass != null && this.mActivity != null)
        {
            this.mAndroidAdClass.CallStatic("init", this.mActivity);
        }

        //android支付初始化
        if (this.mAndroidPayClass != null && this.mActivity != null)
        {
            this.mAndroidPayClass.CallStatic("onCreate", this.mActivity);
        }

        //广告监听器用于监听广告关闭之后继续游戏
        GameObject adCallBack = new GameObject();
        adCallBack.name = "AdVedioCallBack";
        this.SetHandleName(adCallBack.name);
        adCallBack.AddComponent<AdVedioCallBack>();


        //充值监听器
        GameObject payCallback = new GameObject();
        payCallback.name = "PayCallback";
        if (this.mAndroidPayClass != null)
        {
            this.mAndroidPayClass.CallStatic("setHandleName", payCallback.name);
        }

        payCallback.AddComponent<AdPayCallback>();
    }


    /// <summary>
    /// 设置广告插件回调监听器的名字
    /// </summary>
    /// <param name="name">Name.</param>
    private void SetHandleName(string name)
    {
        this.mAndroidAdClass.CallStatic("setHandleName", this.mActivity, name);
    }

    //显示banner广告
    public void ShowBanner(string position)
    {
        int num = PlayerPrefs.GetInt("NoAds", 0);
        if (num != 0)
            return;
        Debug.Log("+++ ShowBanner: " + position);
    }

    //关闭banner广告
    public void CloseBanner()
    {
        Debug.Log("+++ CloseBanner: ");
    }

    /// <summary>
    /// 显示插屏广告
    /// </summary>
    public void ShowFullScreenAd(string type)
    {
        int num = PlayerPrefs.GetInt("NoAds", 0);
        if (num != 0)
            return;
        Debug.Log("+++ ShowFullScreenAd: " + type);

		this.mAndroidAdClass.CallStatic("showFullAd", this.mActivity, type);
    }


    /// <summary>
    /// 显示视频广告
    /// </summary>
    public void ShowVideoAd(string type)
    {
        Debug.Log("+++ ShowVideoAd: " + type);
        this.mAndroidAdClass.CallStatic("showVideo",this.mActivity, type); 
    }

    /// <summary>
    /// 显示更多游戏
    /// </summary>
    public void MoreGame()
    {
        Debug.Log("+++ MoreGame: ");
    }

    /// <summary>
    /// 退出游戏
    /// </summary>
    public void ExitGame()
    {
        if (this.mAndroidAdClass != null)
        {
            //退出提示框
            Debug.Log("+++ ExitGame: ");
            this.mAndroidAdClass.CallStatic("showExitDialog", this.mActivity, "Are you sure exit game?");
        }
    }
    /// <summary>
    /// 显示自定义Toast
    /// </summary>
    public void Toast(string msg)
    {
        Debug.Log("+++ Show Toast:" + msg);
        this.mAndroidAdClass.CallStatic("showAlertDialog", msg);
    }

    /// <summary>
    /// 根据产品名称发起充值
    /// </summary>
    /// <param name="payStr">Pay string.</param>
    public void Pay(string payStr)
    {
        for (int i = 0; i < AdPayCallback.Instance.skuList.Length; i++)
        {
            if (payStr.Equals(AdPayCallback.Instance.skuList[i]))
            {
                this.Pay(i, payStr);
            }
        }
    }

    public void Pay(int payid, string payStr)
    {
        if (this.mAndroidPayClass != null)
        {
            Debug.Log("+++ pay id: " + payid);
            Debug.Log("+++ pay Str: " + payStr);
            this.mAndroidPayClass.CallStatic("doCharge", payid, payStr);
        }
    }

    public enum IconType
    {
        levelMenuPop_Icon,
        getGun_Icon,
        levelUpPop_Icon,
        cashPop_Icon,
        itemPop_Icon,
        skipLevel_Icon,
        timesRewardPop_Icon,
        knifePop_Icon,
        bombPop_Icon,
        medikitPop_Icon,
    }

    public void ShowVideoRewardDlg(int gold, int coin)
    {
        var msg = string.Format("Congratulations! Get a double rewards, Gold: {0}, Cash: {1}", (gold * 2), (coin * 2));
        Toast(msg);
    }

    public void ShowVideoIcon(string imgName, string position, int x, int y, int w, int h, bool animation)
    {
        Debug.Log("+++ ShowVideoIcon(): "+imgName);
        isShowVideoIcon = true;
        this.mAndroidAdClass.CallStatic("showVideoIcon", imgName, position, x, y, w, h, animation);
        if (imgName.Contains("Pop"))
        {
            AdVedioCallBack.Instance.StartIESetPopIcon();
        }
    }

    public void HiddenVideoIcon()
    {
        Debug.Log("+++ HiddenVideoIcon()");
        isShowVideoIcon = false;
        isShowPopIcon = false;
        this.mAndroidAdClass.CallStatic("hiddenVideoIcon");
    }

    public void ShowVideoIcon()
    {
        this.ShowVideoIcon("doublereward_icon", "14", 0, 0, 0, 0, true);
    }

    public bool CheckInVideoIconArea()
    {  
        if(!isShowVideoIcon)
            return false;

        if(Input.touchCount>0&&Input.GetTouch(0).phase==TouchPhase.Began)
        {
            float x = Input.GetTouch(0).position.x;
            float y = Input.GetTouch(0).position.y;
           
            bool flag = this.mAndroidAdClass.CallStatic<bool>("checkVideoIconClick", x, y);
            Debug.Log("+++ CheckInVideoIconArea : x: " + x + " y: " + y + "flag: " + flag);
            return flag;
        }
        return false;   
    }

    //广告信息
    public void ShowVideoIcon(IconType type)
    {
        switch (type)
        {
            case IconType.levelMenuPop_Icon:
                if (!isFreezeOk) return;
                AdVedioCallBack.Instance.BeginFreeze();

                levelMenuPopCount++;           
                if (levelMenuPopCount % 2 == 0)
                {               
                    this.ShowVideoIcon("ItemsPop_Icon", "14", 50, 50, 773, 493, false);
                    AdVedioCallBack.Instance.SetCallback(AdVedioCallBack.Instance.VideoReward_3Items);
                }
                else
                {                   
                    this.ShowVideoIcon("Cashs5000Pop_Icon", "14", 50, 50, 773, 493, false);
                    AdVedioCallBack.Instance.SetCallback(AdVedioCallBack.Instance.VideoReward_5000Cash);
                }
                break;
            case IconType.cashPop_Icon:
                this.ShowVideoIcon("Cashs2000Pop_Icon", "14", 50, 50, 500, 319, false);
                AdVedioCallBack.Instance.SetCallback(AdVedioCallBack.Instance.VideoReward_2000Cash);
                break;
            case IconType.knifePop_Icon:
                this.ShowVideoIcon("knifePop_Icon", "14", 50, 50, 500, 319, false);
                AdVedioCallBack.Instance.SetCallback(AdVedioCallBack.Instance.VideoReward_1Knife);
                break;
            case IconType.bombPop_Icon:
                this.ShowVideoIcon("bombPop_Icon", "14", 50, 50, 500, 319, false);
                AdVedioCallBack.Instance.SetCallback(AdVedioCallBack.Instance.VideoReward_1Bomb);
                break;
            case IconType.medikitPop_Icon:
                this.ShowVideoIcon("medikitPop_Icon", "14", 50, 50, 500, 319, false);
                AdVedioCallBack.Instance.SetCallback(AdVedioCallBack.Instance.VideoReward_1Medikit);
                break;
            case IconType.timesRewardPop_Icon:

                if (Random.Range(0f, 1f) < 0.5f)
                {
                    this.ShowVideoIcon("quintuplePop_Icon", "14", 50, 50, 773, 493, false);
                    AdVedioCallBack.Instance.SetCallback(AdVedioCallBack.Instance.VideoReward_Quintuple);
                }
                else
                {
                    this.ShowVideoIcon("doubleReward_Icon", "14", 95, 95, 268, 272, true);
                    AdVedioCallBack.Instance.SetCallback(AdVedioCallBack.Instance.VideoReward_Double);
                }
                break;
                //--------------------getGun-------------------

            case IconType.getGun_Icon:

                if (AdVedioCallBack.Instance.CurState >= AdVedioCallBack.Instance.gunList.Length) return;

                this.ShowVideoIcon(AdVedioCallBack.Instance.gunList[AdVedioCallBack.Instance.CurState] + AdVedioCallBack.Instance.CurGunState, "14", 1, 99, 402, 210, false);
                AdVedioCallBack.Instance.SetCallback(AdVedioCallBack.Instance.VideoReward_GetGun);
                break;

        }
    }

}
