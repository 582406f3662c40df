/*
 * Exercises the static WebBrowserPlugin API in-process, then runs the example program as a child
 * process and checks its console output. The in-process tests call Init before opening modeless
 * windows, compare their indexes and check the error raised once a window is closed.
 */
using System;
using System.Diagnostics;
using DalleRex;
using Xunit;

public class WebBrowserPluginTests
{
    [Fact]
    public void ModelessWindowsGetTheirOwnIndexes()
    {
        Assert.True(WebBrowserPlugin.Init());
        int map = WebBrowserPlugin.Navigate("Map", "https://example.test/map", 800, 600);
        int shop = WebBrowserPlugin.Navigate("https://example.test/shop");
        Assert.True(map > 0);
        Assert.True(shop > 0);
        Assert.NotEqual(map, shop);
        WebBrowserPlugin.BringWebBrowserModelessToTop((uint)map);
        WebBrowserPlugin.CloseWebBrowserModeless((uint)map);
        WebBrowserPlugin.BringWebBrowserModelessToTop((uint)shop);
        WebBrowserPlugin.CloseWebBrowserModeless((uint)shop);
    }

    [Fact]
    public void AClosedWindowThrowsThePluginsError()
    {
        WebBrowserPlugin.Init();
        uint index = (uint)WebBrowserPlugin.Navigate("https://example.test/news");
        WebBrowserPlugin.CloseWebBrowserModeless(index);
        foreach (Action call in new Action[]
        {
            () => WebBrowserPlugin.CloseWebBrowserModeless(index),
            () => WebBrowserPlugin.BringWebBrowserModelessToTop(index),
        })
        {
            // Both calls on the closed index must throw with HResult 1400 and a message naming
            // that index.
            var e = Assert.Throws<WebBrowserPlugin.Exception>(call);
            Assert.Equal(1400, e.HResult);
            Assert.Equal("no modeless window has index " + index, e.Message);
        }
    }

    [Fact]
    public void TheExamplePrintsWhatModalPagesReturn()
    {
        // dotnet runs example.dll; the remaining entries become the example's Calls.
        string[] args = { "example.dll", "modal", "https://example.test/login", "modal", "https://example.test/help", "alert", "Saved", "Game" };
        var start = new ProcessStartInfo("dotnet", args)
        {
            WorkingDirectory = AppContext.BaseDirectory,
            RedirectStandardInput = true,
            RedirectStandardOutput = true,
        };
        using Process example = Process.Start(start);
        // The lines answer the prompts in order: token-42 for the login page, an empty line for
        // the help page (asserted as "nothing"), then OK for the alert; closing input ends further
        // reads.
        example.StandardInput.Write("token-42\n\nOK\n");
        example.StandardInput.Close();
        string output = example.StandardOutput.ReadToEnd();
        example.WaitForExit();

        // A page opened from a URL alone is expected to be shown at 640x480.
        Assert.Contains("https://example.test/login 640x480", output);
        Assert.Contains("the page returned: token-42\n", output);
        Assert.Contains("the page returned nothing\n", output);
        Assert.Contains("alert \"Game\": Saved", output);
        Assert.Equal(0, example.ExitCode);
    }
}
