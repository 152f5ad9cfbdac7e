// Stand-in for the Unity engine's physics, lights and navigation. Physics finds colliders, it
// does not move anything and sends no trigger messages (the host sends those); a BoxCollider is
// a box of its size around its object's position, unturned. NavMeshAgent records where it is
// sent, it does not drive. Light only keeps whether it is on.
using System;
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
        /// The nearest box on the mask's layers that the ray meets within maxDistance.
        /// </summary>
        public static bool Raycast(Ray ray, out RaycastHit hitInfo, float maxDistance, int layerMask)
        {
            hitInfo = new RaycastHit();
            foreach (BoxCollider box in Colliders().OfType<BoxCollider>())
            {
                if ((layerMask & (1 << box.gameObject.layer)) == 0)
                    continue;
                Vector3 min = box.transform.position - box.size * 0.5f, max = box.transform.position + box.size * 0.5f;
                float near = 0, far = maxDistance;
                for (int i = 0; i < 3 && near <= far; i++)
                {
                    if (ray.direction[i] == 0)
                    {
                        if (ray.origin[i] < min[i] || ray.origin[i] > max[i])
                            near = float.MaxValue;
                        continue;
                    }
                    float t1 = (min[i] - ray.origin[i]) / ray.direction[i], t2 = (max[i] - ray.origin[i]) / ray.direction[i];
                    near = Math.Max(near, Math.Min(t1, t2));
                    far = Math.Min(far, Math.Max(t1, t2));
                }
                if (near <= far)
                {
                    maxDistance = near;
                    hitInfo = new RaycastHit { point = ray.origin + ray.direction * near, collider = box };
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
