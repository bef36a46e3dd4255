// Stand-ins for the Java classes of the Android build that src/Adunion4Unity.cs names: the Unity player,
// the ad SDK and the billing SDK. No ad, store or device is reached: what they would show is printed,
// and they answer the scripts through UnityPlayer.UnitySendMessage as the real ones do.
using System;
using UnityEngine;

namespace com.unity3d.player
{
    public class UnityPlayer
    {
        public static AndroidJavaObject currentActivity = new AndroidJavaObject();

        public static void UnitySendMessage(string objectName, string methodName, string message)
        {
            GameObject.Find(objectName).SendMessage(methodName, message);
        }
    }
}

namespace com.sdkcallsep
{
    /// <summary>
    /// The ad SDK: full-screen and video ads, dialogs, toasts and the video icon.
    /// </summary>
    public class UnityCallOnline
    {
        public static AndroidJavaObject activity;
        private static string mHandleName;
        private static int[] mIcon;

        public static void init(AndroidJavaObject activity)
        {
            UnityCallOnline.activity = activity;
        }

        public static void setHandleName(AndroidJavaObject activity, string name)
        {
            mHandleName = name;
        }

        public static void showFullAd(AndroidJavaObject activity, string type)
        {
            Show("full-screen ad " + type);
        }

        /// <summary>
        /// Plays the video, which is watched to its end, and answers "1".
        /// </summary>
        public static void showVideo(AndroidJavaObject activity, string type)
        {
            Show("video ad " + type);
            com.unity3d.player.UnityPlayer.UnitySendMessage(mHandleName, "handleResult", "1");
        }

        public static void showExitDialog(AndroidJavaObject activity, string message)
        {
            Show("exit dialog: " + message);
        }

        public static void showAlertDialog(string message)
        {
            Show("toast: " + message);
        }

        public static void showVideoIcon(string imgName, string position, int x, int y, int w, int h, bool animation)
        {
            mIcon = new int[] { x, y, x + w, y + h };
            Show("video icon " + imgName + " at " + x + "," + y + " size " + w + "x" + h);
        }

        public static void hiddenVideoIcon()
        {
            mIcon = null;
            Show("video icon hidden");
        }

        public static bool checkVideoIconClick(float x, float y)
        {
            return mIcon != null && x >= mIcon[0] && x <= mIcon[2] && y >= mIcon[1] && y <= mIcon[3];
        }

        private static void Show(string what)
        {
            Console.WriteLine("[ad SDK] " + what);
        }
    }
}

namespace paycom.paysepnew
{
    /// <summary>
    /// The billing SDK. No store is reached, so every charge is unpaid unless a test sets paid.
    /// </summary>
    public class PayCallOnline
    {
        public static bool paid;
        public static AndroidJavaObject activity;
        private static string mHandleName;

        public static void onCreate(AndroidJavaObject activity)
        {
            PayCallOnline.activity = activity;
        }

        public static void setHandleName(string name)
        {
            mHandleName = name;
        }

        /// <summary>
        /// Answers "status,payid,payStr", status 1 when paid.
        /// </summary>
        public static void doCharge(int payid, string payStr)
        {
            Console.WriteLine("[billing SDK] charge " + payid + " " + payStr + (paid ? ": paid" : ": unpaid"));
            com.unity3d.player.UnityPlayer.UnitySendMessage(mHandleName, "handleResult", (paid ? "1," : "0,") + payid + "," + payStr);
        }
    }
}
