using System.Collections.Generic;
using Spine;
using Spine.Unity;
using UnityEngine;

/// <summary>
/// Developer script for tinting Spine skeleton slots.
/// </summary>
public class TestEnemyColor : MonoBehaviour
{
    public List<string> slots = new List<string>();
    /// <summary>
    /// The default is black at half alpha.
    /// </summary>
    public Color color = new Color(0, 0, 0, 0.5f);
    // Use this for initialization

    private void Start()
    {
        ChangeColor1();
    }

    /// <summary>
    /// Compares each listed name with the slot data names. Unmatched names are ignored, and
    /// duplicates apply the same colour again.
    /// </summary>
    private void changeColor()
    {
        SkeletonAnimation ds = GetComponent<SkeletonAnimation>();

        foreach (string slot in slots)
        {
            foreach (Slot slot0 in ds.skeleton.slots)
            {
                if (slot.Equals(slot0.data.name))
                {
                    slot0.R = color.r;
                    slot0.G = color.g;
                    slot0.B = color.b;
                    slot0.A = color.a;
                }
            }
        }
    }

    private void ChangeColor1()
    {
        Skeleton ds = GetComponent<SkeletonAnimation>().skeleton;
        ds.R = 255;
    }
}
