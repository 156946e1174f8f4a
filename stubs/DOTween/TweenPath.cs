// Stand-in for DOTween's path data: the waypoints as a polyline (CatmullRom sampled), walked at constant speed.
using System.Collections.Generic;
using UnityEngine;

namespace DG.Tweening
{
    internal class TweenPath
    {
        private const int Samples = 10;
        private readonly List<Vector3> points = new List<Vector3>();
        private readonly List<float> lengths = new List<float>();
        /// <summary>
        /// Set as the path is built, so PathLength has it before the tween plays; in DOTween a path
        /// made in code has no length until its tween starts.
        /// </summary>
        internal float length;

        internal TweenPath(Vector3 start, Vector3[] wps, PathType type)
        {
            List<Vector3> w = new List<Vector3>(wps);
            w.Insert(0, start);
            points.Add(start);
            lengths.Add(0f);
            for (int i = 0; i + 1 < w.Count; i++)
            {
                if (type == PathType.Linear)
                {
                    Add(w[i + 1]);
                    continue;
                }
                Vector3 a = w[i > 0 ? i - 1 : 0];
                Vector3 b = w[i];
                Vector3 c = w[i + 1];
                Vector3 d = w[i + 2 < w.Count ? i + 2 : i + 1];
                for (int s = 1; s <= Samples; s++)
                {
                    float t = s / (float)Samples;
                    Add((b * 2f + (c - a) * t + (a * 2f - b * 5f + c * 4f - d) * (t * t) + (b * 3f - a - c * 3f + d) * (t * t * t)) * 0.5f);
                }
            }
        }

        private void Add(Vector3 p)
        {
            float step = Vector3.Distance(points[points.Count - 1], p);
            if (step > 0f)
            {
                length += step;
                points.Add(p);
                lengths.Add(length);
            }
        }

        /// <summary>
        /// The segment holding the point at fraction p of the length, and how far along it that is.
        /// </summary>
        private int Segment(float p, out float f)
        {
            float d = p * length;
            int i = lengths.BinarySearch(d);
            if (i < 0)
            {
                i = ~i - 1;
            }
            i = i < 0 ? 0 : (i > points.Count - 2 ? points.Count - 2 : i);
            f = (d - lengths[i]) / (lengths[i + 1] - lengths[i]);
            return i;
        }

        internal Vector3 Point(float p)
        {
            if (points.Count < 2)
            {
                return points[0];
            }
            float f;
            int i = Segment(p, out f);
            return points[i] + (points[i + 1] - points[i]) * f;
        }

        internal Vector3 Direction(float p)
        {
            if (points.Count < 2)
            {
                return Vector3.zero;
            }
            float f;
            int i = Segment(p, out f);
            return points[i + 1] - points[i];
        }
    }
}
