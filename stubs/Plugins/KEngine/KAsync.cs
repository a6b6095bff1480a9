// Stand-in for KEngine's KAsync (KEngine framework, namespace KEngine): chained waits and actions
// on the frame loop. See README.
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace KEngine
{
    /// <summary>
    /// A chain of steps built with Start() and the chainable calls, run in order. The chain starts on
    /// the runner's next Update, so the whole chain is built first. Waits are in game time.
    /// </summary>
    public class KAsync
    {
        // Each step is an Action (Then), a float (seconds to wait), an int (frames to wait),
        // EndOfFrame (wait for the end of the frame) or an IEnumerator (a coroutine waited for).
        private static readonly object EndOfFrame = new object();

        private readonly List<object> m_steps = new List<object>();

        private KAsync()
        {
        }

        public static KAsync Start()
        {
            KAsync chain = new KAsync();
            PluginRunner.OnNextUpdate(() => PluginRunner.Run(chain.Run()));
            return chain;
        }

        /// <summary>Waits for this many seconds of game time (scaled by Time.timeScale).</summary>
        public KAsync WaitForSeconds(float seconds)
        {
            m_steps.Add(seconds);
            return this;
        }

        public KAsync WaitForFrames(int frames)
        {
            m_steps.Add(frames);
            return this;
        }

        public KAsync WaitForEndOfFrame()
        {
            m_steps.Add(EndOfFrame);
            return this;
        }

        /// <summary>Runs the coroutine and waits for it to end.</summary>
        public KAsync Coroutine(IEnumerator routine)
        {
            m_steps.Add(routine);
            return this;
        }

        public KAsync Then(Action action)
        {
            m_steps.Add(action);
            return this;
        }

        private IEnumerator Run()
        {
            foreach (object step in m_steps)
            {
                if (step is Action action)
                {
                    action();
                }
                else if (step is float seconds)
                {
                    yield return new UnityEngine.WaitForSeconds(seconds);
                }
                else if (step is int frames)
                {
                    for (int i = 0; i < frames; i++)
                    {
                        yield return null;
                    }
                }
                else if (step == EndOfFrame)
                {
                    yield return new UnityEngine.WaitForEndOfFrame();
                }
                else
                {
                    yield return (IEnumerator)step;
                }
            }
        }
    }
}
