// Stand-in for the Unity engine: input fed by the host, the cursor, frame time and the log.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public enum KeyCode
    {
        Escape = 27
    }

    public enum CursorLockMode
    {
        None,
        Locked
    }

    /// <summary>
    /// A pressed button or key is down for the one frame that follows; an axis holds its value until it
    /// is set again.
    /// </summary>
    public static class Input
    {
        private static readonly HashSet<int> _buttons = new HashSet<int>();
        private static readonly HashSet<KeyCode> _keys = new HashSet<KeyCode>();
        private static readonly Dictionary<string, float> _axes = new Dictionary<string, float>();

        public static bool GetMouseButtonDown(int button) => _buttons.Contains(button);

        public static bool GetKeyDown(KeyCode key) => _keys.Contains(key);

        public static float GetAxis(string axisName)
        {
            if (!_axes.TryGetValue(axisName, out var value)) throw new ArgumentException($"Input Axis {axisName} is not setup.");
            return value;
        }

        /// <summary>
        /// Same value as GetAxis here; Unity's GetAxis smooths keyboard axes while GetAxisRaw does
        /// not.
        /// </summary>
        public static float GetAxisRaw(string axisName) => GetAxis(axisName);

        public static void PressMouseButton(int button) => _buttons.Add(button);

        public static void PressKey(KeyCode key) => _keys.Add(key);

        public static bool SetAxis(string axisName, float value)
        {
            if (!_axes.ContainsKey(axisName)) return false;
            _axes[axisName] = value;
            return true;
        }

        internal static void EndFrame()
        {
            _buttons.Clear();
            _keys.Clear();
        }

        internal static void Reset()
        {
            EndFrame();
            foreach (var axisName in new[] { "Horizontal", "Vertical", "Mouse X", "Mouse Y" }) _axes[axisName] = 0f;
        }
    }

    public static class Cursor
    {
        public static CursorLockMode lockState;
        public static bool visible = true;

        internal static void Reset()
        {
            lockState = CursorLockMode.None;
            visible = true;
        }
    }

    public static class Time
    {
        /// <summary>
        /// Fixed at one step for every frame, while Unity's deltaTime varies from frame to frame.
        /// </summary>
        public static float deltaTime { get; internal set; } = Engine.FrameTime;
        public static float time { get; internal set; }
    }

    public static class Debug
    {
        public static void Log(object message) => Console.WriteLine(message);

        public static void LogWarning(object message) => Console.WriteLine(message);

        public static void LogError(object message) => Console.WriteLine(message);
    }
}
