// Stand-in for the Unity Ads module (UnityEngine.Advertisements). Two scripts import the namespace
// and call nothing in it; ads are not shown here.
namespace UnityEngine.Advertisements
{
    public static class Advertisement { }
}
