/*
 * Lets a map object act as a quest destination. Go sends the selected party's movement toward this
 * object. When a party collider enters the trigger while this object is its movement target, the
 * party is stopped and the quest is handed to QuestManager. Location and QuestClassName are the
 * data that quest code reads from it.
 */
using Assets.Scripts.Quests;

namespace Assets.Scripts
{
    using Tools;

    using UnityEngine;

    public class Adventure : MonoBehaviour
    {
        public string QuestClassName;

        public Location Location { get; set; }

        public void Go()
        {
            var gm = Singleton<GameManager>.Instance;
            var party = gm.SelectedParty;
            var movement = party.gameObject.GetComponentInChildren<PartyMovement>();
            // The party walks to this object's position, and arrival is detected later in
            // OnTriggerEnter2D, not here.
            movement.SetTarget(gameObject);
        }

        public void SetSelected(bool selected)
        {
            var colorRenderer = gameObject.GetComponent<SpriteRenderer>();
            if (selected)
            {
                // Tints the sprite green while selected and resets it to white otherwise.
                colorRenderer.color = new Color(0, 1, 0);
            }
            else
            {
                colorRenderer.color = new Color(1, 1, 1);
            }
        }

        private void OnTriggerEnter2D(Collider2D collider)
        {
            if (collider.gameObject.tag != "Party")
            {
                return;
            }

            var movement = collider.gameObject.GetComponent<PartyMovement>();
            // Only the party that was sent here completes the quest; a party that merely passes
            // through on its way elsewhere is ignored.
            if (movement.Target == gameObject)
            {
                Pass(collider.gameObject.GetComponentInParent<Party>());
            }
        }

        private void Pass(Party party)
        {
            var movement = party.gameObject.GetComponentInChildren<PartyMovement>();
            // Stops the party before PassQuest so it does not keep moving during quest handling.
            movement.Stop();

            QuestManager.Instance.PassQuest(party, this);
        }
    }
}
