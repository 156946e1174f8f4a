// Stand-in for Spine's SkeletonAnimation component: holds a skeleton and an animation state; animates nothing.
using UnityEngine;

namespace Spine.Unity
{
    public class SkeletonAnimation : MonoBehaviour
    {
        public float timeScale = 1f;
        private Skeleton mSkeleton = new Skeleton();
        private AnimationState mState = new AnimationState();

        public Skeleton skeleton
        {
            get { return mSkeleton; }
        }

        public AnimationState state
        {
            get { return mState; }
        }
    }
}
