// Helper for the SDK stand-ins (headless); not part of any SDK. Callbacks that a real SDK delivers later
// (ads, sign-in, billing, web responses) are delivered here on the main thread, on the next Headless.Frames.Tick.
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Threading.Tasks;
using UnityEngine;

namespace Headless
{
    internal static class SdkFrames
    {
        static readonly object gate = new object();
        static readonly List<Action> queue = new List<Action>();
        static readonly List<KeyValuePair<Task, Action>> pending = new List<KeyValuePair<Task, Action>>();
        static bool hooked;

        /// <summary>Real time a frame may wait for requests in flight, so a local server's answer lands in the next frame.</summary>
        const int WaitBudgetMs = 100;

        /// <summary>Runs the action on the main thread at the next frame's Tick.</summary>
        internal static void NextFrame(Action action)
        {
            lock (gate)
            {
                queue.Add(action);
                Hook();
            }
        }

        /// <summary>Runs done on the main thread at the first Tick after the task has finished.</summary>
        internal static void WhenDone(Task task, Action done)
        {
            lock (gate)
            {
                pending.Add(new KeyValuePair<Task, Action>(task, done));
                Hook();
            }
        }

        static void Hook()
        {
            if (hooked) return;
            hooked = true;
            Frames.Tick += OnTick;
        }

        static void OnTick()
        {
            List<KeyValuePair<Task, Action>> inFlight;
            lock (gate) inFlight = new List<KeyValuePair<Task, Action>>(pending);
            if (inFlight.Count > 0)
            {
                Stopwatch sw = Stopwatch.StartNew();
                foreach (KeyValuePair<Task, Action> p in inFlight)
                {
                    int left = WaitBudgetMs - (int)sw.ElapsedMilliseconds;
                    if (left <= 0) break;
                    try { p.Key.Wait(left); } catch (Exception) { }
                }
            }

            List<Action> run = new List<Action>();
            lock (gate)
            {
                for (int i = 0; i < pending.Count; i++)
                {
                    if (!pending[i].Key.IsCompleted) continue;
                    run.Add(pending[i].Value);
                    pending.RemoveAt(i--);
                }
                run.AddRange(queue);
                queue.Clear();
            }
            foreach (Action a in run)
            {
                try { a(); }
                catch (Exception e) { UnityEngine.Debug.LogException(e); }
            }
        }
    }

    /// <summary>The local player's settings: GAME_PLAYER_ID and GAME_PLAYER_NAME (defaults "1001" and "Player"), and
    /// GAME_PLAYER_FRIENDS (friends' ids, separated by commas; default none).</summary>
    internal static class LocalPlayer
    {
        internal static string Id
        {
            get
            {
                string v = Environment.GetEnvironmentVariable("GAME_PLAYER_ID");
                return string.IsNullOrEmpty(v) ? "1001" : v;
            }
        }

        internal static string Name
        {
            get
            {
                string v = Environment.GetEnvironmentVariable("GAME_PLAYER_NAME");
                return string.IsNullOrEmpty(v) ? "Player" : v;
            }
        }

        internal static string[] FriendIds
        {
            get
            {
                string v = Environment.GetEnvironmentVariable("GAME_PLAYER_FRIENDS") ?? "";
                return v.Split(new[] { ',' }, StringSplitOptions.RemoveEmptyEntries | StringSplitOptions.TrimEntries);
            }
        }
    }
}
