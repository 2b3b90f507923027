/*
 * Holds a Vector3 localScale, set by the constructor or left at zero.
 */
using UnityEngine;
namespace Utils
{
    class SourceInfo
    {
        public Vector3 localScale;

        public SourceInfo(Vector3 scale)
        {
            this.localScale = scale;
        }
        public SourceInfo()
        {

        }

    }
}
