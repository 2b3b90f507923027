/*
 * Sets a layer on an object and, by recursion, on every descendant in its hierarchy.
 */
using UnityEngine;

namespace Battle
{
    public class LayerHelper
    {
        public static void SetLayer(GameObject gameObject, int layer)
        {
            gameObject.layer = layer;
            foreach (Transform child in gameObject.transform)
                SetLayer(child.gameObject, layer);
        }
    }
}
