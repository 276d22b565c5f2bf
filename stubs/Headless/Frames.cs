// Headless runtime: plays the Unity engine's player loop for the host and the tests (not the real engine).
//
// Overview (namespace Headless):
//   Frames  - the clock. Frames.Step(dt) runs one frame:
//               1. Time.frameCount++, Time.time += dt, Time.deltaTime = dt; input set by Device becomes current
//               2. Start on every awoken, active and enabled MonoBehaviour that has not started
//                  (IEnumerator Start runs as a coroutine)
//               3. Update on every active and enabled MonoBehaviour that has started
//               4. Invoke/InvokeRepeating whose time has come; coroutines whose wait is over
//                  (yield null / int: next frame; WaitForSeconds: time reached; Coroutine: it finished;
//                  AsyncOperation: isDone; CustomYieldInstruction: !keepWaiting; nested IEnumerator: runs inline)
//               5. LateUpdate; timed Destroy(obj, t) come due
//               6. the Frames.Tick event (stand-ins that need time subscribe to it)
//               7. pending scene loads (SceneManager.LoadSceneAsync / LoadScene queue them)
//               8. WaitForEndOfFrame coroutines
//               9. Destroy(obj) takes effect (the object then == null); one-frame input is cleared
//             Frames.Run(seconds) steps frames of Frames.FrameTime (1/30 s).
//   Scenes  - the host declares scenes: Scenes.Declare("Game", new SceneObject(typeof(GameManager)) { Parent = "Canvas",
//             Tag = "x", Extra = new[] { typeof(Canvas) }, Active = false }, ...) or Scenes.Declare("Splash", typeof(A), ...).
//             One GameObject per entry, named after the type (or Name), under the Parent path ("A/B", created
//             as plain objects if missing). Scenes.LoadScene(name) (immediate) or SceneManager.LoadSceneAsync
//             (at a following frame): destroys the previous scene's objects except DontDestroyOnLoad ones, builds
//             the new scene, calls Scenes.Built, runs the inspector FILLER, calls Scenes.Adjust, sets the active scene,
//             then Awake on every active object, then OnEnable, then SceneManager.sceneLoaded. Start comes with the
//             next frame.
//   Filler  - for each component of the new scene, each null public or [SerializeField] field (base classes up to
//             MonoBehaviour): Scenes.FieldValue(field, owner) is asked first for EVERY field (non-null result is set,
//             value-typed fields included). Otherwise: a game MonoBehaviour type gets the scene's (or a surviving
//             DontDestroyOnLoad) instance, else a blank child carrying a new one (filled in turn); GameObject gets
//             a blank child named after the field; an engine Component (Transform, Image, Button, Text...) a blank
//             child with that component (an abstract type gets its first concrete subclass); arrays/List<T> get
//             Scenes.ArraySize(field) entries (default 1 for objects, 0 for values and plain classes), named
//             "field[i]"; empty arrays/lists count as null, null entries of non-empty ones are filled; AnimationCurve
//             gets a blank (linear 0..1) curve; other engine assets (Sprite, AudioClip...) a blank instance;
//             ScriptableObject and TextAsset stay null (hook's job); [Serializable] plain classes get new T() and
//             are filled in turn; strings and numbers stay as they are. The hook may return Scenes.Skip to leave
//             a field untouched (e.g. a manager of another scene that must stay null).
//   Device  - input for the next frame: Tap(pos), MouseDown/MouseUp, SetMousePosition, PressKey(KeyCode.Escape
//             is Android back), Pause/Resume (OnApplicationPause(true/false)), Quit (OnApplicationQuit).
//   World   - AllGameObjects(), PathOf(go) ("Root/Child/Name"), FindByPath(path), Exceptions (every exception
//             caught from game code), QuitRequested, Reset() (fresh world for the next test).
// Messages (Awake, OnEnable, Start, Update, LateUpdate, OnDisable, OnDestroy, OnApplicationPause(bool),
// OnApplicationQuit) are called by reflection on private or public instance methods, own or inherited;
// exceptions are logged as "[Exception] ..." and the loop goes on, like Unity.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine;

namespace Headless
{
    public static class Frames
    {
        public const float FrameTime = 1f / 30f;

        /// <summary>Raised once every frame after Updates, Invokes and coroutines.</summary>
        public static event Action Tick;

        /// <summary>Runs one frame of dt seconds.</summary>
        public static void Step(float dt)
        {
            Time.frameCount++;
            Time.dt = dt;
            Time.now += dt;
            Device.BeginFrame();

            RunStarts();
            CallOnAll("Update");
            Invokes.Tick();
            Coroutines.Tick();
            CallOnAll("LateUpdate");
            World.ProcessTimedDestroys();

            RaiseTick();

            Scenes.ProcessPending();
            Coroutines.EndOfFrame();
            World.ProcessPendingDestroys();
            Device.EndFrame();
        }

        /// <summary>Runs the given game time in frames of 1/30 s.</summary>
        public static void Run(float seconds)
        {
            int frames = (int)Math.Round(seconds / FrameTime);
            if (frames == 0 && seconds > 0f) frames = 1;
            for (int i = 0; i < frames; i++) Step(FrameTime);
        }

