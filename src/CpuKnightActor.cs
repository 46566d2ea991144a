/*
 * Knight variant of CpuActor: it animates legs, shoulder, hand, body, a feather and a flame with
 * sine waves, and attacks in melee by cloning its SimpleAttack. The flame object is shown only
 * while FlameAttack is set, and its scale flickers faster than the feather's. The spawned attack
 * is given owner, target and world before it is returned.
 */
using UnityEngine;

public class CpuKnightActor : CpuActor
{
    public GameObject LeftLeg;
    public GameObject RightLeg;
    public GameObject LeftHand;
    public GameObject RightHand;
    public GameObject LeftShoulder;
    public GameObject RightShoulder;
    public GameObject Body;
    public GameObject Feather;
    public GameObject Flame;

    protected override void AnimateWalk(float walkCounter)
    {
        LeftLeg.transform.localPosition = new Vector3(0, Mathf.Sin(walkCounter) * 0.06f, 0);
        RightLeg.transform.localPosition = new Vector3(0, Mathf.Sin(-walkCounter) * 0.06f, 0);

        // The shoulder moves in the same phase as the right hand but with a smaller amplitude,
        // 0.02 against 0.035.
        RightShoulder.transform.localPosition = new Vector3(0, Mathf.Sin(walkCounter) * 0.02f, 0);
        RightHand.transform.localPosition = new Vector3(0, Mathf.Sin(walkCounter) * 0.035f, 0);
        Body.transform.Rotate(Vector3.forward, Mathf.Sin(walkCounter) * 0.25f);
    }

    protected override void AnimateHit(float attackCounter)
    {
        // At attackCounter*10 the swing completes about 1.4 cycles over the 0.9 s attack window.
        RightHand.transform.localPosition = new Vector3(0, Mathf.Sin(attackCounter * 10) * 0.1f, 0);
        RightHand.transform.Rotate(Vector3.forward, Mathf.Sin(attackCounter * 10) * 0.25f);
        RightShoulder.transform.localPosition = new Vector3(0, Mathf.Sin(attackCounter * 10) * 0.025f, 0);
        RightShoulder.transform.Rotate(Vector3.forward, Mathf.Sin(attackCounter * 10) * 0.125f);
        Body.transform.Rotate(Vector3.forward, Mathf.Sin(attackCounter * 10) * 0.25f);

    }

    protected override void AnimateOther(float animationCounter)
    {
        Feather.transform.localScale = new Vector3(1 + Mathf.Cos(animationCounter * 1.5f) * 0.1f, 1 + Mathf.Sin(animationCounter * 2) * 0.1f, 0);
        
        // Visibility is set every frame, so toggling FlameAttack shows or hides the flame on the
        // next update.
        Flame.SetActive(FlameAttack);
        Flame.transform.localScale = new Vector3(1 + Mathf.Cos(animationCounter * 5) * 0.1f, 1 + Mathf.Sin(animationCounter * 10) * 0.1f, 0);

    }

    internal override Attack BeginAttack(Actor targetActor, World world)
    {
        base.BeginAttack(targetActor, world);
        
        // Instantiate clones the SimpleAttack's whole game object, and GetComponent then fetches
        // the attack on the clone.
        var go = Instantiate(this.SimpleAttack);
        var attack = go.GetComponent<SimpleAttack>();
        attack.OwnerActor = this;
        attack.TargetActor = targetActor;
        attack.World = world;

        return attack;
    }
}
