/*
 * Measures distance on the ground plane, ignoring height, and decides arrival either by position
 * or by facing.
 */
using System;
using UnityEngine;

namespace Battle
{
    public class DistHelper
    {
        public static float Distance(Vector3 v1, Vector3 v2)
        {
            float dx = v1.x - v2.x;
            // z serves as the second plane coordinate: for (0,5,0) and (3,9,4) the result is 5,
            // whatever the height gap.
            float dy = v1.z - v2.z;
            return Mathf.Sqrt(dx * dx + dy * dy);
        }

        public static bool ReachTarget(Vector3 pos, Vector3 dest, float stopDistance)
        {
            // Stop distances under 0.2 are raised to 0.2, so zero or negative values still allow
            // arrival.
            return Distance(pos, dest) <= Math.Max(stopDistance, 0.2f);
        }

        public static bool ReachTarget(Quaternion rotation, Quaternion dest)
        {
            return Quaternion.Angle(rotation, dest) <= 10f;
        }
    }
}
