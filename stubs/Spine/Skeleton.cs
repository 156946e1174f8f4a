// Stand-in for Spine's Skeleton, Slot and SlotData: the tint values the game sets; no bones, no drawing.
using System.Collections.Generic;

namespace Spine
{
    public class Skeleton
    {
        public List<Slot> slots = new List<Slot>();
        public float R = 1f;
    }

    public class Slot
    {
        public SlotData data = new SlotData();
        public float R = 1f, G = 1f, B = 1f, A = 1f;
    }

    public class SlotData
    {
        public string name;
    }
}
