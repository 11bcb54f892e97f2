using System.Net;
using System.Net.Sockets;
using UnityEngine;
using Xunit;

// Each test runs the example from fresh PlayerPrefs, the promo-service stand-in on a free loopback port.
public class GameTests
{
    public GameTests() => File.Delete("PlayerPrefs.txt");

    static GameTests()
    {
        // Port 0 lets the system pick a free loopback port, and stopping the listener at once
        // frees that port for PromoService's HttpListener.
        var socket = new TcpListener(IPAddress.Loopback, 0);
        socket.Start();
        var port = ((IPEndPoint)socket.LocalEndpoint).Port;
        socket.Stop();
        PromoService.Start(port);
        HttpClient.DefaultProxy = new WebProxy("http://127.0.0.1:" + port);
    }

    string Play(params string[] lines)
    {
        var output = new StringWriter();
        Console.SetOut(output);
        Example.Run(new StringReader(string.Join("\n", lines)));
        return output.ToString();
    }

    [Fact]
    public void AdButtonsTakeTurnsAndKeepTheCount()
    {
        var output = Play("ButtonAd TaskOnClick", "ButtonAd TaskOnClick", "ButtonAd TaskOnClick", "ButtonAd1 TaskOnClick", "ButtonAd1 TaskOnClick") + Play("ButtonAd1 TaskOnClick");
        // Keeps the lines that say "shown" and the lines that are bare numbers, then takes each
        // one's first word, so "AdMob shown …" gives "AdMob". The second Play's count goes on at 6
        // after the first run's 5.
        Assert.Equal("AdMob 1 StartApp 2 AdMob 3 AdMob 4 AdMob 5 StartApp 6", string.Join(" ", output.Split('\n').Where(line => line.Contains("shown") || int.TryParse(line, out _)).Select(line => line.Split(' ')[0])));
    }

    [Fact]
    public void PushNotificationsStart()
    {
        // The field is static and outlives earlier runs, so it is reset first; the next check then
        // proves that this run set it.
        OneSignal.inFocusDisplayType = OneSignal.OSInFocusDisplayOption.None;
        Assert.Contains("OneSignal started YOUR_ONESIGNAL_APP_ID, notification opened: HandleNotificationOpened", Play());
        Assert.Equal(OneSignal.OSInFocusDisplayOption.Notification, OneSignal.inFocusDisplayType);
    }

    [Fact]
    public void PromoGridLaysOutTheAppsFiveToARow()
    {
        var output = Play("show");
        // The seventh icon is missing: its image stays as copied.
        Assert.Contains("Poor Connection", output);
        // n % 5 is the column and n / 5 the row, so app 6 is at (-460 + 230, -300) = (-230, -300).
        // The width 1920 / 6.7f comes from the stub's fixed Screen.width.
        for (var n = 0; n < 7; n++)
            Assert.Contains($"{n} at ({-460 + 230 * (n % 5)}, {-300 * (n / 5)}) size ({1920 / 6.7f}, 432)\n      Frame at (0, 0) size (0, 0)\n      Name at (0, 0) size (0, 0) text \"Game {n + 1}\"\n      Icon at (0, 0) size (0, 0) sprite 64x64\n", output);
    }

    [Fact]
    public void AppButtonOpensItsStorePage()
    {
        var output = Play("app 6");
        Assert.Contains("AudioSource.Play", output);
        // Assert.Single also makes sure that only one page is opened.
        Assert.Equal("OpenURL https://play.google.com/store/apps/details?id=com.example.game7", Assert.Single(output.Split('\n'), line => line.StartsWith("OpenURL")));
    }

    [Fact]
    public void ScrollMovesTheContainerAStep()
    {
        // The expected y is 10 times the stub's fixed deltaTime of 1/60.
        Assert.Contains($"mainContainer at (0, {10f / 60})", Play("mouse 2", "mouse 2", "mouse 1", "mouse 0", "show"));
    }

    [Fact]
    public void PrivacyButtonOpensThePolicy()
    {
        var output = Play("Jsonstring BtnClick");
        Assert.Contains("AudioSource.Play", output);
        Assert.EndsWith("OpenURL http://studio-blog.example/2018/02/privacy-policy.html\n", output);
    }

    [Fact]
    public void SceneButtonsLoadTheirScenes()
    {
        Assert.EndsWith("LoadScene MainMenu1\nLoadScene MainMenu\n", Play("Jsonstring Btnclk", "Jsonstring Exitbtn"));
    }

    [Fact]
    public void ExitPanelNoClosesItAndYesQuits()
    {
        // YesBtn raises Application.quitting, and the loop checks quit before it reads another
        // line, so Btnclk never runs and "Quit" is printed last.
        var output = Play("Jsonstring NoBtn", "show", "Jsonstring YesBtn", "Jsonstring Btnclk");
        Assert.Contains("exitpanel at (0, 0) size (0, 0) inactive", output);
        Assert.EndsWith("Quit\n", output);
    }

    [Fact]
    public void InstallCountIsPostedOnTheFirstRunOnly()
    {
        var output = Play();
        // Every test's first Play starts without PlayerPrefs and posts as well, so the count is
        // read back from the service rather than fixed.
        var count = PromoService.downloads["com.ss.uphillracingbikeclimb"];
        Assert.Contains($"{{\"packagename\":\"com.ss.uphillracingbikeclimb\",\"count\":{count}}}\nCount++", output);
        Assert.Contains("Already installed", Play());
        Assert.Equal(count, PromoService.downloads["com.ss.uphillracingbikeclimb"]);
    }
}
