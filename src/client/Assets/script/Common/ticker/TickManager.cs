/*
 * Drives registered ticks from Unity callbacks: ITick objects step in FixedUpdate with fixed-step
 * time, IRenderTick objects once per frame in Update. Init must run before any Add, Remove or
 * Unity update call, because it creates both lists.
 */
using System;
using System.Collections.Generic;
using Interface.Base;
using UnityEngine;

namespace Utils
{
    /// <summary>
    /// game tick manager.
    /// </summary>
    public class TickManager : MonoBehaviour, ITickManager
    {
        private List<ITick> tickList;

        private List<IRenderTick> renderTickList;

        private float lastUpdateTime;
        private float lastRenderTime;
        private float deltaTime;
        private int count;

        /// <summary>
        /// Adding a tick that is already registered does nothing; removing an absent one likewise
        /// does nothing.
        /// </summary>
        public void AddTick(ITick tick)
        {
            if (!tickList.Contains(tick))
            {
                tickList.Add(tick);
            }
        }

        public void RemoveTick(ITick tick)
        {
            if (tickList.Contains(tick))
            {
                tickList.Remove(tick);
            }
        }

        public bool Contains(ITick tick)
        {
            return tickList.Contains(tick);
        }

        public void AddRenderTick(IRenderTick tick)
        {
            if (!renderTickList.Contains(tick))
            {
                renderTickList.Add(tick);
            }
        }

        public void RemoveRenderTick(IRenderTick tick)
        {
            if (renderTickList.Contains(tick))
            {
                renderTickList.Remove(tick);
            }
        }

        public bool ContainsRenderTick(IRenderTick tick)
        {
            return renderTickList.Contains(tick);
        }

        void FixedUpdate()
        {
            lastUpdateTime = Time.time - lastUpdateTime;
            deltaTime = Time.fixedDeltaTime;
            // The index loop rereads Count, so ticks added during the pass run in it; null entries
            // are skipped and each tick gets count 1.
            for (int i = 0; i < tickList.Count; i++)
            {
                ITick tick = tickList[i];
                if (tick != null)
                {
                    tick.Update(1, deltaTime);
                }
            }
        }

        void Update()
        {
            lastRenderTime = Time.time;
            deltaTime = Time.deltaTime;
            // Whole fixed steps in this frame, e.g. 0.05 / 0.02 gives 2; a frame shorter than one
            // step gives 0.
            count = (int)(deltaTime / Time.fixedDeltaTime);

            // Iterates a copy so ticks added or removed during the pass do not disturb it.
            foreach (IRenderTick tick in renderTickList.ToArray())
            {
                tick.Update(count, deltaTime);
            }
        }
        void Awake()
        {
            lastUpdateTime = Time.time;
            lastRenderTime = Time.time;
        }

        public void Init()
        {
            if (tickList == null)
            {
                tickList = new List<ITick>();
            }
            if (renderTickList == null)
            {
                renderTickList = new List<IRenderTick>();
            }
        }
    }
}
