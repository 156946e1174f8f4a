/*
 * On start, sets the red channel of the attached Spine skeleton. changeColor instead applies color
 * to each skeleton slot whose name appears in slots.
 */
using System.Collections.Generic;
using Spine;
using Spine.Unity;
using UnityEngine;

public class TestEnemyColor : MonoBehaviour
{
    public List<string> slots = new List<string>();
    public Color color = new Color(0, 0, 0, 0.5f);
    // Use this for initialization

    private void Start()
    {
        SetSkeletonRed();
    }

    private void changeColor()
    {
        SkeletonAnimation skeletonAnimation = GetComponent<SkeletonAnimation>();

        foreach (string slot in slots)
        {
            foreach (Slot skeletonSlot in skeletonAnimation.skeleton.slots)
            {
                // Names must match exactly and with the same case. A listed name that no skeleton
                // slot has changes nothing.
                if (slot.Equals(skeletonSlot.data.name))
                {
                    skeletonSlot.R = color.r;
                    skeletonSlot.G = color.g;
                    skeletonSlot.B = color.b;
                    skeletonSlot.A = color.a;
                }
            }
        }
    }

    private void SetSkeletonRed()
    {
        Skeleton skeleton = GetComponent<SkeletonAnimation>().skeleton;
        skeleton.R = 255;
    }
}
