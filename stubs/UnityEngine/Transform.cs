// Stand-in of the game engine's transforms and 2D physics parts, not the engine. Parents carry
// their children's positions; nothing turns or scales with a parent.
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public enum Space
    {
        World,
        Self
    }

    public class Transform : Component
    {
        Vector3 local;

        Vector3 angles;

        Transform parentTransform;

        internal readonly List<Transform> children = new List<Transform>();

        public Vector3 position
        {
            get => parentTransform == null ? local : parentTransform.position + local;
            set => local = parentTransform == null ? value : value - parentTransform.position;
        }

        /// <summary>Kept in degrees in [0, 360).</summary>
        public Vector3 eulerAngles
        {
            get => angles;
            set => angles = new Vector3(Wrap(value.x), Wrap(value.y), Wrap(value.z));
        }

        public Vector3 localEulerAngles
        {
            // Returns the world angles, unlike Unity, where local angles are relative to the
            // parent.
            get => eulerAngles;
            set => eulerAngles = value;
        }

        public Quaternion rotation
        {
            get => new Quaternion { eulerAngles = angles };
            set => eulerAngles = value.eulerAngles;
        }

        public Transform parent
        {
            get => parentTransform;
            set => SetParent(value);
        }

        public Transform root => parentTransform == null ? this : parentTransform.root;

        static float Wrap(float angle)
        {
            angle %= 360f;
            return angle < 0f ? angle + 360f : angle == 0f ? 0f : angle;
        }

        public void SetParent(Transform p)
        {
            Vector3 world = position;
            parentTransform?.children.Remove(this);
            parentTransform = p;
            p?.children.Add(this);
            position = world;
        }

        public void DetachChildren()
        {
            children.ToList().ForEach(c => c.parent = null);
        }

        public Transform GetChild(int index)
        {
            return children[index];
        }

        public Transform Find(string childName)
        {
            // Matches only a direct child's name; Unity's Find also takes a slash path to deeper
            // children.
            return children.FirstOrDefault(c => c.name == childName);
        }

        public void Translate(Vector3 translation, Space relativeTo)
        {
            // relativeTo is ignored and the move is always along world axes; in Unity, Space.Self
            // moves along the object's own rotated axes.
            position += translation;
        }

        public void Rotate(Vector3 eulers, Space relativeTo)
        {
            eulerAngles += eulers;
        }
    }

    public class Collider2D : Component
    {
        public bool isTrigger;
    }

    public class BoxCollider2D : Collider2D
    {
    }

    public class Rigidbody2D : Component
    {
        public bool simulated = true;

        public Vector2 velocity;

        /// <summary>Degrees per second.</summary>
        public float angularVelocity;

        public float gravityScale = 1f;

        public Vector2 centerOfMass;
    }

    public class HingeJoint2D : Component
    {
        public bool useMotor;
    }

    public class Collision2D
    {
        public readonly GameObject gameObject;

        public Collision2D(GameObject other)
        {
            gameObject = other;
        }

        public Transform transform => gameObject.transform;
    }

    public static class LayerMask
    {
        /// <summary>Layer names by index; the host adds its own after "Default".</summary>
        public static readonly List<string> layers = new List<string> { "Default" };

        public static int NameToLayer(string layerName)
        {
            return layers.IndexOf(layerName);
        }
    }
}
