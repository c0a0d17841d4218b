/*
 * Draws the about and licensing screen with Unity's immediate-mode GUI, and checks purchase keys
 * against remote PHP endpoints. OnGUI scales the layout for narrow screens and shows either the
 * unlocked state or an email and key form. When Unlock is pressed with a key matching one of three
 * hashes of the email, it records the platform and hardware address and starts checkRegister.
 * checkRegister picks the subscription, coin or plain license endpoint by which hash matched,
 * posts the key, and from the reply sets the static unlocked, koins and expiration fields that
 * OnGUI reads, or sets messageString. The three registration coroutines claim an unassigned key
 * for this machine, and Update lets Cmd+L clear the unlocked state and coins.
 */
using System.Collections;

[System.Serializable]
public partial class GUIAbout : UnityEngine.MonoBehaviour
{
	private string emailString;

	private string keycodeString;

	/// <summary>
	/// Text shown across the top of the locked form; while it is non-empty the title and version
	/// labels are hidden.
	/// </summary>
	private string messageString;

	public UnityEngine.GUIStyle CustomText;

	public UnityEngine.GUIStyle TitleText;

	public UnityEngine.MovieTexture VideoLogo;

	/// <summary>
	/// Alphabet for generatePassword once its spaces are removed, so a generated key never holds a
	/// space that the Unlock handler would strip from the typed key.
	/// </summary>
	[System.NonSerialized]
	public static string AsciiChars =
		"                                 ! #$%&'()*+,-./0123456789:;<=>?@ABCDEFGHIJKLMNOPQRSTUVWXYZ[ ]^_`abcdefghijklmnopqrstuvwxyz{|}~ ";

	/// <summary>
	/// Static, so the value is shared by every GUIAbout and outlives the object; checkRegister sets
	/// it and Update clears it.
	/// </summary>
	[System.NonSerialized]
	public static bool unlocked;

	[System.NonSerialized]
	public static object macappstore;

	/// <summary>
	/// Held as object and cast to string when posted in a form; it keeps its last value if no
	/// platform check in OnGUI matches.
	/// </summary>
	[System.NonSerialized]
	public static object theplatform;

	[System.NonSerialized]
	public static object themacaddress;

	/// <summary>
	/// Game coin count from a coin key reply; any value above zero shows the unlocked view even
	/// while unlocked is false.
	/// </summary>
	[System.NonSerialized]
	public static int koins;

	[System.NonSerialized]
	public static bool coincharged;

	private string theabouttext;

	/// <summary>
	/// Endpoint for a plain license key, whose reply is used whole rather than split.
	/// </summary>
	[System.NonSerialized]
	public static string themaddress = "http://www.gamestudio.example/pppelmfhustyeurmnv/SQLCheck.php";

	[System.NonSerialized]
	public static string thepaddress = "http://www.gamestudio.example/pppelmfhustyeurmnv/PPPCheck.php";

	[System.NonSerialized]
	public static string theppaddress = "http://www.gamestudio.example/pppelmfhustyeurmnv/PPPSubs.php";

	[System.NonSerialized]
	public static string thesaddress = "http://www.gamestudio.example/pppelmfhustyeurmnv/MSSCheck.php";

	/// <summary>
	/// Date text from the subscription reply; empty means no subscription, and OnGUI shows the
	/// expiry line or the title depending on it.
	/// </summary>
	[System.NonSerialized]
	public static string expiration = string.Empty;

	/// <summary>
	/// How far above screen center the about text starts: 0 when unlocked, 10 for the lite build,
	/// 30 for the locked form.
	/// </summary>
	private int textposition;

	/// <summary>
	/// Last reply text or the marker Error; checkRegister branches on it, and a registration
	/// coroutine overwrites it when its post ends.
	/// </summary>
	private string theresult;

	public UnityEngine.GUISkin skinrest;

	public GUIAbout()
	{
		emailString = string.Empty;
		keycodeString = string.Empty;
		messageString = string.Empty;
	}

