// Stand-in for Unity Ads (UnityEngine.Advertisements): only the result of showing an ad.
namespace UnityEngine.Advertisements
{
	public enum ShowResult { Failed, Skipped, Finished }
}
