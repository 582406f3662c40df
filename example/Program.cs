// Does Unity's part: attaches a game script to a new GameObject and runs its Main().
using System;
using DalleRex;
using UnityEngine;

GameObject gObject = new GameObject("Game");
ExampleBridge bridge = gObject.AddComponent<ExampleBridge>();
bridge.Calls = args;
bridge.Main();

/// <summary>
/// A game script that opens web pages through the plug-in.
/// </summary>
public class ExampleBridge : PPInteractiveWebViewBridge
{
    /// <summary>
    /// The calls to make, in order: open URL, modal URL, top N, close N, alert MESSAGE TITLE.
    /// </summary>
    public string[] Calls = new string[0];

    /// <summary>
    /// Initializes the plug-in, then makes each call; an error is printed and the next call made.
    /// </summary>
    public override void Main()
    {
        WebBrowserPlugin.Init();
        for (int i = 0; i < Calls.Length; i++)
        {
            try
            {
                switch (Calls[i])
                {
                    case "open":
                        Console.WriteLine("opened window " + WebBrowserPlugin.Navigate(Calls[++i]));
                        break;
                    case "modal":
                        string ret = WebBrowserPlugin.NavigateModal(Calls[++i]);
                        Console.WriteLine(ret == null ? "the page returned nothing" : "the page returned: " + ret);
                        break;
                    case "top":
                        WebBrowserPlugin.BringWebBrowserModelessToTop(uint.Parse(Calls[++i]));
                        break;
                    case "close":
                        WebBrowserPlugin.CloseWebBrowserModeless(uint.Parse(Calls[++i]));
                        break;
                    case "alert":
                        WebBrowserPlugin.MessageBox(Calls[++i], Calls[++i]);
                        break;
                    default:
                        Console.WriteLine("unknown call: " + Calls[i]);
                        break;
                }
            }
            catch (WebBrowserPlugin.Exception e)
            {
                Console.WriteLine("error " + e.HResult + ": " + e.Message);
            }
        }
    }
}
