// Stand-in for the Unity engine's physics, lights and navigation. Physics moves nothing and sends
// no trigger messages (the host does); a BoxCollider is an unturned box. NavMeshAgent records where
// it is sent, it does not drive.
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class Collider : Behaviour
    {
        public bool isTrigger;
    }

    public class SphereCollider : Collider
    {
        public float radius = 0.5f;
    }

    public class BoxCollider : Collider
    {
        public Vector3 size = new Vector3(1, 1, 1);
    }

    public class Light : Behaviour
    {
    }

    public class NavMeshAgent : Behaviour
    {
        public float speed;
        public Vector3 destination;
        public bool isStopped;

        public void SetDestination(Vector3 target)
        {
            destination = target;
        }

        public void Resume()
        {
            isStopped = false;
        }

        public void Stop()
        {
            isStopped = true;
        }
    }

    public static class Physics
    {
        static IEnumerable<Collider> Colliders()
        {
            return Engine.objects.Where(o => o.activeSelf).SelectMany(o => o.GetComponents<Collider>()).Where(c => c.enabled);
        }

        /// <summary>
        /// Casts straight down, as the scripts do: the highest box of the mask's layers under the
        /// ray's origin, within maxDistance.
        /// </summary>
        public static bool Raycast(Ray ray, out RaycastHit hitInfo, float maxDistance, int layerMask)
        {
            hitInfo = new RaycastHit();
            foreach (BoxCollider box in Colliders().OfType<BoxCollider>())
            {
                Vector3 min = box.transform.position - box.size * 0.5f, max = box.transform.position + box.size * 0.5f;
                if ((layerMask & (1 << box.gameObject.layer)) != 0 && ray.origin.x >= min.x && ray.origin.x <= max.x
                    && ray.origin.z >= min.z && ray.origin.z <= max.z && max.y <= ray.origin.y && ray.origin.y - max.y <= maxDistance)
                {
                    maxDistance = ray.origin.y - max.y;
                    hitInfo = new RaycastHit { point = new Vector3(ray.origin.x, max.y, ray.origin.z), collider = box };
                }
            }
            return hitInfo.collider != null;
        }

        /// <summary>
        /// The colliders whose object stands within radius of position.
        /// </summary>
        public static Collider[] OverlapSphere(Vector3 position, float radius)
        {
            return Colliders().Where(c => Vector3.Distance(c.transform.position, position) <= radius).ToArray();
        }
    }
}
