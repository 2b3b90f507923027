/*
 * Holds the directional light passed to Config and exposes its culling mask; Config must run
 * before the mask is read or set.
 */
using UnityEngine;

namespace Battle
{
    public class LightHelper : Singleton<LightHelper>
    {
        private Light dirLight;

        public void Config(Light dirLight)
        {
            this.dirLight = dirLight;
        }

        public int dirLightMask
        {
            get { return dirLight.cullingMask; }
            set { dirLight.cullingMask = value; }
        }
    }
}
