[System.Serializable]
public partial class GUISettingss : UnityEngine.MonoBehaviour
{
	// The narrowest width the screens are laid out for; a narrower window is scaled down to it.
	[System.NonSerialized]
	public static int widthLimit = 1024;

	// True in the Lite build.
	[System.NonSerialized]
	public static bool lite;
}
