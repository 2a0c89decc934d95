// Stand-in for the Unity engine: position and angle in 2D (rotation about z only), following the parent.
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
    public class Transform : Component, IEnumerable
    {
        internal readonly List<Transform> children = new List<Transform>();
        Transform parentTransform;

        public Vector3 localPosition;
        internal float localAngle;

        public Transform parent
        {
            get => parentTransform;
            set
            {
                Vector3 worldPosition = position;
                float worldAngle = angle;
                if (parentTransform != null)
                {
                    parentTransform.children.Remove(this);
                }
                else
                {
                    Host.roots.Remove(gameObject);
                }
                parentTransform = value;
                if (value != null)
                {
                    value.children.Add(this);
                }
                else
                {
                    Host.roots.Add(gameObject);
                }
                position = worldPosition;
                angle = worldAngle;
            }
        }

        float angle
        {
            get => parentTransform == null ? localAngle : parentTransform.angle + localAngle;
            set => localAngle = parentTransform == null ? value : value - parentTransform.angle;
        }

        public Vector3 position
        {
            get => parentTransform == null ? localPosition : parentTransform.position + Turn(localPosition, parentTransform.angle);
            set => localPosition = parentTransform == null ? value : Turn(value - parentTransform.position, -parentTransform.angle);
        }

        public Quaternion rotation
        {
            get => Quaternion.Euler(0, 0, angle);
            // Only the angle about z is kept and x and y rotation is dropped, unlike Unity, which
            // keeps a full 3D rotation.
            set => angle = value.eulerAngles.z;
        }

        public Vector3 eulerAngles
        {
            get => rotation.eulerAngles;
            set => angle = value.z;
        }

        public Vector3 right => Turn(new Vector3(1, 0), angle);

        public Vector3 up => Turn(new Vector3(0, 1), angle);

        public int childCount => children.Count;

        public Transform GetChild(int index)
        {
            return children[index];
        }

        public Transform Find(string name)
        {
            // Only a direct child with exactly this name matches, unlike Unity, where a name with
            // slashes is followed down through the children.
            return children.Find(child => child.name == name);
        }

        public IEnumerator GetEnumerator()
        {
            return children.ToArray().GetEnumerator();
        }

        static Vector3 Turn(Vector3 v, float degrees)
        {
            float r = degrees * Mathf.Deg2Rad;
            float cos = (float)System.Math.Cos(r), sin = (float)System.Math.Sin(r);
            return new Vector3(v.x * cos - v.y * sin, v.x * sin + v.y * cos, v.z);
        }
    }
}
