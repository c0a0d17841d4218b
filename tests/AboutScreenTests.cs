/*
 * Drives GUIAbout one frame at a time through MonoBehaviour.RunFrame and checks what the repaint
 * pass left in GUI.drawn and Application.opened. Each test sets GUI.typed, GUI.clicked or Input's
 * key sets before a frame, and RunFrame clears clicks and keys afterwards. xUnit makes a fresh
 * instance per test and calls Dispose after it to restore the statics the tests set; because the
 * tests share that state, parallel runs are turned off. Registration tests point
 * GUIAbout.themaddress at a local LicenseServer or at a port with nothing listening.
 */
using System;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// GUIAbout driven as the engine drives it: frames of Update and OnGUI on the stand-in.
public class AboutScreenTests : IDisposable
{
	private readonly GUIAbout about = new GUIAbout
	{
		CustomText = new GUIStyle(), TitleText = new GUIStyle(), skinrest = new GUISkin(), VideoLogo = new MovieTexture()
	};
	/// <summary>
	/// Saved before the test runs, so that Dispose can put back the values the tests overwrite.
	/// </summary>
	private readonly string themaddress = GUIAbout.themaddress;
	private readonly RuntimePlatform platform = Application.platform;

	public void Dispose()
	{
		GUIAbout.unlocked = false;
		GUIAbout.koins = 0;
		GUIAbout.expiration = string.Empty;
		GUIAbout.themaddress = themaddress;
		GUISettingss.lite = false;
		Screen.width = 1024;
		Screen.height = 768;
		Application.platform = platform;
		GUI.typed.Clear();
		MonoBehaviour.coroutines.Clear();
	}

	private void Frame()
	{
		MonoBehaviour.RunFrame(about);
	}

	private static GUI.Control Drawn(string text)
	{
		// Null when no control shows that text; throws when two do, so a duplicated control also
		// fails the test.
		return GUI.drawn.SingleOrDefault(c => c.text == text);
	}

	// The title and, in its place, the form's messages stand at y 80.
	private static string TopLine()
	{
		return GUI.drawn.SingleOrDefault(c => c.kind == "label" && c.position.y == 80f)?.text;
	}

	[Fact]
	public void AboutScreenShowsVersionAndFormAndScalesANarrowWindow()
	{
		Frame();
		Assert.NotNull(Drawn("Version " + PlayIntroSound.gameversion));
		Assert.Contains(GUI.drawn, c => c.kind == "field" && c.name == "email");
		Assert.Contains(GUI.drawn, c => c.kind == "field" && c.name == "keycode");
		Assert.NotNull(Drawn("Blog"));
		Screen.width = 800;
		Screen.height = 600;
		Frame();
		// At 800 wide the layout is still for 1024: the label stays at 1024 / 2 - 50 = 462, and
		// the matrix scales by 800 / 1024 = 0.78125.
		Assert.Equal(GUISettingss.widthLimit / 2 - 50, Drawn("Version " + PlayIntroSound.gameversion).position.x);
		Assert.Equal(800f / GUISettingss.widthLimit, GUI.matrix.scale.x);
	}

	/// <summary>
	/// Height 1000 gives aspects 1.7, 1.85, 1.95 and 2.0; the version row goes at 1.85, the title
	/// at 1.95 and Support at 2.0, and Blog is absent in every case.
	/// </summary>
	[Theory]
	[InlineData(1700, true, true, true, false)]
	[InlineData(1850, true, false, true, false)]
	[InlineData(1950, false, false, true, false)]
	[InlineData(2000, false, false, false, false)]
	public void WideAspectsLeaveOutRows(int width, bool title, bool version, bool support, bool blog)
	{
		Screen.width = width;
		Screen.height = 1000;
		Frame();
		Assert.Equal(title, TopLine() != null);
		Assert.Equal(version, Drawn("Version " + PlayIntroSound.gameversion) != null);
		Assert.Equal(support, Drawn("Support") != null);
		Assert.Equal(blog, Drawn("Blog") != null);
	}

	[Fact]
	public void LinkButtonOpensItsPage()
	{
		Application.platform = RuntimePlatform.WindowsPlayer;
		GUI.clicked = "Website";
		Frame();
		Assert.Equal(new[] { "http://www.gamestudio.example/" }, Application.opened);
	}

	[Fact]
	public void BuyNowOpensTheWebStoreOrInLiteTheAppStore()
	{
		Application.platform = RuntimePlatform.OSXPlayer;
		GUI.clicked = "Buy Now";
		Frame();
		Assert.StartsWith("http://www.gamestudio.example/", Assert.Single(Application.opened));
		GUISettingss.lite = true;
		GUI.clicked = "Buy Now";
		Frame();
		Assert.StartsWith("http://itunes.apple.com/app/", Assert.Single(Application.opened));
		Assert.Contains(GUI.drawn, c => c.text.Contains("enjoy this Lite version"));
		Assert.DoesNotContain(GUI.drawn, c => c.kind == "field");
	}

