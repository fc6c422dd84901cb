// Stand-in for Unity's 2D physics: Rigidbody2D moves its object by its velocity each frame (no
// gravity), and BoxCollider2D boxes that begin or stop overlapping send OnTriggerEnter2D and
// OnTriggerExit2D to the scripts of both objects.
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public enum ForceMode2D
    {
        Force,
        Impulse
    }

    public class Rigidbody2D : Component
    {
        public Vector2 velocity;
        public float mass = 1f;

        public void AddForce(Vector2 force, ForceMode2D mode)
        {
            velocity += mode == ForceMode2D.Impulse ? force / mass : force / mass * Time.deltaTime;
        }
    }

    public class Collider2D : Behaviour
    {
        public bool isTrigger;
    }

    public class BoxCollider2D : Collider2D
    {
        public Vector2 size = new Vector2(1, 1);
    }

    static class Physics2D
    {
        internal static readonly Dictionary<long, (BoxCollider2D a, BoxCollider2D b)> touching = new Dictionary<long, (BoxCollider2D, BoxCollider2D)>();

        internal static void Step()
        {
            foreach (Rigidbody2D body in Engine.components.OfType<Rigidbody2D>().ToList())
            {
                if (body.gameObject.Live && body.gameObject.activeInHierarchy)
                {
                    body.transform.position += (Vector3)(body.velocity * Time.deltaTime);
                }
            }
            BoxCollider2D[] boxes = Engine.components.OfType<BoxCollider2D>()
                .Where(c => c.enabled && c.gameObject.Live && c.gameObject.activeInHierarchy).ToArray();
            var now = new Dictionary<long, (BoxCollider2D a, BoxCollider2D b)>();
            for (int i = 0; i < boxes.Length; i++)
            {
                for (int j = i + 1; j < boxes.Length; j++)
                {
                    if (boxes[i].gameObject != boxes[j].gameObject && Overlap(boxes[i], boxes[j]))
                    {
                        now[((long)boxes[i].id << 32) | (uint)boxes[j].id] = (boxes[i], boxes[j]);
                    }
                }
            }
            var live = new HashSet<BoxCollider2D>(boxes);
            List<(BoxCollider2D a, BoxCollider2D b)> entered = now.Where(p => !touching.ContainsKey(p.Key)).Select(p => p.Value).ToList();
            List<(BoxCollider2D a, BoxCollider2D b)> left = touching.Where(p => !now.ContainsKey(p.Key) && live.Contains(p.Value.a) && live.Contains(p.Value.b)).Select(p => p.Value).ToList();
            touching.Clear();
            foreach (var pair in now)
            {
                touching[pair.Key] = pair.Value;
            }
            foreach (var pair in entered)
            {
                Send(pair.a, pair.b, "OnTriggerEnter2D");
            }
            foreach (var pair in left)
            {
                Send(pair.a, pair.b, "OnTriggerExit2D");
            }
        }

        static void Send(Collider2D a, Collider2D b, string message)
        {
            foreach (MonoBehaviour mb in a.gameObject.components.OfType<MonoBehaviour>().ToList())
            {
                Engine.Call(mb, message, b);
            }
            foreach (MonoBehaviour mb in b.gameObject.components.OfType<MonoBehaviour>().ToList())
            {
                Engine.Call(mb, message, a);
            }
        }

        static bool Overlap(BoxCollider2D a, BoxCollider2D b)
        {
            Vector3 pa = a.transform.position, pb = b.transform.position;
            Vector3 sa = a.transform.lossyScale, sb = b.transform.lossyScale;
            float halfWidth = (System.Math.Abs(a.size.x * sa.x) + System.Math.Abs(b.size.x * sb.x)) / 2;
            float halfHeight = (System.Math.Abs(a.size.y * sa.y) + System.Math.Abs(b.size.y * sb.y)) / 2;
            return System.Math.Abs(pa.x - pb.x) < halfWidth && System.Math.Abs(pa.y - pb.y) < halfHeight;
        }
    }
}
