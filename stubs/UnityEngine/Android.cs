/* Stand-in for Unity's Android bridge: the activity behind com.unity3d.player.UnityPlayer records
 * every call in AndroidActivity and answers as the Java side does, with UnitySendMessage to the
 * object named "Main Camera" (at once). The host may set the values it answers. */
using System.Collections.Generic;

namespace UnityEngine
{
    public class AndroidJavaClass
    {
        public AndroidJavaClass(string className) { }

        // The only static read is UnityPlayer.currentActivity.
        public T GetStatic<T>(string fieldName) => (T)(object)new AndroidJavaObject();
    }

    public class AndroidJavaObject
    {
        public void Call(string methodName, params object[] args) => AndroidActivity.Receive(methodName, args);
    }

    public static class AndroidActivity
    {
        // Each call as "method arg1 arg2 ..."; each toast's text.
        public static readonly List<string> Calls = new List<string>(), Toasts = new List<string>();
        public static string Video, Comment, UIType, NoTest, AdLevel;

        static AndroidActivity()
        {
            Engine.OnReset += Restore;
            Restore();
        }

        static void Restore()
        {
            Calls.Clear();
            Toasts.Clear();
            Video = Comment = UIType = "1";
            NoTest = "100";
            AdLevel = "0";
        }

        internal static void Receive(string method, object[] args)
        {
            Calls.Add(args.Length == 0 ? method : method + " " + string.Join(" ", args));
            if (method == "showToast") Toasts.Add((string)args[0]);
            var (callback, value) = method switch
            {
                "get_Show_Video_Button" => ("GetValueOfVideoCallback", Video),
                "get_Show_Cm_Button" => ("GetValueOfCommentCallback", Comment),
                "get_UI_Type" => ("GetUIType", UIType),
                "get_NoTest_BL" => ("GetPercentCallback", NoTest),
                "get_Show_Ad_Level" => ("GetShowAdsLevel", AdLevel),
                "check_Budan_Now" => ("GetBudanCallback", "0"),
                "show_Inter_Video_Ad" => ("GetVideoCallback", "true"),
                "SDKPay" => ("GetPayCallback", "false"),
                "show_Cm_Dialog" => ("GetCmCallback", "false"),
                _ => (null, null)
            };
            if (callback != null) GameObject.Find("Main Camera")?.SendMessage(callback, value);
        }
    }
}
