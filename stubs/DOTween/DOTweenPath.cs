// Stand-in for DOTween's path component: world-space waypoints set in the scene, measured as a path.
using System.Collections.Generic;
using UnityEngine;

namespace DG.Tweening
{
    public class DOTweenPath : MonoBehaviour
    {
        public List<Vector3> wps = new List<Vector3>();
        public Tween tween;

        /// <summary>
        /// The tween runs from this object's position through wps. It is never played, so the object
        /// stays put; callers read tween.PathLength().
        /// </summary>
        private void Awake()
        {
            tween = ShortcutExtensions.Path(transform, wps.ToArray(), 1f, PathType.CatmullRom);
        }
    }
}
