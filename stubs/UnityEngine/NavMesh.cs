// Stand-in for Unity's NavMeshAgent: with no navigation mesh, the agent walks a straight line to its destination.
namespace UnityEngine
{
    public class NavMeshAgent : Behaviour
    {
        private Vector3 target;
        private bool hasPath;
        private bool stopped;

        public float speed { get; set; } = 3.5f;
        public float stoppingDistance { get; set; }
        public Vector3 velocity { get; set; }

        public Vector3 destination
        {
            set
            {
                target = value;
                hasPath = true;
            }
        }

        // Straight-line distance left; 0 without a path.
        public float remainingDistance
        {
            get { return hasPath ? Vector3.Distance(transform.position, target) : 0f; }
        }

        // Halts on the current path until the agent is enabled again.
        public void Stop()
        {
            stopped = true;
            velocity = Vector3.zero;
        }

        public void ResetPath()
        {
            hasPath = false;
            velocity = Vector3.zero;
        }

        // Enabling the agent again lets it walk again.
        private void OnEnable()
        {
            stopped = false;
            velocity = Vector3.zero;
        }

        // Moves at speed towards the destination until within stoppingDistance, facing the way it walks.
        private void Update()
        {
            float left = remainingDistance;
            if (!hasPath || stopped || left <= stoppingDistance)
            {
                velocity = Vector3.zero;
                return;
            }
            Vector3 dir = (target - transform.position) / left;
            float step = Mathf.Min(speed * Time.deltaTime, left - stoppingDistance);
            transform.position += dir * step;
            velocity = Time.deltaTime > 0f ? dir * (step / Time.deltaTime) : Vector3.zero;
            Vector3 flat = new Vector3(dir.x, 0f, dir.z);
            if (flat.sqrMagnitude > 1e-6f)
            {
                transform.rotation = Quaternion.LookRotation(flat);
            }
        }
    }
}
