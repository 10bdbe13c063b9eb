// Stand-in for the Steam client API (a sign-in and stats service that does not run here): it is
// never initialized, and StoreStats reports failure.
namespace Steamworks {

public static class SteamUserStats {
	// how often the game asked to store its stats
	public static int store_calls;
	public static bool StoreStats(){ store_calls++; return false; }
}

public static class SteamFriends {
	public static string GetPersonaName(){ return ""; }
}
}

public static class SteamManager {
	public static bool Initialized => false;
}