	/// <summary>
	/// GetKeyDown fires once per press, so holding either Command key and pressing L clears
	/// unlocked and koins for this session; the PlayerPrefs values saved by checkRegister are left
	/// as they are.
	/// </summary>
	public void Update()
	{
		if (UnityEngine.Input.GetKeyDown("l") &&
		    (UnityEngine.Input.GetKey("left cmd") || UnityEngine.Input.GetKey("right cmd")))
		{
			unlocked = false;
			koins = 0;
		}
	}

	public void OnGUI()
	{
		int width;
		int height;
		// Below the width limit the GUI matrix scales everything down and the layout is computed
		// in unscaled units; with a limit of 1024 and an 800×600 screen the scale is 0.78125 and
		// the layout is 1024 wide and 768 high.
		if (UnityEngine.Screen.width < GUISettingss.widthLimit)
		{
			UnityEngine.GUI.matrix = UnityEngine.Matrix4x4.TRS(UnityEngine.Vector3.zero,
				UnityEngine.Quaternion.AngleAxis(0.0f, new UnityEngine.Vector3(0.0f, 1f, 0.0f)),
				new UnityEngine.Vector3(1f * UnityEngine.Screen.width / GUISettingss.widthLimit,
					1f * UnityEngine.Screen.width / GUISettingss.widthLimit, 1f));
			width = GUISettingss.widthLimit;
			height = GUISettingss.widthLimit * UnityEngine.Screen.height / UnityEngine.Screen.width;
		}
		else
		{
			width = UnityEngine.Screen.width;
			height = UnityEngine.Screen.height;
		}
		UnityEngine.GUI.skin = skinrest;
		// Coins alone are enough for the unlocked view, so a coin key shows the logo without
		// setting unlocked.
		if (unlocked || koins > 0)
		{
			UnityEngine.GUI.Box(new UnityEngine.Rect(width / 2 - 160, height / 2 - 250, 320f, 240f),
				VideoLogo);
			// Loop and Play are called on every GUI event; they keep the logo movie running while
			// this view is drawn.
			VideoLogo.loop = true;
			VideoLogo.Play();
			textposition = 0;
			// On screens at least twice as wide as tall the coin and expiry line is skipped to
			// leave room.
			if (!(UnityEngine.Camera.main.aspect >= 2f))
			{
				if (koins > 0)
				{
					UnityEngine.GUI.Label(new UnityEngine.Rect(width / 2 - 200, 80f, 400f, 50f),
						koins + " Game Coins", TitleText);
				}
				// The expiry line shows only for a subscription unlock without coins, so a coin
				// count always takes that slot.
				if (koins == 0 && unlocked && expiration != string.Empty)
				{
					UnityEngine.GUI.Label(new UnityEngine.Rect(width / 2 - 300, 80f, 600f, 50f),
						"Subscription expires on " + expiration, TitleText);
				}
			}
			theabouttext = "Thank you for supporting our developing efforts.";
		}
		else
		{
			if (GUISettingss.lite)
			{
				UnityEngine.GUI.Box(
					new UnityEngine.Rect(width / 2 - 160, height / 2 - 250, 320f, 240f), VideoLogo);
				VideoLogo.loop = true;
				VideoLogo.Play();
				textposition = 10;
				theabouttext =
					"If you enjoy this Lite version, please support our efforts by purchasing the full version.";
				if (UnityEngine.GUI.Button(
					new UnityEngine.Rect(width / 2 + 120, height / 2 - 30, 120f, 60f),
					"Buy Now"))
				{
					UnityEngine.Application.OpenURL("http://itunes.apple.com/app/kubix/idYOUR_APP_ID?mt=12");
				}
			}
			else
			{
				UnityEngine.GUI.Label(
					new UnityEngine.Rect(width / 2 - 240, height / 2 - 250, 140f, 60f),
					"Email", CustomText);
				UnityEngine.GUI.SetNextControlName("email");
				emailString = UnityEngine.GUI.TextField(
					new UnityEngine.Rect(width / 2 - 240, height / 2 - 220, 480f, 60f),
					emailString);
				UnityEngine.GUI.Label(
					new UnityEngine.Rect(width / 2 - 240, height / 2 - 150, 180f, 60f),
					"Key Code", CustomText);
				UnityEngine.GUI.SetNextControlName("keycode");
				keycodeString = UnityEngine.GUI.TextField(
					new UnityEngine.Rect(width / 2 - 240, height / 2 - 120, 480f, 60f),
					keycodeString);
				if (messageString != string.Empty)
				{
					UnityEngine.GUI.Label(
						new UnityEngine.Rect(width / 2 - 400, 80f, 800f, 60f), messageString,
						TitleText);
				}
				// Unlock is drawn only when a key is typed, and Buy Now below uses the same
				// rectangle only when the key is empty, so one of the two buttons appears there.
				if (keycodeString != string.Empty && UnityEngine.GUI.Button(
					new UnityEngine.Rect(width / 2 + 120, height / 2 - 30, 120f, 60f),
					"Unlock"))
				{
					// Spaces and newlines are removed from both fields before checking, so a
					// pasted key with line breaks still compares equal to the generated one.
					emailString = emailString.Trim();
					emailString = emailString.Replace(" ", string.Empty);
					emailString = emailString.Replace("\n", string.Empty);
					keycodeString = keycodeString.Trim();
					keycodeString = keycodeString.Replace(" ", string.Empty);
					keycodeString = keycodeString.Replace("\n", string.Empty);
					// A generated key is 32 characters, one per SHA-256 byte, so anything under 30
					// is rejected before hashing; an email under 7 characters is rejected too.
					if (emailString.Length < 7 || keycodeString.Length < 30)
					{
						messageString =
							"Please fill in each field with a valid email address and key code.";
					}
					else
					{
						// Only one of these checks can match the current platform; on any other
						// platform theplatform keeps its previous value.
						if (UnityEngine.Application.platform == UnityEngine.RuntimePlatform.OSXEditor)
						{
							theplatform = "Mac OS X - Editor";
						}
						if (UnityEngine.Application.platform == UnityEngine.RuntimePlatform.OSXWebPlayer)
						{
							theplatform = "Mac OS X - Web";
						}
						if (UnityEngine.Application.platform == UnityEngine.RuntimePlatform.OSXPlayer)
						{
							theplatform = "Mac OS X";
						}
						if (UnityEngine.Application.platform == UnityEngine.RuntimePlatform.OSXDashboardPlayer)
						{
							theplatform = "Mac OS X - Widget";
						}
						if (UnityEngine.Application.platform == UnityEngine.RuntimePlatform.WindowsPlayer)
						{
							theplatform = "Windows";
						}
						if (UnityEngine.Application.platform == UnityEngine.RuntimePlatform.LinuxPlayer)
						{
							theplatform = "Linux";
						}
						if (UnityEngine.Application.platform == UnityEngine.RuntimePlatform.WindowsWebPlayer)
						{
							theplatform = "Windows - Web";
						}
						// A match only shows the key belongs to this email and key type;
						// checkRegister then asks the server whether the key is registered and to
						// which machine.
						System.String text3 = generatePassword(emailString, "Subscription");
						System.String text4 = generatePassword(emailString, "Kubix");
						System.String text5 = generatePassword(emailString, "PayPerPlay");
						if (text4 != keycodeString && text5 != keycodeString && text3 != keycodeString)
						{
							messageString = "Invalid Email or Key Code. Please check and try again.";
							unlocked = false;
						}
						else
						{
							// The hardware address must be set before checkRegister runs, since it
							// compares the server reply against it.
							themacaddress = getMacAddress();
							StartCoroutine_Auto(checkRegister());
						}
					}
				}
				textposition = 30;
				theabouttext =
					"If you enjoy this game and want to unlock the unlimited version, please support our efforts by purchasing a license, some game coins or a monthly subscription service.";
				if (keycodeString == string.Empty && UnityEngine.GUI.Button(
					new UnityEngine.Rect(width / 2 + 120, height / 2 - 30, 120f, 60f),
					"Buy Now"))
				{
					// On Linux the page opens through xdg-open via Shell instead of
					// Application.OpenURL, and the same split is used for every link button below.
					if (UnityEngine.Application.platform == UnityEngine.RuntimePlatform.LinuxPlayer)
					{
						Shell.shell("xdg-open", "http://www.gamestudio.example/Kubix/index.html");
					}
					else
					{
						UnityEngine.Application.OpenURL("http://www.gamestudio.example/Kubix/index.html");
					}
				}
			}
		}
		// The title and version appear only when no subscription date, no coins and no message
		// take the top of the screen.
		if (expiration == string.Empty && koins < 1 && messageString == string.Empty)
		{
			// Each lower threshold hides a label on a less wide screen: the title goes at an
			// aspect of 1.9 and the version at 1.8.
			if (!(UnityEngine.Camera.main.aspect >= 1.9f))
			{
				if (GUISettingss.lite)
				{
					UnityEngine.GUI.Label(
						new UnityEngine.Rect(width / 2 - 100, 80f, 200f, 40f), "Kubix Lite",
						TitleText);
				}
				else
				{
					UnityEngine.GUI.Label(
						new UnityEngine.Rect(width / 2 - 100, 80f, 200f, 40f), "Kubix",
						TitleText);
				}
			}
			if (!(UnityEngine.Camera.main.aspect >= 1.8f))
			{
				UnityEngine.GUI.Label(
					new UnityEngine.Rect(width / 2 - 50, 110f, 200f, 40f),
					"Version " + PlayIntroSound.gameversion, CustomText);
			}
		}
		// textposition, set in the branches above, moves this text up so it does not overlap the
		// form or logo.
		UnityEngine.GUI.Label(
			new UnityEngine.Rect(width / 2 - 240, height / 2 - textposition, 340f, 300f),
			theabouttext, CustomText);
		UnityEngine.GUI.Label(
			new UnityEngine.Rect(width / 2 - 240, height / 2 + 60, 340f, 20f),
			"Send us your feedback or comments to info@gamestudio.example.", CustomText);
		if (UnityEngine.GUI.Button(
			new UnityEngine.Rect(width / 2 + 120, height / 2 + 40, 120f, 60f), "Email"))
		{
			if (UnityEngine.Application.platform == UnityEngine.RuntimePlatform.LinuxPlayer)
			{
				Shell.shell("xdg-open", "mailto:info@gamestudio.example?subject=Kubix");
			}
			else
			{
				UnityEngine.Application.OpenURL("mailto:info@gamestudio.example?subject=Kubix");
			}
		}
		UnityEngine.GUI.Label(
			new UnityEngine.Rect(width / 2 - 240, height / 2 + 130, 340f, 20f),
			"Find more games and information about us on our website.", CustomText);
		if (UnityEngine.GUI.Button(
			new UnityEngine.Rect(width / 2 + 120, height / 2 + 110, 120f, 60f), "Website"))
		{
			if (UnityEngine.Application.platform == UnityEngine.RuntimePlatform.LinuxPlayer)
			{
				Shell.shell("xdg-open", "http://www.gamestudio.example/");
			}
			else
			{
				UnityEngine.Application.OpenURL("http://www.gamestudio.example/");
			}
		}
		UnityEngine.GUI.Label(
			new UnityEngine.Rect(width / 2 - 240, height / 2 + 200, 340f, 20f),
			"Read the Software License Agreement.", CustomText);
		if (UnityEngine.GUI.Button(
			new UnityEngine.Rect(width / 2 + 120, height / 2 + 180, 120f, 60f), "SLA"))
		{
			if (UnityEngine.Application.platform == UnityEngine.RuntimePlatform.LinuxPlayer)
			{
				Shell.shell("xdg-open", "http://www.gamestudio.example/License/License.html");
			}
			else
			{
				UnityEngine.Application.OpenURL("http://www.gamestudio.example/License/License.html");
			}
		}
		// Support and Blog rows sit lowest and are dropped on wide screens, at aspects of 2 and
		// 1.65, where they would fall off the bottom.
		if (!(UnityEngine.Camera.main.aspect >= 2f))
		{
			UnityEngine.GUI.Label(
				new UnityEngine.Rect(width / 2 - 240, height / 2 + 270, 340f, 20f),
				"Know how to get product support.", CustomText);
			if (UnityEngine.GUI.Button(
				new UnityEngine.Rect(width / 2 + 120, height / 2 + 250, 120f, 60f),
				"Support"))
			{
				if (UnityEngine.Application.platform == UnityEngine.RuntimePlatform.LinuxPlayer)
				{
					Shell.shell("xdg-open", "http://www.gamestudio.example/Support/index.html");
				}
				else
				{
					UnityEngine.Application.OpenURL("http://www.gamestudio.example/Support/index.html");
				}
			}
		}
		if (!(UnityEngine.Camera.main.aspect >= 1.65f))
		{
			UnityEngine.GUI.Label(
				new UnityEngine.Rect(width / 2 - 240, height / 2 + 340, 340f, 20f),
				"Check out what's new in this version.", CustomText);
			if (UnityEngine.GUI.Button(
				new UnityEngine.Rect(width / 2 + 120, height / 2 + 320, 120f, 60f), "Blog"))
			{
				if (UnityEngine.Application.platform == UnityEngine.RuntimePlatform.LinuxPlayer)
				{
					Shell.shell("xdg-open", "http://www.gamestudio.example/Blog/index.html");
				}
				else
				{
					UnityEngine.Application.OpenURL("http://www.gamestudio.example/Blog/index.html");
				}
			}
		}
	}

