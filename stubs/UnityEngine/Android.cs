// Stand-in for the Unity engine's Android bridge (AndroidJavaClass, AndroidJavaObject) and, behind
// it, the device: no Java runs here. Every call is printed and kept in AndroidDevice.Calls, and the
// device answers as the channel build's SDKs would (see AndroidDevice).
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class AndroidJavaObject : IDisposable
    {
        /// <summary>The Java class, or for an instance the name it was made under.</summary>
        public readonly string className;
        /// <summary>The GameObject the SDK behind this object answers with UnitySendMessage.</summary>
        public string receiver;

        public AndroidJavaObject(string className, params object[] args)
        {
            this.className = className;
            receiver = AndroidDevice.PluginObjectName;
        }

        public void Call(string methodName, params object[] args) { AndroidDevice.Handle(this, methodName, args, typeof(void)); }
        public T Call<T>(string methodName, params object[] args) { return (T)AndroidDevice.Handle(this, methodName, args, typeof(T)); }
        public void CallStatic(string methodName, params object[] args) { AndroidDevice.Handle(this, methodName, args, typeof(void)); }
        public T CallStatic<T>(string methodName, params object[] args) { return (T)AndroidDevice.Handle(this, methodName, args, typeof(T)); }
        public T GetStatic<T>(string fieldName) { return (T)AndroidDevice.Handle(this, fieldName, new object[0], typeof(T)); }
        public T Get<T>(string fieldName) { return GetStatic<T>(fieldName); }
        public void Dispose() { }
    }

    public class AndroidJavaClass : AndroidJavaObject
    {
        public AndroidJavaClass(string className) : base(className) { }
    }

    /// <summary>
    /// The device a channel build runs on. It is built for one channel (Channel, default ALIGAME,
    /// or the CHANNEL environment variable): getChannelCode returns it, and its SDK answers go to
    /// the GameObject named after that channel's plugin, or to the name a plugin's
    /// getInstance(name) was given. Billing answers unpaid: every pay call gets the plugin's
    /// PayFail, unless a test's own call sets PaysPaid.
    /// </summary>
    public static class AndroidDevice
    {
        public static string Channel = Environment.GetEnvironmentVariable("CHANNEL") ?? "ALIGAME";
        public static string PluginObjectName { get { return Channel + "Plugin"; } }
        /// <summary>Only a test's own call may set it: then pay calls are answered PaySuccess.</summary>
        public static bool PaysPaid;
        public static readonly List<string> Calls = new List<string>();
        public static bool WeChatInstalled = true;
        /// <summary>The SDK's user since its last login answer: what GetTheUid returns.</summary>
        public static string User = string.Empty;

        /// <summary>
        /// An SDK answer to a plugin, as the person gives it (the example's send), sent as
        /// UnitySendMessage: a login answer's first field is the SDK's user from then on.
        /// </summary>
        public static void Answer(string receiver, string method, string message)
        {
            if (method == "LoginSuccess" || method == "CheckLoginSign" || method == "LoginCheck")
                User = message.Split('|')[0];
            EngineHost.UnitySendMessage(receiver, method, message);
        }

        internal static object Handle(AndroidJavaObject target, string method, object[] args, Type result)
        {
            string line = target.className + "." + method + "(" + string.Join(", ", args.Select(a => Convert.ToString(a, System.Globalization.CultureInfo.InvariantCulture)).ToArray()) + ")";
            lock (Calls) Calls.Add(line);
            Debug.Log("[device] " + line);
            switch (method)
            {
                case "currentActivity":
                    return new AndroidJavaObject("currentActivity");
                case "getInstance":
                    return new AndroidJavaObject(target.className) { receiver = args.Length > 0 ? (string)args[0] : PluginObjectName };
                case "getChannelCode":
                    return Channel;
                case "isWxAppInstalledAndSupported":
                    return WeChatInstalled;
                case "GetTheUid":
                    return User;
                case "getRandString":
                    return DateTime.Now.ToString("yyyyMMddHHmmss") + Guid.NewGuid().ToString("N").Substring(0, 6);
                case "getPaySignContent":
                    // "price|name|desc|requestId" as the sorted name=value pairs the pay SDK has signed
                    string[] f = ((string)args[0]).Split('|');
                    return "amount=" + f[0] + "&productDesc=" + f[2] + "&productName=" + f[1] + "&requestId=" + f[3];
                case "pay":
                case "PayMent":
                    EngineHost.UnitySendMessage(target.receiver, PaysPaid ? "PaySuccess" : "PayFail", PaysPaid ? "paid" : "unpaid");
                    break;
            }
            if (result == typeof(void)) return null;
            if (result == typeof(string)) return string.Empty;
            return result.IsValueType ? Activator.CreateInstance(result) : null;
        }
    }
}
