/*
 * Peasant variant of CpuActor: it animates legs, right hand and body with sine waves, and attacks
 * in melee by cloning its SimpleAttack. Its flame flickers continuously; unlike the knight's, it
 * is never hidden here. The spawned attack is given owner, target and world before it is returned.
 */
using UnityEngine;

public class CpuPeasantActor : CpuActor
{
    public GameObject LeftLeg;
    public GameObject RightLeg;
    public GameObject LeftHand;
    public GameObject RightHand;
    public GameObject Body;
    public GameObject Flame;

    protected override void AnimateWalk(float walkCounter)
    {
        LeftLeg.transform.localPosition = new Vector3(0, Mathf.Sin(walkCounter) * 0.06f, 0);
        RightLeg.transform.localPosition = new Vector3(0, Mathf.Sin(-walkCounter) * 0.06f, 0);

        RightHand.transform.localPosition = new Vector3(0, Mathf.Sin(walkCounter) * 0.035f, 0);
        Body.transform.Rotate(Vector3.forward, Mathf.Sin(walkCounter) * 0.25f);
    }

    protected override void AnimateHit(float attackCounter)
    {
        // The hand swing uses 0.1 amplitude, twice that of the archer and mage.
        RightHand.transform.localPosition = new Vector3(0, Mathf.Sin(attackCounter * 10) * 0.1f, 0);
        RightHand.transform.Rotate(Vector3.forward, Mathf.Sin(attackCounter * 10) * 0.25f);
        Body.transform.Rotate(Vector3.forward, Mathf.Sin(attackCounter * 10) * 0.25f);

    }

    protected override void AnimateOther(float animationCounter)
    {
        // Scale pulses at 5 and 10 rad/s, faster than the cloak or hair of the other actors.
        Flame.transform.localScale 
            = new Vector3(1 + Mathf.Cos(animationCounter * 5) * 0.1f, 1 + Mathf.Sin(animationCounter * 10) * 0.1f, 0);
    }

    internal override Attack BeginAttack(Actor targetActor, World world)
    {
        base.BeginAttack(targetActor, world);

        // Cloning the SimpleAttack component copies its whole game object; the clone's attack is
        // then configured.
        var go = Instantiate(SimpleAttack);
        var attack = go.GetComponent<SimpleAttack>();
        attack.OwnerActor = this;
        attack.TargetActor = targetActor;
        attack.World = world;

        return attack;
    }
}
