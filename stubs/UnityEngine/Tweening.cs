// Stand-in of the tween library (not served by NuGet), not the library: a rotation that turns
// evenly to its end angles over its time, step by step, and stops with its object.
using System.Collections;
using UnityEngine;

namespace DG.Tweening
{
    public enum RotateMode
    {
        FastBeyond360
    }

    public static class ShortcutExtensions
    {
        public static void DORotate(this Transform target, Vector3 endValue, float duration, RotateMode mode)
        {
            Engine.Run(target, Turn(target, endValue, duration));
        }

        static IEnumerator Turn(Transform target, Vector3 endValue, float duration)
        {
            Vector3 start = target.eulerAngles;
            int steps = Engine.Steps(duration);
            for (int i = 1; i <= steps; i++)
            {
                yield return null;
                target.eulerAngles = Vector3.Lerp(start, endValue, (float)i / steps);
            }
        }
    }
}
