// Stand-in for the Facebook Unity SDK (not served by any registry): the game only imports its namespace.
namespace Facebook.Unity
{
    public static class FB
    {
    }
}
