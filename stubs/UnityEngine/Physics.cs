// A stand-in for the game engine, which can't be had here: meshes and the physics types. There is no
// simulation: the ground, the plane y = 0, is the only collider, and wheel readings and collisions
// come from the host (see Host.cs). Only the members the game's scripts call.
namespace UnityEngine
{
    public class Mesh : Object
    {
        Vector3[] vertexArray = new Vector3[0];
        Vector3[] normalArray = new Vector3[0];
        int[] triangleArray = new int[0];

        public Vector3[] vertices
        {
            get => (Vector3[])vertexArray.Clone();
            set => vertexArray = (Vector3[])value.Clone();
        }

        public Vector3[] normals
        {
            get => (Vector3[])normalArray.Clone();
            set => normalArray = (Vector3[])value.Clone();
        }

        public int[] triangles
        {
            get => (int[])triangleArray.Clone();
            set => triangleArray = (int[])value.Clone();
        }

        public int vertexCount => vertexArray.Length;

        // Bounds serve only the renderer, which is not here.
        public void RecalculateBounds()
        {
        }
    }

    public class MeshFilter : Component
    {
        Mesh assigned;

        // A filter with no mesh gets a new one when it is first asked for.
        public Mesh mesh
        {
            get => assigned ??= new Mesh();
            set => assigned = value;
        }
    }

    public enum RigidbodyConstraints
    {
        FreezePosition = 14
    }

    public class Rigidbody : Component
    {
        public Vector3 centerOfMass;
        public Vector3 velocity;
        public Vector3 angularVelocity;
        public RigidbodyConstraints constraints;
    }

    public class AudioSource : Behaviour
    {
        public float pitch = 1;
    }

    public class Camera : Behaviour
    {
        public float pixelHeight => Screen.height;
    }

    public struct WheelFrictionCurve
    {
        public float stiffness;
    }

    public struct WheelHit
    {
        public float forwardSlip;
        public float sidewaysSlip;
    }

    public class WheelCollider : Component
    {
        internal WheelHit slip;

        public float motorTorque;
        public float brakeTorque;
        public float steerAngle;
        public Vector3 center;
        public float radius = 0.5f;
        public float suspensionDistance = 0.3f;
        public WheelFrictionCurve forwardFriction;
        public WheelFrictionCurve sidewaysFriction;

        public float rpm { get; internal set; }

        public bool isGrounded => transform.TransformPoint(center).y <= suspensionDistance + radius;

        public bool GetGroundHit(out WheelHit hit)
        {
            hit = isGrounded ? slip : default;
            return isGrounded;
        }
    }

    public struct RaycastHit
    {
        public Vector3 point;
        public Vector3 normal;
    }

    public static class Physics
    {
        public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float maxDistance)
        {
            hitInfo = default;
            Vector3 dir = direction.normalized;
            if (dir.y >= 0 || origin.y < 0 || origin.y / -dir.y > maxDistance)
                return false;
            hitInfo.point = origin + dir * (origin.y / -dir.y);
            hitInfo.normal = Vector3.up;
            return true;
        }
    }

    public struct ContactPoint
    {
        public Vector3 point;
        public Vector3 normal;
    }

    public class Collision
    {
        public GameObject gameObject;
        public ContactPoint[] contacts;
        public Vector3 relativeVelocity;
    }
}