	/// <summary>
	/// Posts the key, platform and hardware address to bind an Unassigned plain license key to this
	/// machine; on a network error it sets Error and a message, otherwise it stores the reply in
	/// theresult.
	/// </summary>
	public IEnumerator gameRegistration()
	{
		UnityEngine.WWWForm myform = new UnityEngine.WWWForm();
		myform.AddField("id", "null");
		myform.AddField("Game", "Kubix");
		myform.AddField("OS", (string)theplatform);
		myform.AddField("Key", keycodeString);
		myform.AddField("MAC", (string)themacaddress);
		UnityEngine.WWW registration_post =
			new UnityEngine.WWW("http://www.gamestudio.example/pppelmfhustyeurmnv/SQLMod.php", myform);
		yield return registration_post;
		if (!string.IsNullOrEmpty(registration_post.error))
		{
			messageString = "You need to be connected to the Internet to register your Game.";
			theresult = "Error";
		}
		else
		{
			theresult = registration_post.text;
		}
	}

	/// <summary>
	/// Works as gameRegistration does but for a coin key, on its own endpoint and without the Game
	/// field.
	/// </summary>
	public IEnumerator PPPRegistration()
	{
		UnityEngine.WWWForm myform = new UnityEngine.WWWForm();
		myform.AddField("id", "null");
		myform.AddField("OS", (string)theplatform);
		myform.AddField("Key", keycodeString);
		myform.AddField("MAC", (string)themacaddress);
		UnityEngine.WWW registration_post =
			new UnityEngine.WWW("http://www.gamestudio.example/pppelmfhustyeurmnv/PPPMod.php", myform);
		yield return registration_post;
		if (!string.IsNullOrEmpty(registration_post.error))
		{
			messageString = "You need to be connected to the Internet to finish the registration.";
			theresult = "Error";
		}
		else
		{
			theresult = registration_post.text;
		}
	}

