/*
 * Tests the shop scene: product setup, buying with no connection or through a local server that
 * answers, purchases saved in prefs that unlock content, and the interstitial, banner and advert
 * panel. The nested Net class swaps the process-wide HttpClient.DefaultProxy for a loopback
 * address, and each test wraps StartScene in it so the shop's connection check reaches that
 * address. Progress is read back from Debug.history lines, PlayerPrefs keys and the positions and
 * alphas of scene objects.
 */
using System;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using UnityEngine;
using UnityEngine.Purchasing;
using Xunit;

public class ShopTests : SceneTest
{
    /// <summary>Points the shop's check at a local server through the proxy setting; a closed port when it does not answer.</summary>
    sealed class Net : IDisposable
    {
        /// <summary>
        /// Port 0 lets the system pick a free port; the real port is read from LocalEndpoint once
        /// Start has run.
        /// </summary>
        readonly TcpListener server = new TcpListener(IPAddress.Loopback, 0);
        readonly IWebProxy old = HttpClient.DefaultProxy;
        /// <summary>
        /// Counts every request that was answered; tests read it to check how many times the shop
        /// checked the connection. It is incremented from the server thread through Interlocked.
        /// </summary>
        public int hits;

        public Net(bool answers)
        {
            server.Start();
            // The port can only be read after Start, so the listener is started even in the
            // non-answering case, where it is then stopped.
            HttpClient.DefaultProxy = new WebProxy("http://127.0.0.1:" + ((IPEndPoint)server.LocalEndpoint).Port);
            if (!answers) { server.Stop(); return; }
            new Thread(() =>
            {
                try
                {
                    // Serves one connection at a time until the listener is stopped. The blocked
                    // AcceptTcpClient then throws, and the empty catch ends the thread quietly.
                    while (true)
                        using (TcpClient c = server.AcceptTcpClient())
                        {
                            StreamReader r = new StreamReader(c.GetStream());
                            // Reads up to the blank line that ends the request head and ignores
                            // any body. The request is counted only after a full head has arrived.
                            while (r.ReadLine() is string line && line != "") { }
                            Interlocked.Increment(ref hits);
                            // An empty 200 reply with Connection: close, so each check uses a
                            // fresh connection and counts as one hit.
                            c.GetStream().Write(Encoding.ASCII.GetBytes("HTTP/1.1 200 OK\r\nContent-Length: 0\r\nConnection: close\r\n\r\n"));
                        }
                }
                catch (Exception) { }
            }) { IsBackground = true }.Start();
        }

        /// <summary>
        /// Restores the global proxy so later tests are not routed to a dead port.
        /// </summary>
        public void Dispose() { server.Stop(); HttpClient.DefaultProxy = old; }
    }

    static Shop TheShop { get { return Find("Shop").GetComponent<Shop>(); } }
    /// <summary>
    /// Counts interstitials by their exact log line, so totals add up across everything the test
    /// has done so far.
    /// </summary>
    static int Ads() { return Debug.history.Count(l => l == "Ad: interstitial shown"); }
    static bool Bought(int i) { return TheShop.btns[i].transform.Find("widgetPrice/bought").gameObject.activeSelf; }
    static float ShopY() { return Find("Shop").transform.localPosition.y; }
    static float Wifi() { return Find("wifi").GetComponent<UIPanel>().alpha; }

