/*
 * Keeps the guild's shared state: the parties resting in town and the artifacts they have handed
 * in. Enter handles an arriving party in a fixed order: dead heroes go to the cemetery and are
 * replaced in place by DeadBody placeholders, the party's artifacts move into storage, and the
 * party joins the recovering list. Leave undoes only the last step. After each change the matching
 * tab is told to rebuild, so Awake must have found the tabs before any call.
 */
using System.Collections.Generic;
using System.Linq;
using Assets.Scripts.Artifacts;
using Assets.Scripts.Heroes;
using Assets.Scripts.Tools;
using UnityEngine;

namespace Assets.Scripts.Guild
{
    public class Guild : MonoBehaviour
    {
        private static Guild _instance;

        /// <summary>
        /// Finds the guild in the scene on first read and caches it; Awake also sets the cache.
        /// </summary>
        public static Guild Instance
        {
            get
            {
                return _instance
                       ?? (_instance = FindObjectOfType<Guild>());
            }
        }

        public List<Party> RecoveringParties { get; private set; }

        public List<Artifact> StoredArtifacts { get; private set; }

        public Guild()
        {
            this.RecoveringParties = new List<Party>();
            this.StoredArtifacts = new List<Artifact>();
        }

        public void Enter(Party party)
        {
            this.RemoveCorpses(party);
            this.StoreArtifacts(party);
            this.LodgeParty(party);
        }

        public void Leave(Party party)
        {
            this.RecoveringParties.Remove(party);
            this._partiesTab.UpdatePartiesList();
        }

        private CemeteryTab _cemeteryTab;
        private PartiesTab _partiesTab;
        private TabStorageManager _storageTab;

        private void Awake()
        {
            _instance = FindObjectOfType<Guild>();
            // FindObjectsOfTypeAll also returns inactive objects, so the tabs are found while the
            // guild window is hidden; First throws if none exists.
            this._partiesTab = Resources.FindObjectsOfTypeAll<PartiesTab>().First();
            this._cemeteryTab = Resources.FindObjectsOfTypeAll<CemeteryTab>().First();
            this._storageTab = Resources.FindObjectsOfTypeAll<TabStorageManager>().First();
        }

        private void LodgeParty(Party party)
        {
            this.RecoveringParties.Add(party);
            this._partiesTab.UpdatePartiesList();
        }

        private void RemoveCorpses(Party party)
        {
            // A hero with an empty name is skipped, which leaves out DeadBody placeholders already
            // in a slot.
            List<Hero> corpses = party.Heroes
                .Where(h => h.Dead && h.Name.Length > 0).ToList();
            foreach (Hero h in corpses)
            {
                foreach (Artifact artifact in h.Inventory.GetArtifacts())
                {
                    party.TakeArtifact(artifact);
                }
                this._cemeteryTab.AddToCemetery(h);
                // The corpse is replaced at its own index so the other heroes keep their slot
                // positions.
                int i = party.Heroes.IndexOf(h);
                party.Heroes.Remove(h);
                DeadBody b = new DeadBody();
                party.Heroes.Insert(i, b);
            }

            List<PanelPartyManager> managers = Singleton<GameManager>.Instance.GetPanelPartyManagers(party);
            managers.ForEach(p => { p.UpdateHeroes(); });
        }

        private void StoreArtifacts(Party party)
        {
            // The artifacts are copied before Clear; clearing first would lose them.
            this.StoredArtifacts.AddRange(party.Artifacts);
            party.Artifacts.Clear();
            this._storageTab.UpdateArtifactsList();
        }
    }
}