	/// <summary>
	/// Works as PPPRegistration does but for a subscription key, on its own endpoint.
	/// </summary>
	public IEnumerator MSSRegistration()
	{
		UnityEngine.WWWForm myform = new UnityEngine.WWWForm();
		myform.AddField("id", "null");
		myform.AddField("OS", (string)theplatform);
		myform.AddField("Key", keycodeString);
		myform.AddField("MAC", (string)themacaddress);
		UnityEngine.WWW registration_post =
			new UnityEngine.WWW("http://www.gamestudio.example/pppelmfhustyeurmnv/MSSMod.php", myform);
		yield return registration_post;
		if (!string.IsNullOrEmpty(registration_post.error))
		{
			messageString = "You need to be connected to the Internet to finish the registration.";
			theresult = "Error";
		}
		else
		{
			theresult = registration_post.text;
		}
	}

	/// <summary>
	/// Runs after the Unlock button has matched a key. It regenerates the hashes to pick the
	/// endpoint, posts the key, retries once after two seconds if the reply text is null, and then
	/// maps theresult to an outcome: Error means no connection, empty means the key was never sold,
	/// Unassigned starts a registration coroutine and unlocks, this machine's address unlocks, and
	/// any other value means another computer holds the key.
	/// </summary>
	public IEnumerator checkRegister()
	{
		string tempdate = null;
		string validity = null;
		int tempkoins = 0;
		string substemp = generatePassword(emailString, "Subscription");
		UnityEngine.WWW macaddress_post;
		if (substemp == keycodeString)
		{
			UnityEngine.WWWForm subsform = new UnityEngine.WWWForm();
			subsform.AddField("id", "null");
			subsform.AddField("Key", keycodeString);
			// The form carries only the key; the server answers with who holds it.
			macaddress_post = new UnityEngine.WWW(thesaddress, subsform);
			yield return macaddress_post;
			string[] subslines;
			if (!string.IsNullOrEmpty(macaddress_post.error))
			{
				messageString = "You need to be connected to the Internet to register your license.";
				theresult = "Error";
			}
			else
			{
				theresult = macaddress_post.text;
				if (theresult != null && theresult != string.Empty)
				{
					// Removing "<br" and splitting on '>' turns a reply such as "<br>A<br>B<br>C"
					// into "", "A", "B", "C", so part 1 is the holder, part 2 the expiry date and
					// part 3 the validity; the reply must have at least four parts.
					theresult = theresult.Replace("<br", string.Empty);
					subslines = theresult.Split(">"[0]);
					theresult = subslines[1];
					tempdate = subslines[2];
					validity = subslines[3];
				}
			}
			// theresult stays null only if the post had no error but its text was null; then the
			// request is sent once more after two seconds.
			if (theresult == null)
			{
				yield return new UnityEngine.WaitForSeconds(2f);
				macaddress_post = new UnityEngine.WWW(thesaddress, subsform);
				yield return macaddress_post;
				if (!string.IsNullOrEmpty(macaddress_post.error))
				{
					messageString =
						"You need to be connected to the Internet to register your license.";
					theresult = "Error";
				}
				else
				{
					theresult = macaddress_post.text;
					if (theresult != null && theresult != string.Empty)
					{
						theresult = theresult.Replace("<br", string.Empty);
						subslines = theresult.Split(">"[0]);
						theresult = subslines[1];
						tempdate = subslines[2];
						validity = subslines[3];
					}
				}
			}
			if (theresult == null)
			{
				messageString = "Please wait one second and try again.";
			}
			if (theresult == string.Empty)
			{
				messageString = "This license is not registered as a previous purchase.";
			}
			// An expired subscription sets the message and skips both unlock paths, but the holder
			// check below still runs and can replace the message.
			if (validity == "EXPIRED")
			{
				messageString = "This subscription has expired. Please visit gamestudio.example to renew it.";
			}
			else
			{
				if (theresult == "Unassigned")
				{
					// StartCoroutine_Auto runs MSSRegistration only up to its first yield, so its
					// post finishes in the background while the code below runs at once.
					StartCoroutine_Auto(MSSRegistration());
					if (!(theresult == "Error"))
					{
						unlocked = true;
						expiration = tempdate;
						// Email and key are saved in PlayerPrefs only on a successful unlock.
						UnityEngine.PlayerPrefs.SetString("Email", emailString);
						UnityEngine.PlayerPrefs.SetString("KeyCode", keycodeString);
					}
				}
				if (theresult == (string)themacaddress)
				{
					unlocked = true;
					expiration = tempdate;
					UnityEngine.PlayerPrefs.SetString("Email", emailString);
					UnityEngine.PlayerPrefs.SetString("KeyCode", keycodeString);
				}
			}
			// Any reply that is not one of the known outcomes is taken as the address of another
			// machine holding this key.
			if (!(theresult == "Error") && !(theresult == null) && !(theresult == (string)themacaddress) &&
			    !(theresult == string.Empty) && !(theresult == "Unassigned"))
			{
				messageString = "Another computer is registered with these credentials.";
			}
		}
		else
		{
			string kointemp = generatePassword(emailString, "PayPerPlay");
			if (kointemp == keycodeString)
			{
				// Coins are cleared before the request, so a failed or refused coin check leaves
				// none.
				koins = 0;
				UnityEngine.WWWForm pppform = new UnityEngine.WWWForm();
				pppform.AddField("id", "null");
				pppform.AddField("Key", keycodeString);
				macaddress_post = new UnityEngine.WWW(thepaddress, pppform);
				yield return macaddress_post;
				string[] lines;
				if (!string.IsNullOrEmpty(macaddress_post.error))
				{
					messageString =
						"You need to be connected to the Internet to register your license.";
					theresult = "Error";
				}
				else
				{
					theresult = macaddress_post.text;
					if (theresult != null && theresult != string.Empty)
					{
						theresult = theresult.Replace("<br", string.Empty);
						lines = theresult.Split(">"[0]);
						theresult = lines[1];
						// For a coin key part 1 is the holder and part 2 the remaining coin count.
						tempkoins = UnityScript.Lang.UnityBuiltins.parseInt(lines[2]);
					}
				}
				if (theresult == null)
				{
					yield return new UnityEngine.WaitForSeconds(2f);
					macaddress_post = new UnityEngine.WWW(thepaddress, pppform);
					yield return macaddress_post;
					if (!string.IsNullOrEmpty(macaddress_post.error))
					{
						messageString =
							"You need to be connected to the Internet to register your license.";
						theresult = "Error";
					}
					else
					{
						theresult = macaddress_post.text;
						if (theresult != null && theresult != string.Empty)
						{
							theresult = theresult.Replace("<br", string.Empty);
							lines = theresult.Split(">"[0]);
							theresult = lines[1];
							tempkoins = UnityScript.Lang.UnityBuiltins.parseInt(lines[2]);
						}
					}
				}
				if (theresult == null)
				{
					UnityEngine.MonoBehaviour.print(theresult);
					messageString = "Please wait one second and try again.";
				}
				if (theresult == string.Empty)
				{
					messageString = "This license is not registered as a previous purchase.";
				}
				if (theresult == "Unassigned")
				{
					StartCoroutine_Auto(PPPRegistration());
					if (!(theresult == "Error"))
					{
						// A coin key never sets unlocked; access comes from koins being above
						// zero.
						unlocked = false;
						koins = tempkoins;
						UnityEngine.PlayerPrefs.SetString("Email", emailString);
						UnityEngine.PlayerPrefs.SetString("KeyCode", keycodeString);
						// A count under 1 sets the message and forces koins to 0, so a negative
						// reply never reaches OnGUI.
						if (tempkoins < 1)
						{
							messageString =
								"Your game coins are finished. Please visit www.gamestudio.example to purchase some more.";
							koins = 0;
						}
					}
				}
				if (theresult == (string)themacaddress)
				{
					unlocked = false;
					koins = tempkoins;
					UnityEngine.PlayerPrefs.SetString("Email", emailString);
					UnityEngine.PlayerPrefs.SetString("KeyCode", keycodeString);
					if (tempkoins < 1)
					{
						messageString = "Your game coins are finished. Purchase some more at gamestudio.example.";
						koins = 0;
					}
				}
				if (!(theresult == "Error") && !(theresult == null) && !(theresult == (string)themacaddress) &&
				    !(theresult == string.Empty) && !(theresult == "Unassigned"))
				{
					messageString = "Another computer is registered with these credentials.";
				}
			}
			else
			{
				// Neither a subscription nor a coin hash matched, so the Unlock check in OnGUI
				// means the plain license hash did, and the whole reply text is the holder.
				UnityEngine.WWWForm myform = new UnityEngine.WWWForm();
				myform.AddField("id", "null");
				myform.AddField("Game", "Kubix");
				myform.AddField("Key", keycodeString);
				macaddress_post = new UnityEngine.WWW(themaddress, myform);
				yield return macaddress_post;
				if (!string.IsNullOrEmpty(macaddress_post.error))
				{
					messageString = "You need to be connected to the Internet to register your Game.";
					theresult = "Error";
				}
				else
				{
					theresult = macaddress_post.text;
				}
				if (theresult == null)
				{
					yield return new UnityEngine.WaitForSeconds(2f);
					macaddress_post = new UnityEngine.WWW(themaddress, myform);
					yield return macaddress_post;
					if (!string.IsNullOrEmpty(macaddress_post.error))
					{
						messageString = "You need to be connected to the Internet to register your Game.";
						theresult = "Error";
					}
					else
					{
						theresult = macaddress_post.text;
					}
				}
				if (theresult == null)
				{
					UnityEngine.MonoBehaviour.print(theresult);
					messageString = "Please wait one second and try again.";
				}
				if (theresult == string.Empty)
				{
					messageString = "This license is not registered as a previous purchase.";
				}
				if (theresult == "Unassigned")
				{
					StartCoroutine_Auto(gameRegistration());
					if (!(theresult == "Error"))
					{
						unlocked = true;
						UnityEngine.PlayerPrefs.SetString("Email", emailString);
						UnityEngine.PlayerPrefs.SetString("KeyCode", keycodeString);
					}
				}
				if (theresult == (string)themacaddress)
				{
					unlocked = true;
					UnityEngine.PlayerPrefs.SetString("Email", emailString);
					UnityEngine.PlayerPrefs.SetString("KeyCode", keycodeString);
				}
				if (!(theresult == "Error") && !(theresult == null) && !(theresult == (string)themacaddress) &&
				    !(theresult == string.Empty) && !(theresult == "Unassigned"))
				{
					messageString = "Another computer is registered with these credentials.";
				}
			}
		}
	}

