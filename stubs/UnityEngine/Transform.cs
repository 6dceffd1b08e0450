// Stand-in for Unity's Transform and RectTransform: world and local position (the parent's rotation
// and scale are ignored), localScale, a turn about z, the parent and the children.
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine {

    public class Transform : Component, IEnumerable {
        internal readonly List<Transform> children = new List<Transform>();
        internal float rotationZ;
        Transform parentTransform;

        public Vector3 localPosition;
        public Vector3 localScale = new Vector3(1, 1, 1);

        public Vector3 position {
            get {
                if (parentTransform == null) return localPosition;
                Vector3 origin = parentTransform.position;
                return new Vector3(origin.x + localPosition.x, origin.y + localPosition.y, origin.z + localPosition.z);
            }
            set {
                Vector3 origin = parentTransform == null ? Vector3.zero : parentTransform.position;
                localPosition = new Vector3(value.x - origin.x, value.y - origin.y, value.z - origin.z);
            }
        }

        // Only the turn about z is kept.
        public Vector3 eulerAngles => new Vector3(0, 0, rotationZ);

        public Transform parent => parentTransform;

        public int childCount => children.Count;

        /// <summary>
        /// Keeps only the world position, while Unity also keeps world rotation and scale by
        /// changing the local ones.
        /// </summary>
        public void SetParent(Transform newParent, bool worldPositionStays = true) {
            Vector3 world = position;
            parentTransform?.children.Remove(this);
            parentTransform = newParent;
            newParent?.children.Add(this);
            if (worldPositionStays) position = world;
        }

        /// <summary>
        /// Drops x and y and lets z grow past 360, while Unity turns about all three axes and keeps
        /// eulerAngles in 0 to 360.
        /// </summary>
        public void Rotate(float xAngle, float yAngle, float zAngle) {
            rotationZ += zAngle;
        }

        public Transform Find(string name) {
            Transform found = this;
            foreach (string part in name.Split('/')) {
                found = found.children.Find(child => child.gameObject.name == part);
                if (found == null) return null;
            }
            return found;
        }

        public IEnumerator GetEnumerator() {
            return new List<Transform>(children).GetEnumerator();
        }
    }

    public class RectTransform : Transform {
        public Vector2 sizeDelta;
    }
}
