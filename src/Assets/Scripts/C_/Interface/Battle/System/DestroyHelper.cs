/*
 * Wraps Unity's Object.Destroy for single objects and for several collection shapes, skipping null
 * entries so callers can pass partly filled references. Unity's overloaded equality makes already
 * destroyed objects compare equal to null, so those are skipped as well. Unity itself delays the
 * actual destruction until the end of the current frame.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using Object = UnityEngine.Object;

namespace Battle
{
    public class DestroyHelper
    {
        public static void Destroy(Object obj)
        {
            if (obj != null) Object.Destroy(obj);
        }

        /// <summary>
        /// The array itself must not be null; only its elements are checked.
        /// </summary>
        public static void Destroy(Object[] objs)
        {
            foreach (var obj in objs)
            {
                if (obj != null) Object.Destroy(obj);
            }
        }

        public static void Destroy(Component[] comps)
        {
            foreach (var comp in comps)
            {
                if (comp != null) Object.Destroy(comp);
            }
        }

        public static void Destroy(Component comp)
        {
            if (comp != null) Object.Destroy(comp);
        }

        public static void Destroy(GameObject[] objs)
        {
            foreach (var obj in objs)
            {
                if (obj != null) Object.Destroy(obj);
            }
        }

        public static void Destroy(GameObject obj)
        {
            if (obj != null) Object.Destroy(obj);
        }

        public static void Destroy(BetterList<GameObject> objs)
        {
            foreach (var obj in objs)
            {
                if (obj != null) Object.Destroy(obj);
            }
        }
        public static void Destroy(IEnumerable<GameObject> objs)
        {
            foreach (var obj in objs)
            {
                if (obj != null) Object.Destroy(obj);
            }
        }
    }
}
