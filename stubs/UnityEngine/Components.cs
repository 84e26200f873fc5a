// Stands in for the Unity engine's built-in components that the game touches. They keep the state
// that the game sets; nothing is played, drawn or simulated.
namespace UnityEngine
{
    public class AudioSource : Behaviour
    {
        public bool isPlaying { get; private set; }

        public void Play()
        {
            isPlaying = true;
        }

        public void Stop()
        {
            isPlaying = false;
        }
    }

    public class ParticleSystem : Component
    {
        public void Play()
        {
        }
    }

    public class Rigidbody2D : Component
    {
        // With no physics step the body is at the new position at once.
        public void MovePosition(Vector2 position)
        {
            transform.position = position;
        }
    }

    public class Animator : Behaviour
    {
        public void SetFloat(string name, float value)
        {
        }
    }

    public class Collider2D : Behaviour
    {
    }

    public class BoxCollider2D : Collider2D
    {
        public bool isTrigger;
    }

    // A contact, which the host delivers with GameObject.SendMessage.
    public class Collision2D
    {
        public Collision2D(GameObject other)
        {
            gameObject = other;
        }

        public GameObject gameObject { get; }
    }

    public class Renderer : Component
    {
        public Material material = new Material();
    }

    public class Material
    {
        public Color color = new Color(1, 1, 1, 1);
    }
}
