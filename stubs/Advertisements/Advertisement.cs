// Stand-in for Unity Ads: an ad is always ready and a rewarded video reports Finished on the next frame.
namespace UnityEngine.Advertisements
{
    public static class Advertisement
    {
        public static bool IsReady()
        {
            return true;
        }

        public static void Show(string placementId, ShowOptions options)
        {
            Debug.Log("Ads: rewarded video shown");
            PluginAnswers.Post(() => options.resultCallback(ShowResult.Finished));
        }
    }

    public class ShowOptions
    {
        public System.Action<ShowResult> resultCallback;
    }

    public enum ShowResult
    {
        Finished
    }
}
