// Stand-in for Unity's Transform: a parent/child hierarchy with world and local positions
// (translation only; scale and rotation are kept, not applied to children).
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
    public class Transform : Component, IEnumerable
    {
        internal readonly List<Transform> children = new List<Transform>();
        Transform parentTransform;

        public Vector3 localPosition;
        public Vector3 localScale = Vector3.one;
        public Quaternion localRotation = Quaternion.identity;

        public Vector3 position
        {
            get { return parentTransform == null ? localPosition : parentTransform.position + localPosition; }
            set { localPosition = parentTransform == null ? value : value - parentTransform.position; }
        }

        public Quaternion rotation { get { return localRotation; } set { localRotation = value; } }
        public Vector3 localEulerAngles { get { return localRotation.eulerAngles; } set { localRotation = Quaternion.Euler(value); } }

        /// <summary>Setting the parent keeps the world position, as Unity does; a child of a prefab is part of the prefab.</summary>
        public Transform parent
        {
            get { return parentTransform; }
            set
            {
                if (parentTransform == value) return;
                Vector3 world = position;
                bool wasActive = gameObject.activeInHierarchy;
                parentTransform?.children.Remove(this);
                parentTransform = value;
                value?.children.Add(this);
                if (value != null && value.gameObject.isAsset && !gameObject.isAsset)
                {
                    gameObject.isAsset = true;
                    StandIn.scene.Remove(gameObject);
                }
                position = world;
                if (!gameObject.destroyed && wasActive != gameObject.activeInHierarchy) StandIn.ActiveChanged(gameObject, !wasActive);
            }
        }

        public Transform root { get { return parentTransform == null ? this : parentTransform.root; } }


        public IEnumerator GetEnumerator() { return children.ToArray().GetEnumerator(); }
    }
}
