// Engine stand-in: the UI widgets, the navigation agent, and the engine namespaces that src/ imports.

namespace UnityEngine.UI
{
    public class Slider : MonoBehaviour
    {
        float current;

        /// <summary>
        /// Changing the bounds leaves an already stored value outside them, unlike Unity, whose
        /// Slider re-clamps the value when minValue or maxValue changes.
        /// </summary>
        public float minValue { get; set; } = 0f;
        public float maxValue { get; set; } = 1f;
        public bool interactable { get; set; } = true;

        /// <summary>Held between minValue and maxValue.</summary>
        public float value { get => current; set => current = System.Math.Clamp(value, minValue, maxValue); }
    }

    public class Text : MonoBehaviour
    {
        public string text { get; set; } = "";
    }
}

namespace UnityEngine.AI
{
    /// <summary>Walks straight to its destination at speed while enabled; there is no navigation mesh.</summary>
    public class NavMeshAgent : Behaviour
    {
        Vector3 target;

        public float speed { get; set; } = 3.5f;
        public float stoppingDistance { get; set; }
        public bool pathPending => false;
        public bool hasPath { get; private set; }
        public Vector3 velocity { get; private set; }
        public float remainingDistance => hasPath ? Vector3.Distance(transform.position, target) : 0f;

        public Vector3 destination
        {
            get => target;
            set { target = value; hasPath = true; }
        }

        internal void Advance(float deltaTime)
        {
            if (!hasPath || deltaTime <= 0) return;
            Vector3 toTarget = target - transform.position;
            float step = speed * deltaTime;
            if (toTarget.magnitude <= System.Math.Max(step, stoppingDistance))
            {
                if (toTarget.magnitude <= step) transform.position = target;
                hasPath = false;
                velocity = Vector3.zero;
                return;
            }
            velocity = toTarget.normalized * speed;
            transform.position += velocity * deltaTime;
        }
    }
}

namespace UnityEngine.Events { internal static class Namespace { } }

namespace UnityEngine.EventSystems { internal static class Namespace { } }

namespace UnityEngine.Advertisements { internal static class Namespace { } }

namespace UnityEngine.SocialPlatforms { internal static class Namespace { } }
