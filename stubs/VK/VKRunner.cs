// Stand-in for the VK SDK's native callbacks: a hidden runner that delivers answers on a later frame.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace VK.Sdk
{
    internal class VKRunner : MonoBehaviour
    {
        private static VKRunner s_runner;

        private readonly List<Action> m_posted = new List<Action>();
        private readonly Queue<Action> m_ready = new Queue<Action>();

        public static void Post(Action action)
        {
            if (!s_runner)
                s_runner = new GameObject("~VKRunner").AddComponent<VKRunner>();
            s_runner.m_posted.Add(action);
        }

        private void Update()
        {
            while (m_ready.Count > 0)
                m_ready.Dequeue()();
        }

        /// <summary>
        /// Posted up to now: runs at the next frame's Update.
        /// </summary>
        private void LateUpdate()
        {
            m_posted.ForEach(m_ready.Enqueue);
            m_posted.Clear();
        }
    }
}
