/*
 * Waits just over half a second, resolves the hit through World, reports a kill, then destroys
 * itself.
 */
using UnityEngine;

public class SimpleAttack : Attack
{
	private float counter = 0;

	private void Update()
	{
		if (counter <= 0.5)
		{
			counter += Time.deltaTime;
			return;
		}

		World.ResolveHit(OwnerActor, TargetActor);

		if (TargetActor.CurrentHitPoints <= 0)
			OnTargetDead();

		Destroy(this.gameObject);
	}
}
