// Stand-in for the Unity engine: the frame loop, scene loading and the contacts that the host declares.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Runtime.ExceptionServices;

namespace UnityEngine
{
    /// <summary>
    /// Runs the loaded scene frame by frame. Messages go by name, through reflection, to every enabled
    /// behaviour whose object is active in the hierarchy, in the order the behaviours were added.
    /// </summary>
    public static class Engine
    {
        public const float FrameTime = 0.02f;

        private const BindingFlags _messageFlags = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic;

        private static readonly List<(GameObject A, GameObject B)> _overlaps = new List<(GameObject A, GameObject B)>();
        private static readonly Dictionary<(Type, string), MethodInfo> _methods = new Dictionary<(Type, string), MethodInfo>();
        private static Action<int> _composeScene;
        private static int? _requestedScene;

        public static readonly List<GameObject> Objects = new List<GameObject>();
        public static readonly List<MonoBehaviour> Behaviours = new List<MonoBehaviour>();

        public static int Scene { get; private set; }

        /// <summary>
        /// Starts afresh: time, input and cursor are reset and scene 0 is composed.
        /// </summary>
        public static void Boot(Action<int> composeScene)
        {
            _composeScene = composeScene;
            Time.time = 0f;
            Input.Reset();
            Cursor.Reset();
            LoadScene(0);
        }

        /// <summary>
        /// Drops every object of the old scene and has the host compose scene <paramref name="index"/>.
        /// </summary>
        public static void LoadScene(int index)
        {
            Objects.Clear();
            Behaviours.Clear();
            _overlaps.Clear();
            _requestedScene = null;
            Scene = index;
            _composeScene(index);
        }

        internal static void RequestScene(int index)
        {
            _requestedScene = index;
        }

        public static void Step()
        {
            Time.time += Time.deltaTime;
            foreach (var behaviour in Behaviours.Where(item => !item.started && item.isActiveAndEnabled).ToList())
            {
                behaviour.started = true;
                Send(behaviour, "Start", null);
            }
            SendAll("FixedUpdate");
            MoveBodies();
            foreach (var (a, b) in _overlaps.Where(pair => !pair.A.activeInHierarchy || !pair.B.activeInHierarchy).ToList())
                EndOverlap(a, b);
            foreach (var (a, b) in _overlaps.ToList()) SendPair(a, b, "OnTriggerStay");
            SendAll("Update");
            SendAll("LateUpdate");
            Input.EndFrame();
            if (_requestedScene is int index) LoadScene(index);
        }

        /// <summary>
        /// A and B start to overlap. False, with nothing sent, when either is inactive, they already
        /// overlap, or they carry no colliders of one kind.
        /// </summary>
        public static bool StartOverlap(GameObject a, GameObject b)
        {
            if (!a.activeInHierarchy || !b.activeInHierarchy || IndexOf(a, b) >= 0 || !CanTouch(a, b)) return false;
            _overlaps.Add((a, b));
            SendPair(a, b, "OnTriggerEnter");
            return true;
        }

        public static bool EndOverlap(GameObject a, GameObject b)
        {
            var index = IndexOf(a, b);
            if (index < 0) return false;
            _overlaps.RemoveAt(index);
            SendPair(a, b, "OnTriggerExit");
            return true;
        }

        public static bool Collide(GameObject a, GameObject b)
        {
            if (!a.activeInHierarchy || !b.activeInHierarchy || !BothCarry<Collider2D>(a, b)) return false;
            SendTo(a, "OnCollisionEnter2D", new Collision2D(b));
            SendTo(b, "OnCollisionEnter2D", new Collision2D(a));
            return true;
        }

        private static bool CanTouch(GameObject a, GameObject b)
        {
            return BothCarry<Collider2D>(a, b) || BothCarry<Collider>(a, b);
        }

        private static bool BothCarry<T>(GameObject a, GameObject b)
        {
            return a.GetComponent<T>() != null && b.GetComponent<T>() != null;
        }

        private static int IndexOf(GameObject a, GameObject b)
        {
            return _overlaps.FindIndex(pair => pair.A == a && pair.B == b || pair.A == b && pair.B == a);
        }

        private static void MoveBodies()
        {
            foreach (var body in Objects.Where(item => item.activeInHierarchy).Select(item => item.GetComponent<Rigidbody2D>()).Where(body => body != null))
                body.transform.position += new Vector3(body.velocity.x, body.velocity.y, 0f) * Time.deltaTime;
        }

        private static void SendPair(GameObject a, GameObject b, string message)
        {
            if (BothCarry<Collider2D>(a, b))
            {
                SendTo(a, message + "2D", b.GetComponent<Collider2D>());
                SendTo(b, message + "2D", a.GetComponent<Collider2D>());
                return;
            }
            SendTo(a, message, b.GetComponent<Collider>());
            SendTo(b, message, a.GetComponent<Collider>());
        }

        private static void SendTo(GameObject target, string message, object argument)
        {
            foreach (var behaviour in Behaviours.Where(item => item.gameObject == target && item.isActiveAndEnabled).ToList())
                Send(behaviour, message, argument);
        }

        private static void SendAll(string message)
        {
            foreach (var behaviour in Behaviours.ToList())
                if (behaviour.started && behaviour.isActiveAndEnabled) Send(behaviour, message, null);
        }

        /// <summary>
        /// An exception thrown by a script is rethrown as it was, so that it stops the run.
        /// </summary>
        private static void Send(MonoBehaviour behaviour, string message, object argument)
        {
            var key = (behaviour.GetType(), message);
            if (!_methods.TryGetValue(key, out var method)) _methods[key] = method = behaviour.GetType().GetMethod(message, _messageFlags);
            if (method == null) return;
            try
            {
                method.Invoke(behaviour, method.GetParameters().Length == 0 ? null : new[] { argument });
            }
            catch (TargetInvocationException exception)
            {
                ExceptionDispatchInfo.Capture(exception.InnerException).Throw();
            }
        }
    }
}
