// Stand-in for the Unity engine: colliders as boxes for Host's physics step, and sound that plays nothing.
namespace UnityEngine
{
    public class Collider : Behaviour
    {
        public bool isTrigger;
        internal virtual Vector3 extents => new Vector3(0, 0, 0);
    }

    public class SphereCollider : Collider
    {
        public float radius = 0.5f;
        internal override Vector3 extents => new Vector3(radius, radius, radius);
    }

    public class BoxCollider : Collider
    {
        public Vector3 size = new Vector3(1, 1, 1);
        internal override Vector3 extents => size * 0.5f;
    }

    public class Collision
    {
        internal Collision(Transform transform) => this.transform = transform;
        /// <summary>The other object's transform.</summary>
        public Transform transform { get; }
    }

    public class AudioClip : Object { }

    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public bool isPlaying { get; private set; }
        public void Play() => isPlaying = true;
        public void Stop() => isPlaying = false;
    }
}
