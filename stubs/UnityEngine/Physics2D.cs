// Stand-in for UnityEngine.Physics2D: no 2D physics runs here, so a ray hits nothing.
namespace UnityEngine
{
    public static class Physics2D
    {
        public static RaycastHit2D Raycast(Vector2 origin, Vector2 direction) { return new RaycastHit2D(); }
    }

    public struct RaycastHit2D
    {
        public Collider2D collider { get; }
    }

    public class Collider2D : Behaviour { }
}
