// Stand-in for the AdMob plug-in: there are no banners; DestroyAll only says so.
using UnityEngine;

namespace Admob
{
    public class AdmobManager : SA_Singleton<AdmobManager>
    {
        public void DestroyAll()
        {
            Debug.Log("Admob: all ads destroyed");
        }
    }
}
