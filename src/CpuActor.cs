/*
 * Drives a computer-controlled actor each frame. While an attack target cell is set, it plays a
 * 0.9 second lunge toward that cell and faces it. Otherwise it walks toward Cell and turns toward
 * its heading. Subclasses hook in through three animation callbacks, each fed by its own counter,
 * and mouse clicks are handed to clickDelegate.
 */
using System;
using UnityEngine;

public class CpuActor : Actor
{
    float moveCounter;

    float animationConter;

    float attackCounter;

    public Action<Actor> clickDelegate;

    public float AttackRange = 1;

    public int MinDamage, MaxDamage;

    public int MinHP, MaxHP;

    public int MinSP, MaxSP;

    public int MinHPReg, MaxHPReg;

    public int MinSPReg, MaxSPReg;

    public Heroes Hero;

    void Update()
    {
        animationConter += Time.deltaTime;

        if (targetCell != null)
        {
            attackCounter += Time.deltaTime;
            // For the first 0.6 s the body stands 30% of the way toward the target, then stays on
            // its own cell until 0.9 s, after which the attack state clears.
            if (attackCounter <= 0.9f)
            {
                if (attackCounter < 0.6f)
                {
                    transform.position = Vector3.Lerp(Cell, targetCell.Value, 0.3f);
                }
                else
                {
                    transform.position = Cell;
                }

                AnimateHit(attackCounter);

                // The facing is computed from the cell itself.
                var vec = targetCell.Value - Cell;
                var angle = Mathf.Atan2(vec.y, vec.x) * Mathf.Rad2Deg - 90f;
                var angleAxis = Quaternion.AngleAxis(angle, Vector3.forward);
                transform.rotation = angleAxis;
            }
            else
            {
                attackCounter = 0;
                targetCell = null;
            }
        }
        else
        {
            var d = (transform.position - Cell);
            // moveCounter resets once the actor has arrived, so the next walk cycle starts from
            // phase zero.
            if (d.magnitude < 0.03)
            {
                moveCounter = 0;
            }
            else
            {
                UpdatePosition();

                // The walk phase advances 5 radians per second and drives the sine-based limb
                // swing in subclasses.
                moveCounter += Time.deltaTime * 5;
                var diff = Cell - transform.position;
                var angle = Mathf.Atan2(diff.y, diff.x) * Mathf.Rad2Deg - 90f;
                var angleAxis = Quaternion.AngleAxis(angle, Vector3.forward);

                var speed = 3;

                transform.rotation = Quaternion.Slerp(transform.rotation, angleAxis, Time.deltaTime * speed);
            }

            AnimateWalk(moveCounter);
        }

        AnimateOther(animationConter);
    }

    void OnMouseDown()
    {
        // Assumes clickDelegate has been set before the actor can be clicked.
        clickDelegate(this);
    }

    protected virtual void AnimateWalk(float walkCounter)
    {
    }

    protected virtual void AnimateHit(float attackCounter)
    {
    }

    protected virtual void AnimateOther(float animationCounter)
    {
    }
}
