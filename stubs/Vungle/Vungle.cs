// Stand-in for the Vungle video-ad plug-in (Vungle, VungleAndroid): no video is ever available;
// playAd only records the call.
public static class Vungle
{
    public static int adsPlayed;
    public static void playAd(bool incentivized, string user, int orientation) { adsPlayed++; }
}

public static class VungleAndroid
{
    public static bool isVideoAvailable() { return false; }
}
