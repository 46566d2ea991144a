/*
 * Builds a scrolling list by creating prefab items under a content panel and wiping them on Clear.
 */
using UnityEngine;

namespace Assets.Scripts.Guild
{
    public class ListController : MonoBehaviour
    {
        public GameObject ContentPanel;
        public GameObject ListItemPrefab;

        public GameObject AddItem()
        {
            GameObject item = Instantiate(this.ListItemPrefab);
            item.transform.SetParent(this.ContentPanel.transform);
            // SetParent keeps the world transform by default, which can change the local scale, so
            // it is reset to one.
            item.transform.localScale = Vector3.one;

            return item;
        }

        public void Clear()
        {
            // Clear empties the child named ListContent; Destroy takes effect at the end of the
            // frame.
            var listContent = transform.FindChild("ListContent");
            foreach (Transform child in listContent)
                Destroy(child.gameObject);
        }
    }
}