    [Fact]
    public void TheShopStartsWithFourProductsNothingUnlockedAndAnInterstitial()
    {
        StartScene();
        Do("wait 0.2");
        // The controller's product ids, in order, line up with button indices 0 to 3 used by
        // Bought and the BuyPackage_N keys.
        Assert.Equal(new[] { "Waves", "Loops", "Remove Ads", "Full Pack" }, Shop.m_Controller.products.all.Select(p => p.definition.id));
        Shop shop = TheShop;
        // Button 3 still shows the loading marker and no price 0.2 s after start.
        Assert.Equal("", shop.btns[3].transform.Find("widgetPrice/ToBuy/priceLabel").GetComponent<UILabel>().text);
        Assert.True(shop.btns[3].transform.Find("widgetPrice/ToBuy/loading").gameObject.activeSelf);
        Assert.True(shop.Lock1inApp.Concat(shop.Lock2inApp).All(l => l.activeSelf) && shop.RemoveADS.activeSelf);
        Assert.DoesNotContain(Enumerable.Range(0, 4), Bought);
        Assert.Equal(1, Ads());
        // No interstitial while recording.
        PlayerPrefs.SetInt("NowRecording", 1);
        // A second OnInitialized with the recording flag set must not add to the one interstitial
        // shown at start.
        shop.OnInitialized(Shop.m_Controller, null);
        Assert.Equal(1, Ads());
    }

    [Fact]
    public void BuyingWithoutAConnectionOpensTheShopAndTheWifiPanelWhichOkCloses()
    {
        using (new Net(false))
        {
            StartScene();
            Do("wait 0.2", "click BuyWaves", "wait 1.2");
            // Through a refused proxy the shop still opens (y 0) and raises the wifi panel, and no
            // purchase is started.
            Assert.Equal(0f, ShopY());
            Assert.Equal(1f, Wifi());
            Assert.DoesNotContain(Debug.history, l => l.StartsWith("Buy package"));
            Do("click WifiOK", "wait 1.2");
            Assert.Equal(-800f, ShopY());
            Assert.Equal(0f, Wifi());
            // Two interstitials in total: one from start and one more by the time OK has closed
            // the panels.
            Assert.Equal(2, Ads());
        }
    }

    [Fact]
    public void BuyingWithAConnectionFailsUnpaidAndUnlocksWhenPaid()
    {
        string file = Path.GetTempFileName();
        File.Delete(file);
        PlayerPrefs.Load(file);
        int unlocked = 0;
        // Counts UnlockContent events. The handler is static, so it is removed in finally to keep
        // it out of other tests.
        Shop.ContainerUnlock count = () => unlocked++;
        Shop.UnlockContent += count;
        try
        {
            using (Net net = new Net(true))
            {
                StartScene();
                Do("wait 0.2", "click BuyWaves", "wait 1.2");
                Assert.Equal(0f, ShopY());
                // A single buy attempt is expected to send two requests to the local server.
                Assert.Equal(2, net.hits);
                Assert.Contains("Purchase failed: Waves", Debug.history);
                Assert.Equal(2, Ads());
                // A later failure shows no interstitial.
                Do("click BuyNoADS");
                Assert.Contains("Purchase failed: Remove Ads", Debug.history);
                Assert.Equal(2, Ads());
                // Both terms start at zero, so a zero sum means the Remove Ads purchase saved
                // nothing and unlocked nothing.
                Assert.Equal(0, PlayerPrefs.GetInt("BuyPackage_2") + unlocked);

                ((StoreController)Shop.m_Controller).answerPaid = true;
                Do("click BuyLoops");
                Assert.Contains("Event: BuyPackage_1", Debug.history);
                // Saved prefs are written one per line as key, type and value separated by tabs.
                Assert.Contains("BuyPackage_1\tint\t1", File.ReadAllLines(file));
                Assert.True(Bought(1) && !Bought(0));
                Assert.DoesNotContain(TheShop.Lock2inApp, l => l.activeSelf);
                Assert.Equal(1, unlocked);
                Assert.Equal(0f, Wifi());

                // RestorePurchase runs the check; CloseShop plays the tween back.
                Do("click RestorePurchase", "click CloseShop", "wait 1.2");
                // RestorePurchase and closing the shop raise the request count from 2 to 6.
                Assert.Equal(6, net.hits);
                Assert.Equal(-800f, ShopY());
            }
        }
        finally
        {
            Shop.UnlockContent -= count;
            File.Delete(file);
        }
    }

