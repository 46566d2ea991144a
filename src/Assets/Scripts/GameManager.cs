/*
 * Central singleton for the game. It tracks gold and the selected party and creates parties from a
 * queue of predefined rosters. It places their UI panels and checks the end-game conditions. Its
 * Update handles left clicks on the map: a click on an adventure opens AdventureInfo, and a click
 * on the guild opens GuildWindow. Awake builds the rosters and the first party, and Update does
 * nothing while TimeManager reports stopped time.
 */
namespace Assets.Scripts
{
    using System.Collections.Generic;
    using System.Linq;
    using UnityEngine.UI;
    using Contracts;
    using Heroes;
    using Guild;
    using Tools;
    using UnityEngine;

    public class GameManager : Singleton<GameManager>
    {
        public Camera Camera;

        /// <summary>
        /// Backing field for Gold; write through the property so the on-screen text stays in sync.
        /// </summary>
        private int _gold;

        public Text GoldText;

        public GameObject PanelPartyPrefub;

        public GameObject PartyPrefub;

        /// <summary>
        /// Queue of rosters not yet turned into parties; AddParty takes them in the order they were
        /// added.
        /// </summary>
        private List<PartyEmbryo> _partyEmbryos;

        private Party _selectedParty;

        public int Gold
        {
            get
            {
                return _gold;
            }
            set
            {
                _gold = value;
                // Each assignment refreshes the gold label.
                GoldText.text = "Золото: " + Gold;
            }
        }

        public Party SelectedParty
        {
            get
            {
                return _selectedParty;
            }
            set
            {
                // Clears the highlight on the old party and its main panel before marking the new
                // one, so only one party is shown as selected.
                if (_selectedParty != null)
                {
                    _selectedParty.Selected = false;
                    GetMainPanelPartyManager(_selectedParty).SetSelected(false);
                }
                _selectedParty = value;
                _selectedParty.Selected = true;
                GetMainPanelPartyManager(_selectedParty).SetSelected(true);
            }
        }

        public static List<Party> GetParties()
        {
            // Returns only parties not flagged Dead.
            return FindObjectsOfType<Party>().Where(p => !p.Dead).ToList();
        }

        public Party AddParty()
        {
            // Takes and removes the next roster, so each roster is used at most once; null means
            // all have been used.
            PartyEmbryo partyEmbryo = GetPartyEmbryo();
            if (partyEmbryo == null)
            {
                Debug.Log("Партий больше нет");
                return null;
            }
            
            var guild = Guild.Guild.Instance;
            // New parties spawn at the guild and start in its recovering list.
            var partyInstance = Instantiate(PartyPrefub, guild.gameObject.transform.position, new Quaternion());
            var newParty = partyInstance.GetComponent<Party>();
            newParty.CreateFromEmbryo(partyEmbryo);
            guild.RecoveringParties.Add(newParty);

            var canvas = FindObjectOfType<Canvas>();
            // Each party gets a panel under the first Canvas found, which is then positioned by
            // RedrawMainPartiesPanels.
            var panelInstance = Instantiate(PanelPartyPrefub, new Vector2(), new Quaternion(), canvas.transform);
            var panel = panelInstance.GetComponent<PanelPartyManager>();
            panel.Create(newParty, true);

            RedrawMainPartiesPanels();

            // The first party created is selected automatically.
            if (SelectedParty == null)
            {
                SelectedParty = newParty;
            }
         
            return newParty;
        }

        public List<PanelPartyManager> GetPanelPartyManagers(Party party)
        {
            var allParties = FindObjectsOfType<PanelPartyManager>();
            // A party can have several panels; all of them are matched by reference.
            return allParties.Where(m => m.Party == party).ToList();
        }

        public void RemoveParty(Party party)
        {
            var managers = GetPanelPartyManagers(party);
            // Destroys the party's panels, removes it from the guild, then destroys it and
            // restacks the remaining panels.
            managers.ForEach(pm => Destroy(pm.gameObject));
            Guild.Guild.Instance.Leave(party);
            Destroy(party.gameObject);
            RedrawMainPartiesPanels();
        }

