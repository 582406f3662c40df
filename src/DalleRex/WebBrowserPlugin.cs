using System;
using System.Runtime.InteropServices;
using UnityEngine;

namespace DalleRex
{
    /// <summary>
    /// It is wrapping API of native plugin.
    /// </summary>
    public class WebBrowserPlugin
    {
        /// <summary>
        /// This nested type hides System.Exception inside WebBrowserPlugin, so code here must write
        /// System.Exception in full to mean the framework type.
        /// </summary>
        public class Exception : System.Exception
        {
            public Exception(string message, int code)
                : base(message)
            {
                // HResult has a protected setter, so the error code can only be stored from inside
                // a derived type like this one.
                this.HResult = code;
            }
        }

        public static string Version = "1.2.0.0";
        private const string ARG_KEY = "BribevelArgs=";

        public const int DEFAULT_WIDTH = 640;
        public const int DEFAULT_HEIGHT = 480;

        private static int errorCode = 0;
        private static string errorMessage = null;
        private delegate void ErrorCallback(int code, string msg);
        /// <summary>
        /// Kept in a static field so the delegate stays reachable for as long as the class is
        /// loaded. Each call overwrites the previous code and message, so only the latest error is
        /// kept.
        /// </summary>
        private static ErrorCallback errorCallback =
            (code, msg) =>
        {
            errorCode = code;
            errorMessage = msg;
        };

        private delegate void Callback(int hasReturn, string msg);

        /// <summary>
        /// Entry points of the native plugin; each but Navigate reports whether it succeeded.
        /// </summary>
        private static class Native
        {
            [DllImport("WebBrowserPlugin")]
            public static extern bool Init(ErrorCallback errorCallback);
            [DllImport("WebBrowserPlugin")]
            public static extern bool NavigateModal(string title, string url, int width, int height, bool autoResize, bool clientArea, Callback callback);
            /// <returns>index of the new window, 1 and up, or 0 when it failed</returns>
            [DllImport("WebBrowserPlugin")]
            public static extern int Navigate(string title, string url, int width, int height, bool resizable, bool showScrollbar, bool clientArea);
            [DllImport("WebBrowserPlugin")]
            public static extern bool CloseWebBrowserModeless(uint index);
            [DllImport("WebBrowserPlugin")]
            public static extern bool BringWebBrowserModelessToTop(uint index);
            [DllImport("WebBrowserPlugin")]
            public static extern bool MessageBox(string message, string title);
        }

        /// <summary>
        /// Initialize the native plugin, handing it errorCallback.
        /// </summary>
        public static bool Init()
        {
            // Reading SharedInstance is what creates the persistent scene object; the result
            // itself is not used, and Init always reports true.
            _ = Context.SharedInstance;
            Native.Init(errorCallback);
            return true;
        }

        /// <summary>
        /// Open modal webpage that is having the specific title with url.
        /// This method returns hasReturn variable which is protocol of script.
        /// </summary>
        /// <param name="title">webpage title</param>
        /// <param name="url">webpage url</param>
        /// <param name="width">webpage width</param>
        /// <param name="height">webpage height</param>
        /// <param name="autoResize">webpage auto resize</param>
        /// <param name="clientArea">webpage size is client area or not</param>
        /// <returns>hasReturn variable which is return param of script</returns>
        public static string NavigateModal(string title, string url, int width, int height, bool autoResize = false, bool clientArea = false)
        {
            string ret=null;
            if (!Native.NavigateModal(title, url, width, height, autoResize, clientArea, (hasReturn, msg) =>
            {
                if (hasReturn != 0)
                {
                    ret = msg;
                }
            }))
            {
                throw GetLastError();
            }
            return ret;
        }

        /// <summary>
        /// Open modal webpage with default value.
        /// title: "IE-Plugin-Window",
        /// width: 640, height: 480, autoResize = false;
        /// </summary>
        /// <param name="url">webpage url</param>
        /// <returns>hasReturn variable which is return param of script</returns>
        public static string NavigateModal(string url)
        {
            // Passes the same defaults the summary lists, drawn from DEFAULT_WIDTH and
            // DEFAULT_HEIGHT.
            return NavigateModal("IE-Plugin-Window", url, DEFAULT_WIDTH, DEFAULT_HEIGHT, false, false);
        }

        /// <summary>
        /// Open modeless webpage that is having the specific title with url.
        /// </summary>
        /// <param name="title">webpage title</param>
        /// <param name="url">webpage url</param>
        /// <param name="width">webpage width</param>
        /// <param name="height">webpage height</param>
        /// <param name="resizable">webpage resizable</param>
        /// <param name="showScrollbar">webpage show/hide scrollbar</param>
        /// <param name="clientArea">webpage size is client area or not</param>
        public static int Navigate(String title, String url, int width, int height, bool resizable = false, bool showScrollbar = true, bool clientArea = false)
        {
            int ret=Native.Navigate(title, url, width, height, resizable, showScrollbar, clientArea);
            if (ret == 0)
            {
                throw GetLastError();
            }
            return ret;
        }

        /// <summary>
        /// Open modeless webpage with default value.
        /// title: "IE-Plugin-Window",
        /// width: OS default, height: OS default,
        /// resizable = false, showScrollbar = true
        /// </summary>
        /// <param name="url">webpage url</param>
        public static int Navigate(string url)
        {
            // Width and height of 0 mean the OS picks the window size, unlike the 640 by 480 used
            // by the modal overload.
            return Navigate("IE-Plugin-Window", url, 0, 0, false, true, false);
        }
        /// <summary>
        /// close modeless webpage with index
        /// </summary>
        /// <param name="index">index is returned by Navigate</param>
        public static void CloseWebBrowserModeless(uint index)
        {
            if (!Native.CloseWebBrowserModeless(index))
            {
                throw GetLastError();
            }
        }

        /// <summary>
        /// bring modeless webpage to top
        /// </summary>
        /// <param name="index">index is returned by Navigate</param>
        public static void BringWebBrowserModelessToTop(uint index)
        {
            if (!Native.BringWebBrowserModelessToTop(index))
            {
                throw GetLastError();
            }
        }

        /// <summary>
        /// show modal web browser with alert message box.
        /// </summary>
        /// <param name="message">message is parameter of script</param>
        /// <param name="title">title is parameter of script</param>
        public static void MessageBox(string message, string title)
        {
            if (!Native.MessageBox(message, title))
            {
                throw GetLastError();
            }
        }

        private static WebBrowserPlugin.Exception GetLastError()
        {
            return new WebBrowserPlugin.Exception(
                errorMessage,
                errorCode);
        }

        private class Context : MonoBehaviour
        {
            public static Context SharedInstance
            {
                get
                {
                    // Unity's overloaded == also treats a destroyed component as null, so a
                    // destroyed Context is recreated here. Creation calls the Unity API, so this
                    // getter must run on the main thread.
                    if (mInstance == null)
                    {
                        GameObject gObject = new GameObject("DalleRex.WebBrowserPlugin.Context");
                        // Keeps the object alive across scene loads so there is only one Context
                        // per run. Without it, each scene change would destroy it and the next
                        // access would build another.
                        DontDestroyOnLoad(gObject);
                        mInstance = gObject.AddComponent<Context>();
                    }
                    return mInstance;
                }
            }

            void OnDestroy()
            {
            }

            private static Context mInstance = null;
        }
    }
}
