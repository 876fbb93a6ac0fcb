// Stand-in for Steam's API as the scripts call it: SteamManager.Initialized, Callback<T>.Create and
// GameOverlayActivated_t. Steam's client is a platform service that is not rebuilt: nothing is
// initialized unless the host's part says so (SteamManager.StartClient), and the host's part
// raises the overlay callback (Callback<T>.Raise) to the handlers created.
using System.Collections.Generic;

namespace Steamworks
{
	public struct GameOverlayActivated_t
	{
		public byte m_bActive;
	}

	public static class SteamManager
	{
		public static bool Initialized { get; private set; }

		/// <summary>The host's part: the Steam client is running (or not) from now on.</summary>
		public static void StartClient(bool running)
		{
			Initialized = running;
		}
	}

	public class Callback<T>
	{
		public delegate void DispatchDelegate(T param);

		static readonly List<Callback<T>> created = new List<Callback<T>>();
		readonly DispatchDelegate handler;

		Callback(DispatchDelegate handler) { this.handler = handler; }

		public static Callback<T> Create(DispatchDelegate func)
		{
			var callback = new Callback<T>(func);
			created.Add(callback);
			return callback;
		}

		/// <summary>The host's part: the client sends this event to every handler created.</summary>
		public static void Raise(T param)
		{
			foreach (Callback<T> c in created.ToArray()) c.handler(param);
		}

		/// <summary>The host's part: forget the handlers (a new test).</summary>
		public static void Clear() { created.Clear(); }
	}
}
