/*
 * Receives purchase results from the native payment plugin and applies them. Adunion4Unity.Init
 * creates a GameObject named "PayCallback", registers that name with the payment class and adds
 * this component, whose Awake publishes the static Instance. Adunion4Unity.Pay(string) turns a SKU
 * into its index in skuList and charges with that index as the pay id. A result string of the form
 * "status,payId,sku" then arrives in handleResult; on status "1" it sets the NoAds flag and fires
 * the registered one-shot callbacks.
 */
using System;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

/// <summary>
/// 支付完成后的回调类
/// </summary>
public class AdPayCallback : MonoBehaviour
{
    /// <summary>
    /// The array index is the pay id sent to doCharge, so reordering entries changes which id each
    /// product is charged under.
    /// </summary>
    public string[] skuList =
    {
        "com.calvivia.unfinishedmission.unlockalllevels",
        "com.calvivia.unfinishedmission.unlockallguns",
        "com.calvivia.unfinishedmission.fullenergy",
        "com.calvivia.unfinishedmission.packet",
        "com.calvivia.unfinishedmission.box",
        "com.calvivia.unfinishedmission.crate",
        "com.calvivia.unfinishedmission.pile",
        "com.calvivia.unfinishedmission.plenty",
        "com.calvivia.unfinishedmission.load"

    };


    private Action<string> callback_Str;
    private Action<int> callback_Int;
    private static AdPayCallback mInstance;
    public static AdPayCallback Instance
    {
        get
        {
            return mInstance;
        }
    }
    void Awake()
    {
        Debug.Log("+++AdPayCallback Awake: ");
        // Adunion4Unity.Pay reads Instance.skuList, so purchases depend on this Awake having run
        // first.
        mInstance = this;
        DontDestroyOnLoad(gameObject);
    }


    /// <summary>
    /// 这个方法的作用，就是支付之后,根据result 来执行，回调操作
    /// result 的形式 状态,支付ID,商品串 ；状态为1时表示成功，执行回调
    /// </summary>
    /// <param name="result"></param>
    public void handleResult(string result)
    {
        Debug.Log("+++AdPayCallback handleResult: " +result);
        if (!string.IsNullOrEmpty(result))
        {
            // For example "1,3,com.calvivia.unfinishedmission.packet" gives status "1", pay id "3"
            // and the SKU; at least three fields are expected.
            var tmp = result.Split(',');
            if (tmp[0].Equals("1"))
            {
                Debug.Log("+++AdPayCallback payid : " + tmp[1]);
                Debug.Log("+++AdPayCallback payStr : " + tmp[2]);
                CheckADFree(int.Parse(tmp[1]));
                if (callback_Int != null || callback_Str != null)
                {
                    if (callback_Str != null)
                    {
                        callback_Str(tmp[2]);
                    }
                    if (callback_Int != null)
                    {
                        callback_Int(int.Parse(tmp[1]));
                    }
                    // Both callbacks are cleared only after a success, so a failed or cancelled
                    // result leaves them registered for the next purchase.
                    callback_Int = null;
                    callback_Str = null;
                }
            }
        }
    }
    /// <summary>
    /// Sets the callback.
    /// </summary>
    /// <param name="action">Action.</param>
    public void SetCallback(Action<string> action)
    {
        this.callback_Str = action;
    }

    public void SetCallback(Action<int> action)
    {
        this.callback_Int = action;
    }

    /// <summary>
    /// 当充值成功后，则调用。去掉中间方框和gif广告
    /// </summary>
    /// <param name="payID">Pay I.</param>
    public void CheckADFree(int payID)
    {
        // Every successful purchase sets this flag, whatever payID is; ShowBanner and
        // ShowFullScreenAd return early while it is nonzero.
        PlayerPrefs.SetInt("NoAds", 1);
    }
}
