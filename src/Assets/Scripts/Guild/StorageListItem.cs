/*
 * A storage row that shows its artifact's details or sells it back to the guild.
 */
using Assets.Scripts.Artifacts;
using Assets.Scripts.Tools;
using UnityEngine;

namespace Assets.Scripts.Guild
{
    public class StorageListItem : MonoBehaviour
    {
        public Artifact Artifact;

        public TabStorageManager StorageManager;

        public void Select()
        {
            this.StorageManager.ShowInfo(this.Artifact);
        }

        /// <summary>
        /// Removes the artifact from guild storage, rebuilds the list, then adds the artifact's
        /// price to the player's gold.
        /// </summary>
        public void Sell()
        {
            Guild.Instance.StoredArtifacts.Remove(this.Artifact);
            this.StorageManager.UpdateArtifactsList();
            Singleton<GameManager>.Instance.Gold += this.Artifact.GetPrice();
        }
    }
}
