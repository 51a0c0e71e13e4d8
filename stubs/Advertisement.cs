// Stand-in for Unity's ad service (UnityEngine.Advertisements): it reaches no network,
// and an ad shown is printed as one line.
namespace UnityEngine.Advertisements
{
	public static class Advertisement
	{
		internal static bool initialized;

		public static bool isSupported { get { return true; } }
		public static bool allowPrecache { get; set; }

		public static void Initialize(string appId, bool testMode)
		{
			initialized = true;
		}

		public static bool isReady() { return initialized; }

		public static void Show()
		{
			Debug.Print("ad", "shown");
		}
	}
}
