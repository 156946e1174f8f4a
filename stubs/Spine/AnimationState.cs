// Stand-in for Spine's AnimationState: the Complete event can be subscribed; nothing plays, so it never fires.
namespace Spine
{
    public class AnimationState
    {
        public delegate void TrackEntryDelegate(AnimationState state, int trackIndex, int loopCount);

#pragma warning disable CS0067
        public event TrackEntryDelegate Complete;
#pragma warning restore CS0067
    }
}