	[Fact]
	public void UnlockFormChecksWhatIsTyped()
	{
		Frame();
		// With nothing typed, no Unlock button is drawn, so the helper below types into both
		// fields in the same frame that clicks it.
		Assert.Null(Drawn("Unlock"));
		Assert.Equal("Please fill in each field with a valid email address and key code.",
			Unlock("player@example.com", "short"));
		Assert.Equal("Invalid Email or Key Code. Please check and try again.",
			Unlock("player@example.com", new string('x', 30)));
		Assert.False(GUIAbout.unlocked);
	}

	[Theory]
	[InlineData("a b c@d", "xxxxxxxxxxxxxxxxxxxxxxxxxxxxxx")]
	[InlineData("player@example.com", "xxxxxxxxxxxxxxx\nxxxxxxxxxxxxx x")]
	public void SpacesAndNewlinesAreStrippedBeforeTheLengthCheck(string email, string key)
	{
		Assert.Equal("Please fill in each field with a valid email address and key code.", Unlock(email, key));
	}

	private string Unlock(string email, string key)
	{
		GUI.typed["email"] = email;
		GUI.typed["keycode"] = key;
		GUI.clicked = "Unlock";
		Frame();
		return TopLine();
	}

	[Fact]
	public void CheckRegisterReportsARefusedKey()
	{
		string address = "http://127.0.0.1:" + FreePort() + "/";
		using (new LicenseServer(address))
		{
			Assert.Equal("This license is not registered as a previous purchase.", Register(address + "SQLCheck.php"));
		}
	}

	[Fact]
	public void CheckRegisterWithNoServerAsksForAConnection()
	{
		Assert.Equal("You need to be connected to the Internet to register your Game.",
			Register("http://127.0.0.1:" + FreePort() + "/SQLCheck.php"));
	}

	private string Register(string address)
	{
		GUIAbout.themaddress = address;
		GUI.typed["email"] = "player@example.com";
		GUI.typed["keycode"] = new string('x', 32);
		// This Frame lets the named TextFields take the typed email and 32-character key before
		// StartCoroutine_Auto runs checkRegister to its first yield.
		Frame();
		about.StartCoroutine_Auto(about.checkRegister());
		// RunFrame resumes a coroutine only once its post is done or its wait is over; up to 500
		// frames 10 ms apart give about five seconds, and the final Frame repaints the message.
		for (int i = 0; i < 500 && MonoBehaviour.coroutines.Count > 0; i++)
		{
			Thread.Sleep(10);
			Frame();
		}
		Frame();
		Assert.False(GUIAbout.unlocked);
		return TopLine();
	}

	private static int FreePort()
	{
		// Port 0 lets the system choose a free loopback port; the listener is stopped so the test
		// can bind that port or leave it empty.
		TcpListener listener = new TcpListener(IPAddress.Loopback, 0);
		listener.Start();
		int port = ((IPEndPoint)listener.LocalEndpoint).Port;
		listener.Stop();
		return port;
	}

	[Fact]
	public void UnlockedScreenShowsCoinsOrExpiry()
	{
		GUIAbout.koins = 5;
		Frame();
		Assert.NotNull(Drawn("5 Game Coins"));
		Assert.NotNull(Drawn("Thank you for supporting our developing efforts."));
		Assert.True(about.VideoLogo.isPlaying);
		GUIAbout.koins = 0;
		GUIAbout.unlocked = true;
		GUIAbout.expiration = "2027-01-31";
		Frame();
		Assert.Equal("Subscription expires on 2027-01-31", TopLine());
	}

	[Fact]
	public void CmdLLocksAgain()
	{
		GUIAbout.unlocked = true;
		GUIAbout.koins = 3;
		// GetKey and GetKeyDown read separate sets, which RunFrame empties after each frame, so
		// both are filled; l alone leaves the screen unlocked.
		Input.held.Add("l");
		Input.pressed.Add("l");
		Frame();
		Assert.True(GUIAbout.unlocked);
		Input.held.UnionWith(new[] { "left cmd", "l" });
		Input.pressed.Add("l");
		Frame();
		Assert.False(GUIAbout.unlocked);
		Assert.Equal(0, GUIAbout.koins);
		Frame();
		Assert.Contains(GUI.drawn, c => c.kind == "field" && c.name == "keycode");
	}

	[Fact]
	public void MacAddressOnWindowsComesFromMacFinder()
	{
		Application.platform = RuntimePlatform.WindowsPlayer;
		string mac = GUIAbout.getMacAddress();
		Assert.Equal(MacFinder.GetMacAddress(), mac);
		// The pattern accepts an empty string, six dash-separated hex pairs, or thirteen or more
		// hex digits.
		Assert.Matches("^(|([0-9A-F]{2}-){5}[0-9A-F]{2}|[0-9A-F]{13,})$", mac);
		Assert.Equal("hello\n", Shell.shell("echo", "hello"));
	}
}