        static void RaiseTick()
        {
            Action tick = Tick;
            if (tick == null) return;
            foreach (Action a in tick.GetInvocationList())
            {
                try { a(); }
                catch (Exception e) { Debug.LogException(e); }
            }
        }

        static void RunStarts()
        {
            for (int pass = 0; pass < 4; pass++)
            {
                List<MonoBehaviour> todo = World.ActiveBehaviours().Where(m => m.awoken && !m.started).ToList();
                if (todo.Count == 0) return;
                foreach (MonoBehaviour mb in todo)
                {
                    if (mb.started || !mb.isActiveAndEnabled) continue;
                    mb.started = true;
                    MethodInfo m = Messages.Find(mb.GetType(), "Start", 0);
                    if (m == null) continue;
                    object r = Messages.Call(mb, m, new object[0]);
                    if (r is IEnumerator e) Coroutines.Start(mb, e, null);
                }
            }
        }

        static void CallOnAll(string message)
        {
            foreach (MonoBehaviour mb in World.ActiveBehaviours())
            {
                if (!mb.started || !mb.isActiveAndEnabled) continue;
                MethodInfo m = Messages.Find(mb.GetType(), message, 0);
                if (m != null) Messages.Call(mb, m, new object[0]);
            }
        }
    }

    /// <summary>Input and app events the host sends (a tap, the Android back key, pause/resume, quit).</summary>
    public static class Device
    {
        static readonly HashSet<int> nextDown = new HashSet<int>(), nextUp = new HashSet<int>(), laterUp = new HashSet<int>();
        static readonly HashSet<KeyCode> nextKeyDown = new HashSet<KeyCode>(), nextKeyUp = new HashSet<KeyCode>(), laterKeyUp = new HashSet<KeyCode>();

        public static void SetMousePosition(Vector2 screenPosition) { Input.mousePos = screenPosition; }

        /// <summary>Button goes down in the next frame (and stays held).</summary>
        public static void MouseDown(int button = 0) { nextDown.Add(button); }

        /// <summary>Button goes up in the next frame.</summary>
        public static void MouseUp(int button = 0) { nextUp.Add(button); }

        /// <summary>Mouse at screenPosition; button 0 down in the next frame, up in the frame after.</summary>
        public static void Tap(Vector2 screenPosition)
        {
            Input.mousePos = screenPosition;
            nextDown.Add(0);
            laterUp.Add(0);
        }

        /// <summary>GetKeyDown/GetKey true in the next frame, GetKeyUp in the frame after (KeyCode.Escape = Android back).</summary>
        public static void PressKey(KeyCode key)
        {
            nextKeyDown.Add(key);
            laterKeyUp.Add(key);
        }

        public static void Pause()
        {
            World.paused = true;
            foreach (MonoBehaviour mb in World.ActiveBehaviours()) Messages.Send(mb, "OnApplicationPause", true);
        }

        public static void Resume()
        {
            World.paused = false;
            foreach (MonoBehaviour mb in World.ActiveBehaviours()) Messages.Send(mb, "OnApplicationPause", false);
        }

        /// <summary>The app is closed by the user: OnApplicationQuit on every active MonoBehaviour.</summary>
        public static void Quit() { World.RaiseQuit(); }

        internal static void BeginFrame()
        {
            foreach (int b in nextDown) { if (b >= 0 && b < 3) { Input.mouseDown[b] = true; Input.mouseHeld[b] = true; } }
            foreach (int b in nextUp) { if (b >= 0 && b < 3) { Input.mouseUp[b] = true; Input.mouseHeld[b] = false; } }
            nextDown.Clear();
            nextUp.Clear();
            foreach (int b in laterUp) nextUp.Add(b);
            laterUp.Clear();
            foreach (KeyCode k in nextKeyDown) { Input.keysDown.Add(k); Input.keysHeld.Add(k); }
            foreach (KeyCode k in nextKeyUp) { Input.keysUp.Add(k); Input.keysHeld.Remove(k); }
            nextKeyDown.Clear();
            nextKeyUp.Clear();
            foreach (KeyCode k in laterKeyUp) nextKeyUp.Add(k);
            laterKeyUp.Clear();
        }

        internal static void EndFrame()
        {
            for (int i = 0; i < 3; i++) { Input.mouseDown[i] = false; Input.mouseUp[i] = false; }
            Input.keysDown.Clear();
            Input.keysUp.Clear();
        }

        internal static void ResetInput()
        {
            nextDown.Clear(); nextUp.Clear(); laterUp.Clear();
            nextKeyDown.Clear(); nextKeyUp.Clear(); laterKeyUp.Clear();
            EndFrame();
            for (int i = 0; i < 3; i++) Input.mouseHeld[i] = false;
            Input.keysHeld.Clear();
            Input.mousePos = new Vector3(Screen.width / 2f, Screen.height / 2f, 0f);
        }
    }
}
