// Stand-in for Unity 5.4's navigation (UnityEngine.NavMeshAgent, NavMesh, NavMeshHit; the
// UnityEngine.AI namespace came later). There is no baked NavMesh here, so the whole world counts
// as walkable: SamplePosition finds the point itself, and an agent drives its transform in a
// straight line toward its destination at `speed` units per second in its Update, stopping within
// `stoppingDistance` (acceleration and angularSpeed are kept, not simulated). Arriving, or
// disabling the agent, clears its path.
namespace UnityEngine
{
	public struct NavMeshHit
	{
		public Vector3 position;
		public float distance;
		public bool hit;
	}

	public static class NavMesh
	{
		public const int AllAreas = -1;

		public static bool SamplePosition(Vector3 sourcePosition, out NavMeshHit hit, float maxDistance, int areaMask)
		{
			hit = new NavMeshHit { position = sourcePosition, distance = 0f, hit = true };
			return true;
		}
	}

	// A MonoBehaviour (Unity's is a Behaviour) so that the frame loop calls its Update.
	public class NavMeshAgent : MonoBehaviour
	{
		Vector3 target;
		bool hasTarget;

		public float speed { get; set; } = 3.5f;
		public float acceleration { get; set; }
		public float angularSpeed { get; set; }
		public float stoppingDistance { get; set; }
		public bool updateRotation { get; set; } = true;
		public bool isStopped { get; set; }
		public Vector3 velocity { get; set; }
		public bool hasPath { get; private set; }
		/// <summary>Always false: SetDestination finds its straight-line path at once.</summary>
		public bool pathPending { get { return false; } }

		/// <summary>Straight-line distance from the agent to its destination (0 with none).</summary>
		public float remainingDistance { get { return hasTarget ? Vector3.Distance(transform.position, target) : 0f; } }

		public bool SetDestination(Vector3 target)
		{
			if (!isActiveAndEnabled)
			{
				Debug.LogError("\"SetDestination\" can only be called on an active agent that has been placed on a NavMesh.");
				return false;
			}
			this.target = target;
			hasTarget = true;
			hasPath = true;
			return true;
		}

		public void Stop() { isStopped = true; velocity = Vector3.zero; }
		public void Resume() { isStopped = false; }

		public bool Warp(Vector3 newPosition)
		{
			transform.position = newPosition;
			velocity = Vector3.zero;
			return true;
		}

		void ClearPath() { hasPath = false; velocity = Vector3.zero; }

		void OnDisable() { ClearPath(); }

		void Update()
		{
			if (!hasPath || isStopped) { velocity = Vector3.zero; return; }
			Vector3 pos = transform.position;
			float left = Vector3.Distance(pos, target) - stoppingDistance;
			if (left <= 1e-4f) { ClearPath(); return; }
			float dt = Time.deltaTime;
			Vector3 next = Vector3.MoveTowards(pos, target, Mathf.Min(speed * dt, left));
			Vector3 step = next - pos;
			velocity = dt > 0f ? step / dt : Vector3.zero;
			if (updateRotation)
			{
				Vector3 flat = new Vector3(step.x, 0f, step.z);
				if (flat.sqrMagnitude > 1e-10f) transform.rotation = Quaternion.LookRotation(flat);
			}
			transform.position = next;
			if (Vector3.Distance(next, target) - stoppingDistance <= 1e-4f) hasPath = false;
		}
	}
}
