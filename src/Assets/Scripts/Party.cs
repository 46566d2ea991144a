/*
 * A map party holding heroes, carried artifacts, fame and reputation; it swaps its sprite when its
 * selection changes and sends itself to the guild through PartyMovement. Incoming artifacts are
 * offered to living heroes first, and experience is split among the heroes still alive.
 */
using System.Collections.Generic;
using System.Linq;
using Assets.Scripts.Artifacts;
using Assets.Scripts.Guild;
using Assets.Scripts.Heroes;
using UnityEngine;

namespace Assets.Scripts
{
	public class Party : MonoBehaviour
	{
		public List<Hero> Heroes { get; private set; }

		public List<Artifact> Artifacts { get; set; }

		private bool _selected;

		public bool Selected
		{
			get { return _selected; }
			set
			{
				_selected = value;
                    // The setter requires a SpriteRenderer child and loads the sprite from
                    // Resources each time it is set.
                    var spriteRenderer = GetComponentInChildren<SpriteRenderer>();
                    string sprite = _selected ? "Sprites/PartySelected" : "Sprites/Party";
                    spriteRenderer.sprite = Resources.Load<Sprite>(sprite);
                }
		}

		public Party()
		{
			Heroes = new List<Hero>();
			Artifacts = new List<Artifact>();
		}

		public string Name;
		public int Reputatuion { get; set; }
		public int Fame { get; set; }
		/// <summary>
		/// All returns true on an empty list, so a party with no heroes counts as dead.
		/// </summary>
		public bool Dead { get { return Heroes.All(h => h.Dead); } }

		public void CreateFromEmbryo(PartyEmbryo embryo)
		{
			Name = embryo.Name;
                
			// Appends to any heroes already present instead of replacing them.
			foreach (var hero in embryo.Heroes)
			{
				Heroes.Add(hero);
			}
		}
            
		public void GoHome()
		{
			var guild = FindObjectOfType<Guild.Guild>();
			// With no Guild in the scene the party simply stays where it is.
			if (guild == null)
				return;

			var partyMovement = GetComponentInChildren<PartyMovement>();
			partyMovement.SetTarget(guild.gameObject);
		}

            public void TakeArtifact(Artifact artifact)
		{
                var took = false;
                // Living heroes are ordered by GetProfitIndex, highest first, so the hero who
                // gains most from the artifact gets the first chance at it.
                var heroesToDress = Heroes.Where(h => !h.Dead).OrderByDescending(h => h.GetProfitIndex(artifact));
                foreach (var hero in heroesToDress)
			{
                    if (!hero.ShouldWearArtifact(artifact))
				{
					continue;
				}
                    var exchangedArtifact = hero.WearArtifact(artifact);
                    if (exchangedArtifact != null)
				{
                        // Whatever the hero takes off is offered again to the whole party and ends
                        // up in Artifacts if no hero wants it.
                        TakeArtifact(exchangedArtifact);
				}
                    
                    took = true;
                    break; 
				}

			if (!took)
                Artifacts.Add(artifact);
		}

		public void TakeExperience(int xp)
		{
			if (xp == 0)
				return;

			var heroes = Heroes.Where(h => !h.Dead).ToList();
			if (!heroes.Any())
				return;

			// Integer division rounds down, with a floor of 1 each; e.g. 10 xp over 3 living
			// heroes gives 3 each, while 2 xp over 3 heroes gives 1 each, 3 in total.
			var hXP = xp / heroes.Count;
			if (hXP == 0)
				hXP = 1;

			heroes.ForEach(h => h.AddXP(hXP));
		}

	}
}
