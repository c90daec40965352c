// Stand-in for Steamworks.NET, a sign-in service that is not running here: Init and Initialized
// answer false, so nothing reads the Steam client's language.
namespace Steamworks
{
    public static class SteamAPI
    {
        public static bool Init() { return false; }
    }

    public static class SteamApps
    {
        public static string GetCurrentGameLanguage() { return ""; }
    }
}

/// <summary>The Steamworks.NET helper component: never initialized here.</summary>
public class SteamManager : UnityEngine.MonoBehaviour
{
    public static bool Initialized { get { return false; } }
}
