/*
 * Produces contract offers over time. Each ContractInfo counts down while game time runs. When one
 * reaches zero, it is rescheduled, a quest is placed at a random known location, and a
 * notification offering that contract goes to the Notifier.
 */
using System.Linq;
using Assets.Scripts.Locations;
using Assets.Scripts.Notifications;
using Assets.Scripts.Tools;
using UnityEngine;

namespace Assets.Scripts.Contracts
{
    public class ContractGenerator : Singleton<ContractGenerator>
    {
        private System.Collections.Generic.List<ContractInfo> _contracts;
        private System.Collections.Generic.List<string> _locationNames;

        private void Awake()
        {
            // Runs the Singleton setup before this class's own initialization.
            base.Awake();
            // Resources.FindObjectsOfTypeAll also returns inactive Location objects, so their
            // names can be picked as well.
            var locations = Resources.FindObjectsOfTypeAll<Location>();
            _locationNames = locations.Select(l => l.Name).ToList();

            // Seeds Unity's random generator, which also drives the ContractInfo timers created
            // next.
            Random.InitState(System.DateTime.Now.Millisecond);

            // The three numbers are the first-appearance time, the period and the deviation, all
            // in seconds, passed to ContractInfo.
            _contracts = new System.Collections.Generic.List<ContractInfo>
                        {
                            new ContractInfo("HeadHunterQuest", 100.0f, 60.0f, 30.0f)
                        };
        }

        private void Update()
        {
            // Paused game time freezes all contract timers.
            if (TimeManager.Instance.Stopped)
            {
                return;
            }
            foreach (var contractInfo in _contracts)
            {
                contractInfo.TimeToAppear -= Time.deltaTime;
                if (contractInfo.TimeToAppear > 0.0f)
                {
                    continue;
                }
                // Picks the next delay before building this offer, so the timer keeps running on
                // the next frame.
                contractInfo.NewTimeToAppear();
               
                // Unity's integer Random.Range excludes its upper bound, so the index stays within
                // the list.
                string randomLocationName = _locationNames[Random.Range(0, _locationNames.Count)];
                var contractLocation = new LocationQuest(randomLocationName, contractInfo.QuestClassName);
                var quest = contractLocation.Quest;
                string contractDescription = quest.Description + "\nЦена: " + quest.Price;
                var notification = new Notification("Доступен новый контракт\n" + quest.Header, contractDescription, 0.0f);
                // Attaches the generated location quest to the notification.
                notification.ContractBW(contractLocation);

                Singleton<Notifier>.Instance.AddNotification(notification);
            }
        }
    }
}
