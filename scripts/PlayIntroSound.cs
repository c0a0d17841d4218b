[System.Serializable]
public partial class PlayIntroSound : UnityEngine.MonoBehaviour
{
	/// <summary>
	/// The about screen draws "Version " followed by this value.
	/// </summary>
	[System.NonSerialized]
	public static string gameversion = "1.0";
}
