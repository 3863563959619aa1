// Stand-in for the Unity engine: a transform keeps its place and angles relative to its parent.
using System.Collections.Generic;

namespace UnityEngine
{
    public class Transform : Component
    {
        private Transform _parent;

        internal readonly List<Transform> children = new List<Transform>();

        public Vector3 localPosition { get; set; }
        public Quaternion localRotation { get; set; }

        public Transform parent
        {
            get => _parent;
            set
            {
                _parent?.children.Remove(this);
                _parent = value;
                _parent?.children.Add(this);
            }
        }

        public Vector3 position
        {
            // Only the parent's position is added here; in Unity the parent's rotation and scale
            // also move the child.
            get => _parent == null ? localPosition : _parent.position + localPosition;
            set => localPosition = _parent == null ? value : value - _parent.position;
        }

        public Quaternion rotation
        {
            get => _parent == null ? localRotation : Quaternion.Turn(_parent.rotation, localRotation.angles);
            set => localRotation = _parent == null ? value : Quaternion.Turn(value, _parent.rotation.angles * -1f);
        }

        public Vector3 eulerAngles => rotation.eulerAngles;

        public void Rotate(Vector3 eulers)
        {
            localRotation = Quaternion.Turn(localRotation, eulers);
        }
    }
}
