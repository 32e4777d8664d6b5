// Stand-in for Unity's UnityEngine.Rigidbody: a body under gravity with no colliders. Forces added
// with AddForce act over one physics step (Unity's ForceMode.Force: velocity += force / mass *
// fixedDeltaTime); each frame, a body that is not kinematic falls and moves by its velocity.
namespace UnityEngine
{
	// A MonoBehaviour (Unity's is a Component) so that the frame loop calls its Update.
	public class Rigidbody : MonoBehaviour
	{
		static readonly Vector3 gravity = new Vector3(0f, -9.81f, 0f);
		bool kinematic;
		Vector3 pendingForce;

		public float mass { get; set; } = 1f;
		public bool useGravity { get; set; } = true;
		public Vector3 velocity { get; set; }

		/// <summary>A kinematic body is not moved by forces or gravity; becoming kinematic stops it.</summary>
		public bool isKinematic
		{
			get { return kinematic; }
			set { kinematic = value; if (value) { velocity = Vector3.zero; pendingForce = Vector3.zero; } }
		}

		public void AddForce(Vector3 force) { if (!kinematic) pendingForce += force; }
		public void AddForce(float x, float y, float z) { AddForce(new Vector3(x, y, z)); }

		void Update()
		{
			if (kinematic) return;
			float dt = Time.deltaTime;
			if (pendingForce != Vector3.zero)
			{
				velocity += pendingForce / (mass > 0f ? mass : 1f) * Time.fixedDeltaTime;
				pendingForce = Vector3.zero;
			}
			if (useGravity) velocity += gravity * dt;
			transform.position += velocity * dt;
		}
	}
}