        private void Awake()
        {
            // Sets the singleton instance directly to the scene's GameManager.
            _instance = FindObjectOfType<GameManager>();
            // Draws the starting gold label before any Gold assignment.
            GoldText.text = "Золото: " + Gold;

            _partyEmbryos = new List<PartyEmbryo>();
            var partyEmbryo = new PartyEmbryo("Братья из Фелрима");
            partyEmbryo.Heroes.Add(new Rogue("Feroka"));
            partyEmbryo.Heroes.Add(new Wizard("Elion"));
            partyEmbryo.Heroes.Add(new Priest("Garun"));
            partyEmbryo.Heroes.Add(new Warriror("Hargeron"));
            _partyEmbryos.Add(partyEmbryo);

            partyEmbryo = new PartyEmbryo("Безнадёжные");
            partyEmbryo.Heroes.Add(new Warriror("Huginn"));
            partyEmbryo.Heroes.Add(new Wizard("Melindi"));
            partyEmbryo.Heroes.Add(new Priest("Alve"));
            partyEmbryo.Heroes.Add(new Warriror("Sulphur"));
            _partyEmbryos.Add(partyEmbryo);

            // Creates the first party from the first roster and selects it.
            SelectedParty = AddParty();
        }

        private void CheckEndOfGame()
        {
            var parties = GetParties();
            // GetParties already drops dead parties, so the All check holds only when the list is
            // empty, because All is true for an empty list. The game also ends after day 50.
            if (parties.All(p => p.Dead) || TimeManager.Instance.Days > 50)
            {
                var mm = FindObjectOfType<MainMenu>();
                mm.EndOfGame("Конец");
            }
            // Reaching 200 gold wins. This check runs even if the ending above fired in the same
            // frame.
            if (Gold >= 200)
            {
                var mm = FindObjectOfType<MainMenu>();
                mm.EndOfGame("Победа!");
            }
        }

        private void GenerateAdventure()
        {
        }

        private PanelPartyManager GetMainPanelPartyManager(Party party)
        {
            // Finds the party panel flagged Main; selection highlighting acts on that panel only.
            return GetPanelPartyManagers(party).First(p => p.Main);
        }

        private PartyEmbryo GetPartyEmbryo()
        {
            // FirstOrDefault gives null on an empty list, and removing null leaves the list
            // unchanged.
            PartyEmbryo partyEmbryo = _partyEmbryos.FirstOrDefault();
            _partyEmbryos.Remove(partyEmbryo);
            return partyEmbryo;
        }

        private void RedrawMainPartiesPanels()
        {
            var parties = GetParties();
            // The prefab's height sets the spacing between stacked panels.
            RectTransform rt = PanelPartyPrefub.GetComponent<RectTransform>();
            var panels = FindObjectsOfType<PanelPartyManager>().Where(m => m.Main).ToList();
            var canvas = FindObjectOfType<Canvas>();
            var canvasRect = canvas.GetComponent<RectTransform>();
            float canvasY = canvasRect.rect.size.y;
            Debug.Log("parties.Count: " + parties.Count);
            for (int i = 0; i < parties.Count; i++)
            {
                // Stacks main panels down from the canvas top. With a 100-unit panel height and a
                // canvas height of 600, party 0 sits at y 506 and party 1 at 406, both at x 130.
                float shift = rt.rect.size.y * i;
                PanelPartyManager panel = panels.First(p => p.Party == parties[i]);
                panel.transform.position = new Vector3(130, -94 - shift + canvasY);
            }
        }

        private void Update()
        {
            if (TimeManager.Instance.Stopped)
            {
                return;
            }
            CheckEndOfGame();
            if (Input.GetMouseButtonDown(0))
            {
                // A raycast with zero direction hits the collider under the clicked world point.
                var rayHit = Physics2D.Raycast(Camera.ScreenToWorldPoint(Input.mousePosition), Vector2.zero, int.MaxValue);
                if (rayHit.collider == null)
                {
                    return;
                }
                if (rayHit.collider.CompareTag("Adventure"))
                {
                    // FindObjectsOfTypeAll also finds the panel while it is inactive, which Show
                    // needs in order to open it.
                    var adventureInfo = Resources.FindObjectsOfTypeAll<AdventureInfo>().First();
                    adventureInfo.Show(rayHit.collider.gameObject.GetComponent<Adventure>());
                }
                if (rayHit.collider.CompareTag("Guild"))
                {
                    var guildWindow = Resources.FindObjectsOfTypeAll<GuildWindow>().First();
                    guildWindow.Show();
                }
            }
        }
    }
}
