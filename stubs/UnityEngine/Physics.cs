// Stand-in for the Unity engine: transforms and a plain physics step. Bodies have mass 1 and move
// by their velocity; there is no gravity, friction or collision response, only the messages.
using System;
using System.Collections.Generic;
using System.Linq;
using Quaternion = System.Numerics.Quaternion;

namespace UnityEngine
{
    public class Transform : Component
    {
        public Vector3 position;
        public Quaternion rotation = Quaternion.Identity;

        /// <summary>Turns by degrees about the object's own z, x and y axes, as the engine does.</summary>
        public void Rotate(float x, float y, float z)
        {
            const float radians = (float)Math.PI / 180;
            rotation *= Quaternion.CreateFromYawPitchRoll(y * radians, x * radians, z * radians);
        }

        public Vector3 TransformDirection(Vector3 direction) => System.Numerics.Vector3.Transform(direction, rotation);
    }

    public class Rigidbody : Component
    {
        public Vector3 velocity;
        public Vector3 angularVelocity;
        public float maxAngularVelocity = 7;

        public void AddForce(Vector3 force)
        {
            // As in the engine, a force that is not finite (nitro's while paused) is refused.
            if (float.IsFinite(force.magnitude)) velocity += force * Time.deltaTime;
        }

        public void AddTorque(Vector3 torque)
        {
            angularVelocity += torque * Time.deltaTime;
            if (angularVelocity.magnitude > maxAngularVelocity)
                angularVelocity = angularVelocity / angularVelocity.magnitude * maxAngularVelocity;
        }
    }

    /// <summary>An axis-aligned box of its size around its object's position.</summary>
    public class Collider : Component
    {
        public Vector3 size = new Vector3(1, 1, 1);
        public bool isTrigger;

        internal bool Overlaps(Collider other)
        {
            for (int i = 0; i < 3; i++)
                if (Math.Abs(transform.position[i] - other.transform.position[i]) >= (size[i] + other.size[i]) / 2) return false;
            return true;
        }

        internal bool Holds(Vector3 point)
        {
            for (int i = 0; i < 3; i++)
                if (Math.Abs(point[i] - transform.position[i]) > size[i] / 2) return false;
            return true;
        }

        /// <summary>Whether the ray meets the box within the distance (slab test).</summary>
        internal bool Meets(Vector3 origin, Vector3 direction, float distance)
        {
            float near = 0, far = distance;
            for (int i = 0; i < 3; i++)
            {
                float low = transform.position[i] - size[i] / 2, high = transform.position[i] + size[i] / 2;
                if (Math.Abs(direction[i]) < 1e-6f)
                {
                    if (origin[i] < low || origin[i] > high) return false;
                    continue;
                }
                float t1 = (low - origin[i]) / direction[i], t2 = (high - origin[i]) / direction[i];
                near = Math.Max(near, Math.Min(t1, t2));
                far = Math.Min(far, Math.Max(t1, t2));
                if (near > far) return false;
            }
            return true;
        }
    }

    public class Collision
    {
        public Vector3 relativeVelocity;
    }

    public struct RaycastHit { }

    public static class Physics
    {
        public static Vector3 gravity = new Vector3(0, -9.81f, 0);
        internal static HashSet<(Collider, Collider)> touching = new HashSet<(Collider, Collider)>();

        /// <summary>
        /// Trigger colliders are skipped here, unlike Unity, whose Raycast hits triggers unless
        /// queriesHitTriggers is turned off.
        /// </summary>
        public static bool Raycast(Vector3 origin, Vector3 direction, float distance) =>
            Colliders().Any(c => !c.isTrigger && !c.Holds(origin) && c.Meets(origin, direction, distance));

        static Collider[] Colliders() => Engine.objects.Select(o => o.GetComponent<Collider>()).Where(c => c != null).ToArray();

        static Vector3 Velocity(Collider c) => c.rigidbody == null ? Vector3.zero : c.rigidbody.velocity;

        /// <summary>Moves the bodies, then sends the messages of the overlaps that begin, last and end.</summary>
        internal static void Step()
        {
            // Bodies move once per frame by that frame's deltaTime. Unity instead steps physics at
            // its fixed timestep, which can happen several times in a frame or not at all.
            foreach (var body in Engine.objects.Select(o => o.rigidbody).Where(b => b != null).ToArray())
            {
                body.transform.position += body.velocity * Time.deltaTime;
                float turn = body.angularVelocity.magnitude * Time.deltaTime;
                if (turn > 0)
                    body.transform.rotation = Quaternion.Concatenate(body.transform.rotation,
                        Quaternion.CreateFromAxisAngle(body.angularVelocity / body.angularVelocity.magnitude, turn));
            }
            var colliders = Colliders();
            for (int i = 0; i < colliders.Length; i++)
                for (int j = i + 1; j < colliders.Length; j++)
                {
                    Collider a = colliders[i], b = colliders[j];
                    if (a.rigidbody == null && b.rigidbody == null) continue;
                    bool was = touching.Contains((a, b)), now = a.Overlaps(b), trigger = a.isTrigger || b.isTrigger;
                    var hit = new Collision { relativeVelocity = Velocity(a) - Velocity(b) };
                    if (now && !was)
                    {
                        touching.Add((a, b));
                        if (trigger) Send(a, b, "OnTriggerEnter", b, a);
                        else Send(a, b, "OnCollisionEnter", hit, hit);
                    }
                    // Triggers only ever get OnTriggerEnter here. Unity also sends OnTriggerStay
                    // while they overlap and OnTriggerExit when they part.
                    if (now && !trigger) Send(a, b, "OnCollisionStay", hit, hit);
                    if (!now && was)
                    {
                        touching.Remove((a, b));
                        if (!trigger) Send(a, b, "OnCollisionExit", hit, hit);
                    }
                }
        }

        static void Send(Collider a, Collider b, string message, object toA, object toB)
        {
            a.gameObject.SendMessage(message, toA, SendMessageOptions.DontRequireReceiver);
            b.gameObject.SendMessage(message, toB, SendMessageOptions.DontRequireReceiver);
        }
    }
}