    [Theory]
    [InlineData("BuyPackage_0 BuyPackage_1 BuyPackage_2", "0123", true)]
    [InlineData("BuyPackage_3", "0123", true)]
    [InlineData("BuyPackage_2", "2", false)]
    [InlineData("BuyPackage_0", "0", false)]
    public void SavedPurchasesUnlockTheirParts(string saved, string unlocks, bool all)
    {
        // Each space-separated key is saved as bought before the scene starts, so Shop reads them
        // on start. In unlocks, each character is a button index expected to end up unlocked.
        foreach (string key in saved.Split(' ')) PlayerPrefs.SetInt(key, 1);
        StartScene();
        Do("wait 0.2");
        Shop shop = TheShop;
        // Rows 1 and 2 show that either BuyPackage_3 alone or all of 0, 1 and 2 together leave
        // BuyPackage_3 set.
        Assert.Equal(all, PlayerPrefs.GetInt("BuyPackage_3") == 1);
        // Button 0 is marked bought and loses its collider when everything is unlocked or when
        // only package 0 was saved.
        Assert.Equal(all || unlocks == "0", Bought(0) && !shop.btns[0].GetComponent<BoxCollider>().enabled);
        Assert.Equal(all || unlocks == "0", !shop.Lock1inApp.Any(l => l.activeSelf));
        Assert.Equal(all, Bought(1) && Bought(3) && !shop.Lock2inApp.Any(l => l.activeSelf));
        // Remove Ads (index 2) turns the banner off and hides both the RemoveADS marker and its
        // button.
        bool noAds = unlocks.Contains('2');
        Assert.Equal(noAds, Debug.history.Contains("Ad: banner off"));
        Assert.Equal(noAds, !shop.RemoveADS.activeSelf && !shop.btns[2].activeSelf);
    }

    [Fact]
    public void TheInterstitialButtonShowsAnAdOnPressUnlessRecording()
    {
        StartScene();
        Do("press InterstitialButton", "release InterstitialButton");
        Assert.Equal(2, Ads());
        // This button checks the "RecNow" key, which is a different key from the "NowRecording"
        // key used by the first test.
        PlayerPrefs.SetInt("RecNow", 1);
        Do("click InterstitialButton");
        Assert.Equal(2, Ads());
    }

    [Fact]
    public void TheBannerIsPlacedFromTheRootHeightAndScreenOrHidden()
    {
        StartScene();
        Assert.Contains("anchors left=-360 right=360 top=112", Do("show Banner"));
        bunner banner = Find("Banner").GetComponent<bunner>();
        Find("UI Root").GetComponent<UIRoot>().manualHeight = 1280;
        Screen.width = 720;
        Screen.height = 1280;
        // Screen is static, so the 1280x720 size is restored even if EnableBanner throws.
        try { banner.EnableBanner(); }
        finally { Screen.width = 1280; Screen.height = 720; }
        UIWidget w = banner.GetComponent<UIWidget>();
        Assert.Equal(new[] { 112, -640, 640 }, new[] { w.topAnchor.absolute, w.leftAnchor.absolute, w.rightAnchor.absolute });

        Engine.Reset();
        // hasBanner is cleared inside the load callback, after Build and before the scripts start,
        // so the banner starts hidden and unplaced.
        Engine.Load(() => { Scene.Build(); Find("Banner").GetComponent<bunner>().hasBanner = false; });
        Assert.Equal(0f, Find("Banner").GetComponent<UIWidget>().alpha);
        Assert.Equal(0, Find("Banner").GetComponent<UIWidget>().topAnchor.absolute);
    }

    [Fact]
    public void TheAdvertPanelRollsOutAtStartAndFadePanelsRollsItBack()
    {
        StartScene();
        Do("wait 1");
        Assert.Equal(Vector3.zero, Find("AdvPanel").transform.localPosition);
        Assert.True(AdvPanelRoll.statePanel);
        Do("click FadePanels", "wait 1");
        Assert.Equal(new Vector3(0, -200, 0), Find("AdvPanel").transform.localPosition);
        Assert.False(AdvPanelRoll.statePanel);
    }
}
