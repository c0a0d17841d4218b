/// <summary>
/// Returns the hex physical address of the first network interface with at least 12 characters,
/// dash-separating byte pairs only when it has exactly 12.
/// </summary>
public class MacFinder
{
	public MacFinder() {}

	public static string GetMacAddress() {
		string macAddresses = string.Empty;

		foreach (System.Net.NetworkInformation.NetworkInterface nic in System.Net.NetworkInformation.NetworkInterface.GetAllNetworkInterfaces()) {
			string hexAdd = nic.GetPhysicalAddress().ToString();
			if (!string.IsNullOrEmpty(hexAdd) && hexAdd.Length >= 12) {
				macAddresses = hexAdd;
				break;
			}
		}

		// Longer addresses come back unformatted, and an empty string comes back when no interface
		// qualifies.
		if (macAddresses.Length == 12) {
			string draft = string.Empty;

			// For example, "001A2B3C4D5E" becomes "00-1A-2B-3C-4D-5E".
			draft = macAddresses.Substring(0, 2) + "-" + macAddresses.Substring(2, 2) + "-" +
				macAddresses.Substring(4, 2) + "-" + macAddresses.Substring(6, 2) + "-" +
					macAddresses.Substring(8, 2) + "-" + macAddresses.Substring(10, 2);

			macAddresses = draft;
		}

		return macAddresses;
	}
}
