// Stand-in for the Unity engine: moves its object straight toward the destination at speed each frame, stopping at stoppingDistance.
namespace UnityEngine.AI
{
    public class NavMeshAgent : Behaviour
    {
        public float speed = 3.5f;
        public float stoppingDistance;
        /// <summary>
        /// Neither flag is read here, so the object never turns; Unity rotates the object to face
        /// its motion when updateRotation is true.
        /// </summary>
        public bool updateRotation = true;
        public bool updateUpAxis = true;
        bool hasPath;
        Vector3 destination;

        public Vector3 velocity { get; private set; }

        public bool SetDestination(Vector3 target)
        {
            destination = target;
            hasPath = true;
            return true;
        }

        internal void Step(float deltaTime)
        {
            Vector3 toTarget = destination - transform.position;
            toTarget.z = 0;
            float step = System.Math.Min(speed * deltaTime, toTarget.magnitude - stoppingDistance);
            if (!hasPath || deltaTime <= 0 || step <= 0)
            {
                velocity = Vector3.zero;
                return;
            }
            transform.position += toTarget.normalized * step;
            velocity = toTarget.normalized * (step / deltaTime);
        }
    }
}
