/*
 * Declares an effect with a finish flag, a settable layer, a manager hookup and playback on a
 * Unity GameObject.
 */
using UnityEngine;
using Interface.Base;

namespace Battle
{
    public interface IEffect : IRadio
    {
        bool finish { get; }
        int layer { get; set; }
        void ConfigManager(Manager manager);
        void PlayEffect(GameObject effectObject);
    }
}
