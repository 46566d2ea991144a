/*
 * Data holder for a quest: its header, description, price and the root of its step graph, whose
 * first step starts out flagged as first.
 */
namespace Assets.Scripts.Quests {
    public class Quest {

        public Quest() {
            FirstStep = new QuestStep { IsFirst = true };
        }

        public string Description { get; set; }

        public QuestStep FirstStep { get; set; }

        public string Header { get; set; }

        /// <summary>
        /// Цена квеста для выдачи.
        /// </summary>
        public int Price { get; set; }
    }
}
