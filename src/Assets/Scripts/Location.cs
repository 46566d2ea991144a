/*
 * A map location that spawns adventure objects from a prefab at its own position. It parents them
 * under the scene object "Adventures" and keeps its own list of them, which HasManyAdventures
 * counts and DestroyAdventure shrinks.
 */
using System.Collections.Generic;
using Assets.Scripts.Locations;
using UnityEngine;

namespace Assets.Scripts
{
	public class Location : MonoBehaviour
	{
		public List<Adventure> Adventures { get; private set; }

		public bool HasManyAdventures { get { return Adventures.Count > 1; } }

		public string Name;

		public GameObject AdventurePrefub;

		public Location()
		{
			Adventures = new List<Adventure>();
		}

		public Adventure AddAdventure(string questClassName)
		{
			var adventureObj = Instantiate(AdventurePrefub,
					transform.position,
					new Quaternion());
			// Requires an active object named "Adventures" in the scene; if there is none, Find
			// returns null and the next line throws.
			var adventuresParent = GameObject.Find("Adventures");
			// Passing false keeps the instantiated position values as local coordinates under the
			// parent rather than preserving the world position.
			adventureObj.transform.SetParent(adventuresParent.transform, false);
			var adventure = adventureObj.GetComponent<Adventure>();
			adventure.Location = this;
			adventure.QuestClassName = questClassName;
			Adventures.Add(adventure);

			return adventure;
		}

		public void DestroyAdventure(Adventure adventure)
		{
			// Removing the adventure from the list before destroying it keeps HasManyAdventures
			// from counting an object that is already being destroyed.
			Adventures.Remove(adventure);
			Destroy(adventure.gameObject);
		}

		#region Private using

		private void Start()
		{
			// Hides the "Sprite" child once the location starts.
			var sprite = transform.FindChild("Sprite");
			sprite.gameObject.SetActive(false);
		}

		#endregion
	}
}
