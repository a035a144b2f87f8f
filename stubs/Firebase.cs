// Stand-in for Firebase Analytics: the game's scripts only import its namespace, which a namespace holds
// only with a type in it; its class has no member.
namespace Firebase.Analytics
{
    public static class FirebaseAnalytics
    {
    }
}
