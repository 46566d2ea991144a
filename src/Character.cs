/*
 * The static Account holds shared game progress. Actor is the base for combatants, with hit
 * points, armor and regeneration; it eases its transform toward Cell for display and clamps or
 * regenerates its stats in UpdateState. A Bullet flies from LaunchPosition toward its target in
 * about half a second and asks World to resolve the hit. If the target's hit points reach zero, it
 * records a killed hero and asks World whether the level is over.
 */
using UnityEngine;
using System.Collections.Generic;

public static class Account
{
    static Account()
    {
        Skills = new Dictionary<SkillEnum, int>();

        // Morion is counted as already killed from the start.
        KilledHeroes = new HashSet<Heroes>()
        {
            Heroes.Morion
        };

        DialogTriggers = new Dictionary<string, string>();
    }

    static public Dictionary<SkillEnum, int> Skills;

    static public int Exp;

    static public int[][] PassMatrix;

    static public Vector3[] Rooms;

    static public int CurrentStage;

    static public int ApproachCount;

    static public HashSet<Heroes> KilledHeroes;

    static public Vector3 SpecRoom;

    static public Vector3[] LeverPositions;

    static public Dictionary<string,string> DialogTriggers;

    static public int[] Levers;

    static public int[] TargetLevers;
}

public class Actor : MonoBehaviour
{
    public int Damage = 10;

    public int HitPoints = 100;

    public int CurrentHitPoints = 100;

    public int HitPointsRegen;

    public int Armor;

    public int CurrentArmor; 
    
    public int ArmorRegen;

    public bool FlameAttack;

    public SimpleAttack SimpleAttack;

    protected Vector3? targetCell;

    public Vector3 Cell;

    /// <summary>
    /// Используется только для визуализации.
    /// </summary>
    public void UpdatePosition()
    {
        // Within 0.03 units the transform snaps onto Cell, so the lerp does not creep toward it
        // forever.
        if ((transform.position - Cell).magnitude < 0.03)
        {
            transform.position = Cell;
        }
        else
        {
            // Each frame covers deltaTime*1.5 of the remaining distance, about 2.5% at 60 fps.
            transform.position = Vector3.LerpUnclamped(transform.position, Cell, Time.deltaTime * 1.5f);
        }
    }

    public void UpdateState()
    {
        // A value above the maximum is cut back without regenerating. Otherwise regen is added,
        // which can push the value past the maximum until the next call clamps it. Example:
        // HitPoints 100, current 98 and regen 5 give 103, then 100 on the next call.
        if (CurrentHitPoints > HitPoints)
        {
            CurrentHitPoints = HitPoints;
        }
        else
        {
            CurrentHitPoints += HitPointsRegen;
        }

        if (CurrentArmor > Armor)
        {
            CurrentArmor = Armor;
        }
        else
        {
            CurrentArmor += ArmorRegen;
        }
    }

    void OnGUI()
    {
        if (World.IsSleep)
        {
            return;
        }

        if (!World.ShowStats)
        {
            return;
        }

        var p = Camera.main.WorldToScreenPoint(transform.position);
        // Screen coordinates grow upward while GUI coordinates grow downward, so y is flipped.
        p.y = Screen.height - p.y;
        GUI.Label(new Rect(p.x, p.y - 70, 200, 100), CurrentHitPoints.ToString() + "HP");

        if (Armor > 0)
        {
            GUI.Label(new Rect(p.x, p.y - 85, 200, 100), CurrentArmor.ToString() + " шитов");
        }

        if (this is PlayerActor)
        {
            GUI.Label(new Rect(p.x - 50, p.y - 70, 200, 100), Account.Exp.ToString() + "Exp");
        }
    }

    /// <summary>
    /// The base version only records the target's cell, which CpuActor uses to play the lunge;
    /// subclasses call it and then spawn their attack object.
    /// </summary>
    internal virtual Attack BeginAttack(Actor targetActor, World world)
    {
        targetCell = targetActor.Cell;
        return null;
    }
}

public class Attack : MonoBehaviour
{
    public World World { get; set; }

    public Actor OwnerActor { get; set; }

    public Actor TargetActor { get; set; }

    protected virtual void OnTargetDead()
    {
        // Only CPU targets tagged with a hero above None are recorded; the HashSet ignores
        // repeats.
        var target = TargetActor as CpuActor;
        if (target != null && target.Hero > Heroes.None)
            Account.KilledHeroes.Add(target.Hero);

        World.CheckLevelEnds();
    }
}

public class Bullet : Attack
{
    float counter = 0;

    public Vector3 LaunchPosition;

    void Update()
    {
        // Without a target the bullet waits in place.
        if (TargetActor == null)
		{
            return;
		}

        // counter reaches 1 after about half a second, which puts the lerp at the target's current
        // position.
        counter += Time.deltaTime * 2;

        var diff = TargetActor.transform.position - transform.position;
        var angle = Mathf.Atan2(diff.y, diff.x) * Mathf.Rad2Deg - 90f;
        var angleAxis = Quaternion.AngleAxis(angle, Vector3.forward);

        var speed = 30;

        transform.rotation = Quaternion.Slerp(transform.rotation, angleAxis, Time.deltaTime * speed);
        // Lerping from the fixed launch point to the target's current position makes the bullet
        // follow a moving target.
        transform.position = Vector3.Lerp(LaunchPosition, TargetActor.transform.position, counter);

        // ResolveHit runs before the hit point check, and the bullet destroys itself after this
        // one hit.
        if ((transform.position - TargetActor.transform.position).magnitude <= 0.05)
        {
            World.ResolveHit(OwnerActor, TargetActor);
            
            if (TargetActor.CurrentHitPoints <= 0)
            {
                OnTargetDead();
            }

            Destroy(gameObject);
        }
    }
}
