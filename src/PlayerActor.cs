/*
 * Moves the player one grid cell per key press and plays the lunge and walking leg animations.
 * Start builds its stats from Account.Skills. Update reads an arrow key only when targetCell is
 * empty. It then either moves into a free cell or turns toward an occupant and attacks it through
 * World, and advances the World turn. After that it animates: a lunge while targetCell holds a
 * value, otherwise easing toward Cell. BeginAttack plays the attack clip and spawns a SimpleAttack
 * bound to this actor, the target and the world.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class PlayerActor : Actor
{
	private float moveCounter = 0;
	private float attackCounter = 0;
	public World World;
	public GameObject[] LeftLegs;
	public GameObject[] RightLegs;

	public AudioSource AudioSource;
	public AudioClip AttackClip;

	public bool DestroyerMode { get; set; }

	public ActionEnum? Action { get; set; }

	/// <summary>
	/// Each skill adds its per-level bonus times its level to the inherited base stats; for
	/// example, Intellect at level 2 adds 100 HP and 10 Damage. Current hit points and armor are
	/// reset to the running totals, so the player starts full.
	/// </summary>
	private void Start()
	{
		foreach (KeyValuePair<SkillEnum, int> item in Account.Skills)
		{
			SkillScheme skill = SkillDictionary.Items[item.Key];
			HitPoints += skill.HP * item.Value;
			CurrentHitPoints = HitPoints;
			HitPointsRegen += skill.HitPointsRegen * item.Value;
			Damage += skill.Damage * item.Value;

			Armor += skill.Armor * item.Value;
			CurrentArmor = Armor;
			ArmorRegen += skill.ArmorRegen * item.Value;
			
		}
	}

	private void Update()
	{
		var turn = false;
		Vector3? newCell = null;

		// Later checks overwrite newCell, so if several arrows are pressed in one frame, the last
		// one checked wins, with Down first.
		if (targetCell == null)
		{
			if (Input.GetKeyDown(KeyCode.LeftArrow))
			{
				newCell = Cell + Vector3.left;
				turn = true;
			}

			if (Input.GetKeyDown(KeyCode.RightArrow))
			{
				newCell = Cell + Vector3.right;
				turn = true;
			}

			if (Input.GetKeyDown(KeyCode.UpArrow))
			{
				newCell = Cell + Vector3.up;
				turn = true;
			}

			if (Input.GetKeyDown(KeyCode.DownArrow))
			{
				newCell = Cell + Vector3.down;
				turn = true;
			}
		}

		if (newCell != null)
		{
			var enemy = World.GetActorInCell(newCell.Value);
			if (enemy == null)
			{
				World.MoveActor(this, newCell.Value);
			}
			else
			{
				// Snapping to the cell centre first measures the facing angle from the cell, not
				// from a mid-animation position.
				transform.position = Cell;
				var dif = enemy.transform.position - transform.position;
				var rot = Mathf.Atan2(dif.y, dif.x) * Mathf.Rad2Deg;
				Quaternion q = Quaternion.AngleAxis(rot, Vector3.forward);
				transform.rotation = q;
				World.AttackActor(this, enemy);
			}
		}

		if (turn)
			World.NextTurn();


		if (targetCell != null)
		{
			var dist = targetCell.Value - transform.position;

			// A target 1.1 units or more away is not adjacent, so the lunge is dropped.
			if (dist.magnitude >= 1.1f)
			{
				attackCounter = 0;
				targetCell = null;
			}

			if (dist.magnitude < 1.1f)
			{
				Debug.Log("Атакуем");
				attackCounter += Time.deltaTime;
				// Lunge timeline: until 0.6 s the player sits 30% of the way toward the target,
				// then back on Cell until 0.9 s, after which targetCell is cleared.
				if (attackCounter <= 0.9)
				{
					if (attackCounter < 0.6f)
						transform.position = Vector3.Lerp(Cell, targetCell.Value, 0.3f);
					else
						transform.position = Cell;

					for (int i = 0; i < 2; i++)
					{
						// The y scale (sin+1)/3+1 ranges from 1 to about 1.67. LeftLegs and
						// RightLegs must each hold at least four entries.
						LeftLegs[i].transform.localScale = new Vector3(1, (Mathf.Sin(attackCounter * 20 + (i * 13 % 4)) + 1) / 3 + 1, 1);
						RightLegs[i].transform.localScale = new Vector3(1, 1.5f, 1);
					}

					for (int i = 2; i < 4; i++)
					{
						LeftLegs[i].transform.localScale = new Vector3(1, 1.5f, 1);
						RightLegs[i].transform.localScale = new Vector3(1, (Mathf.Sin(attackCounter * 20 + (i * 11 % 4)) + 1) / 3 + 1, 1);
					}
				}
				else
				{
					attackCounter = 0;
					targetCell = null;
				}
			}
			else
				UpdatePosition();
		}
		else
		{
			UpdatePosition();

			var dist = transform.position - Cell;

			// Within 0.03 units of Cell counts as arrived, so the legs rest at 1.5 and the walk
			// phase restarts from zero.
			if (dist.magnitude < 0.03)
			{
				for (int i = 0; i < 4; i++)
				{
					LeftLegs[i].transform.localScale = new Vector3(1, 1.5f, 1);
					RightLegs[i].transform.localScale = new Vector3(1, 1.5f, 1);
				}
				moveCounter = 0;
			}
			else
			{
				moveCounter += Time.deltaTime;
				for (int i = 0; i < 4; i++)
				{
					LeftLegs[i].transform.localScale = new Vector3(1, (Mathf.Sin(moveCounter * 10 + (i * 13 % 4)) + 1) / 3 + 1, 1);
					RightLegs[i].transform.localScale = new Vector3(1, (Mathf.Sin(moveCounter * 10 + (i * 31 % 4)) + 1) / 3 + 1, 1);
				}

				var dif = Cell - transform.position;
				var rot = Mathf.Atan2(dif.y, dif.x) * Mathf.Rad2Deg;
				Quaternion q = Quaternion.AngleAxis(rot, Vector3.forward);
				int speed = 3;
				// Turning by deltaTime*3 of the remaining angle each frame eases the facing toward
				// the travel direction.
				transform.rotation = Quaternion.Slerp(transform.rotation, q, Time.deltaTime * speed);
			}
		}
	}

	internal void Sleep()
	{
		// Only hit points are refilled; armor is left as is.
		CurrentHitPoints = HitPoints;
	}

	internal override Attack BeginAttack(Actor targetActor, World world)
	{
		base.BeginAttack(targetActor, world);

		AudioSource.clip = AttackClip;
		AudioSource.Play();

		// The spawned attack receives owner, target and world here, before its own Update uses
		// them.
		var obj = Instantiate(SimpleAttack);
		var att = obj.GetComponent<SimpleAttack>();

		att.OwnerActor = this;
		att.TargetActor = targetActor;
		att.World = world;

		return att;
	}
}
