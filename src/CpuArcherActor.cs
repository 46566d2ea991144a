/*
 * Archer variant of CpuActor: it animates legs, right hand, body and cloak with sine waves and
 * attacks by spawning an arrow Bullet at the target. The legs move in opposite phase while
 * walking, and the hit animation runs at ten times the attack counter. The returned Bullet carries
 * owner, target, launch point and world, so it can resolve the hit on its own.
 */
using UnityEngine;

public class CpuArcherActor : CpuActor
{
    public GameObject LeftLeg;
    public GameObject RightLeg;
    public GameObject LeftHand;
    public GameObject RightHand;
    public GameObject Body;
    public GameObject Cloak;
    public GameObject ArrowPrefab;

    protected override void AnimateWalk(float walkCounter)
    {
        LeftLeg.transform.localPosition = new Vector3(0, Mathf.Sin(walkCounter) * 0.06f, 0);
        RightLeg.transform.localPosition = new Vector3(0, Mathf.Sin(-walkCounter) * 0.06f, 0);

        RightHand.transform.localPosition = new Vector3(0, Mathf.Sin(walkCounter) * 0.035f, 0);
        // Rotate is relative, so the body rocks back and forth as the sine changes sign instead of
        // holding an angle.
        Body.transform.Rotate(Vector3.forward, Mathf.Sin(walkCounter) * 0.25f);
    }

    protected override void AnimateHit(float attackCounter)
    {
        RightHand.transform.localPosition = new Vector3(0, Mathf.Sin(attackCounter * 10) * 0.05f, 0);
        RightHand.transform.Rotate(Vector3.forward, Mathf.Sin(attackCounter * 10) * 0.25f);
        Body.transform.Rotate(Vector3.forward, Mathf.Sin(attackCounter * 10) * 0.25f);

    }

    protected override void AnimateOther(float animationCounter)
    {
       Cloak.transform.localScale = new Vector3(1 + Mathf.Cos(animationCounter * 1.5f) * 0.1f, 1 + Mathf.Sin(animationCounter * 2) * 0.05f, 0);
    }

    internal override Attack BeginAttack(Actor targetActor, World world)
    {
        // The base call stores the target cell, so CpuActor plays the lunge while the arrow flies.
        base.BeginAttack(targetActor, world);

        var obj = Instantiate(ArrowPrefab);

        // ArrowPrefab must carry a Bullet component.
        var att = obj.GetComponent<Bullet>();
        att.OwnerActor = this;
        att.TargetActor = targetActor;
        att.LaunchPosition = transform.position;
        att.World = world;

        return att;
    }
}
