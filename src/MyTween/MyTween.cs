using UnityEngine;

namespace MyTween
{
    public static class MyTween
    {
        /// <summary>
        /// Turns the transform about z at once so its down axis faces the point (sprites point
        /// down their local y axis, hence the 90 degrees).
        /// </summary>
        public static void MyTweenLookAtDirect2D(Transform transform, Vector3 point)
        {
            Vector3 dir = point - transform.position;
            float angle = Mathf.Atan2(dir.y, dir.x) * Mathf.Rad2Deg + 90f;
            transform.rotation = Quaternion.AngleAxis(angle, Vector3.forward);
        }
    }
}
