// Stand-in for UnityEngine.AI.NavMeshAgent (Unity engine): walks straight to its destination.
namespace UnityEngine.AI
{
	public class NavMeshAgent : MonoBehaviour
	{
		Vector3 target;
		bool hasTarget;
		public float speed { get; set; } = 3.5f;
		public Vector3 destination { get => target; set { target = value; hasTarget = true; } }
		public float remainingDistance => hasTarget ? Vector3.Distance(transform.position, target) : 0f;

		void Update()
		{
			// Moves at full speed from the first frame, unlike Unity's agent, which accelerates.
			if (hasTarget) transform.position = Vector3.MoveTowards(transform.position, target, speed * Time.deltaTime);
		}
	}
}