	/// <summary>
	/// Returns this machine's hardware address on Windows, macOS and Linux players and the macOS
	/// editor, and null on any other platform.
	/// </summary>
	public static string getMacAddress()
	{
		string result = null;
		if (UnityEngine.Application.platform == UnityEngine.RuntimePlatform.WindowsPlayer)
		{
			result = MacFinder.GetMacAddress();
		}
		if (UnityEngine.Application.platform == UnityEngine.RuntimePlatform.OSXEditor ||
		    UnityEngine.Application.platform == UnityEngine.RuntimePlatform.OSXPlayer)
		{
			// On macOS the address follows "ether " in the ifconfig output for en0; skipping those
			// 6 characters and taking 17 gives the xx:xx:xx:xx:xx:xx form.
			result = Shell.shell("/sbin/ifconfig", "en0");
			result = result.Substring(result.IndexOf("ether") + 6, 17);
		}
		if (UnityEngine.Application.platform == UnityEngine.RuntimePlatform.LinuxPlayer)
		{
			result = Shell.shell("ifconfig", "-a");
			// On Linux the 17 characters taken end two characters before the first newline of the
			// ifconfig -a output.
			result = result.Substring(result.IndexOf("\n") - 19, 17);
		}
		return result;
	}

	// The key of a purchase: a hash of the email and the name, written with the printable characters
	// of AsciiChars.
	private static string generatePassword(string email, string name)
	{
		// Removing the spaces leaves only the characters a key may use.
		string letters = AsciiChars.Replace(" ", string.Empty);
		// The newline keeps email and name apart in the hashed text, so different pairs with the
		// same concatenation hash differently.
		byte[] hash = System.Security.Cryptography.SHA256.HashData(
			System.Text.Encoding.UTF8.GetBytes(email + "\n" + name));
		string password = string.Empty;
		foreach (byte b in hash)
		{
			// Each of the 32 hash bytes picks one letter by remainder, so a byte equal to the
			// alphabet length maps to the first letter; the key is always 32 characters.
			password += letters[b % letters.Length];
		}
		return password;
	}
}
