// Stand-in for the Unity engine: a 2D body moved by the physics step (velocity, MovePosition, AddForce with mass 1).
namespace UnityEngine
{
    public class Rigidbody2D : Component
    {
        public Vector2 velocity;
        Vector2? target;

        public Vector2 position
        {
            get => transform.position;
            set => transform.position = value;
        }

        public void MovePosition(Vector2 position)
        {
            target = position;
        }

        public void AddForce(Vector2 force, ForceMode2D mode = ForceMode2D.Force)
        {
            velocity += mode == ForceMode2D.Impulse ? force : force * Time.fixedDeltaTime;
        }

        internal void Step(float deltaTime)
        {
            position = target ?? position + velocity * deltaTime;
            target = null;
        }
    }
}
