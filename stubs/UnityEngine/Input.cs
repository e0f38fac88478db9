// Plain stand-in for the Unity engine (not Unity's code): input set by the host for each frame,
// time, cursor, screen, application, log, animator, UI slider, event system and scene loading.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }

    public struct Touch
    {
        public int fingerId;
        public Vector2 position;
        public Vector2 deltaPosition;
        public TouchPhase phase;
    }

    public static class Input
    {
        static Dictionary<string, float> axes = new();
        static HashSet<string> held = new(), last = new();
        static List<Touch> touches = new();
        internal static bool pointerOverUI;

        /// <summary>The host's input for the next frame: axes, held buttons, mouse button 0, touches, pointer over UI.</summary>
        public static void SetFrame(Dictionary<string, float> frameAxes, HashSet<string> buttons, bool mouse, List<Touch> frameTouches, bool overUI)
        {
            axes = frameAxes;
            held = new HashSet<string>(buttons);
            if (mouse) held.Add("mouse 0");
            touches = frameTouches;
            pointerOverUI = overUI;
        }

        internal static void EndFrame() => last = held;

        public static float GetAxis(string axisName) => axes.GetValueOrDefault(axisName);
        public static bool GetButton(string buttonName) => held.Contains(buttonName);
        public static bool GetButtonDown(string buttonName) => held.Contains(buttonName) && !last.Contains(buttonName);
        public static bool GetMouseButton(int button) => GetButton("mouse " + button);
        public static bool GetMouseButtonDown(int button) => GetButtonDown("mouse " + button);
        public static int touchCount => touches.Count;
        public static Touch GetTouch(int index) => touches[index];
    }

    public static class Time
    {
        public static float deltaTime { get; internal set; }
        public static float time { get; internal set; }
        public static float timeScale { get; set; } = 1;
    }

    public enum CursorLockMode { None, Locked, Confined }

    public static class Cursor
    {
        public static CursorLockMode lockState { get; set; }
    }

    public static class Screen
    {
        public static int width => 1920;
    }

    public static class Application
    {
        /// <summary>Set by Quit; the host ends its loop.</summary>
        public static bool quitRequested { get; private set; }

        public static void Quit() => quitRequested = true;
    }

    public static class Debug
    {
        public static void Log(object message) => Console.WriteLine(message);
    }

    /// <summary>Keeps its parameters; with no animator controller (art) the state stays the empty default.</summary>
    public class Animator : Component
    {
        readonly Dictionary<string, bool> parameters = new();

        public void SetBool(string name, bool value) => parameters[name] = value;
        public void SetTrigger(string name) => parameters[name] = true;
        public AnimatorStateInfo GetCurrentAnimatorStateInfo(int layerIndex) => new();
    }

    public struct AnimatorStateInfo
    {
        public bool IsName(string name) => name == "";
    }
}

namespace UnityEngine.UI
{
    public class Slider : Component
    {
        public float maxValue = 1;
        public float value;
    }
}

namespace UnityEngine.EventSystems
{
    public class EventSystem : Component
    {
        public static EventSystem current => Engine.Live<EventSystem>().FirstOrDefault();

        public bool IsPointerOverGameObject() => Input.pointerOverUI;
        public bool IsPointerOverGameObject(int pointerId) => Input.pointerOverUI;
    }
}

namespace UnityEngine.SceneManagement
{
    public static class SceneManager
    {
        static readonly Dictionary<string, Action> builders = new();

        /// <summary>The host's builder for a scene name.</summary>
        public static void Register(string sceneName, Action build) => builders[sceneName] = build;

        public static void LoadScene(string sceneName)
        {
            Engine.Clear();
            builders[sceneName]();
        }
    }
}
