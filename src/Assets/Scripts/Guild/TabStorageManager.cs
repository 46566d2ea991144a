/*
 * Lists the artifacts held in guild storage and shows the details of the one clicked.
 * UpdateArtifactsList rebuilds the list from Guild.StoredArtifacts sorted by name. Each row keeps
 * a reference back here so it can call ShowInfo or re-trigger the rebuild after a sale.
 */
using System.Linq;
using Assets.Scripts.Artifacts;
using UnityEngine;

namespace Assets.Scripts.Guild
{
    public class TabStorageManager : MonoBehaviour
    {
        public void ShowInfo(Artifact artifact)
        {
            this.gameObject.SetChildText("TextArtifactName", artifact.Name);
            this.gameObject.SetChildText("TextArtifactDescription", artifact.GetDescription());
        }

        public void UpdateArtifactsList()
        {
            // Sorted by name, so the display order does not depend on the order they were stored.
            var artifacts = Guild.Instance.StoredArtifacts.OrderBy(a => a.Name);
            ListController controller = this.GetComponentInChildren<ListController>();
            controller.Clear();

            foreach (Artifact artifact in artifacts)
            {
                GameObject item = controller.AddItem();
                StorageListItem listItem = item.GetComponent<StorageListItem>();
                listItem.Artifact = artifact;
                // Each row points back here so StorageListItem.Select and Sell can reach this tab.
                listItem.StorageManager = this;

                item.SetChildText("TextName", artifact.Name);
            }

            // The detail text is blanked after each rebuild, so a sold artifact's details do not
            // remain.
            this.gameObject.SetChildText("TextArtifactName", string.Empty);
            this.gameObject.SetChildText("TextArtifactDescription", string.Empty);
        }
    }
}
