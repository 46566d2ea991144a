/*
 * Moves the party toward a target object at Speed units per second while TimeManager is not
 * stopped, and makes the party enter the guild when it arrives there. SetTarget also makes the
 * owning party leave the guild, so each trip starts with a Leave.
 */
using UnityEngine;

namespace Assets.Scripts
{
	public class PartyMovement : MonoBehaviour
	{
		public float Speed = 1f;

		public GameObject Target { get; set; }

		public void SetTarget(GameObject target)
		{
			Target = target;
			// _partyOwner is assigned in Start, so SetTarget depends on Start having already run.
			Guild.Guild.Instance.Leave(_partyOwner);
		}

		public void Stop()
		{
			Target = null;
		}

		#region Private using

		private const double TARGET_REACHED_DISTANCE = 0.1;

		private Party _partyOwner;

		private void Start()
		{
			_partyOwner = GetComponentInParent<Party>();
		}

		private void Update()
		{
			if (Target == null || TimeManager.Instance.Stopped)
				return;

			var targetVector = Target.transform.position - transform.position;
			targetVector.Normalize();

			var deltaSpeed = Speed*Time.deltaTime;
                var deltaMovement = targetVector*deltaSpeed;
                transform.position += deltaMovement;

			var distance = (Target.transform.position - transform.position).magnitude;
			// Arrival counts when the remaining distance is under 0.1 or under one frame's step;
			// e.g. at Speed 10 and 0.02 s frames the step is 0.2, so any point within 0.2 counts.
			// The position is not snapped onto the target.
			if (distance < TARGET_REACHED_DISTANCE || distance < deltaSpeed)
			{
				var guild = Target.GetComponent<Guild.Guild>();
				// Only a guild target triggers Enter; reaching any other target just clears
				// Target.
				if (guild != null)
				{
					guild.Enter(_partyOwner);
				}
				Target = null;
			}
		}

		#endregion
	}
}
