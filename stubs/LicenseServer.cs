// A stand-in for the game's licence server (the *.php addresses in GUIAbout), not the server itself.
// It listens on the loopback address it is given and answers every request with an empty body, the
// server's answer when no purchase is on record for a key. It always refuses: nothing in it looks at
// the key, and nothing can make it accept one.
using System;
using System.Net;

public sealed class LicenseServer : IDisposable
{
	private readonly HttpListener listener = new HttpListener();

	public LicenseServer(string prefix)
	{
		listener.Prefixes.Add(prefix);
		listener.Start();
		Serve();
	}

	private async void Serve()
	{
		try
		{
			while (true)
			{
				HttpListenerContext context = await listener.GetContextAsync();
				context.Response.Close();
			}
		}
		catch (Exception) when (!listener.IsListening)
		{
		}
	}

	public void Dispose()
	{
		listener.Close();
	}
}
