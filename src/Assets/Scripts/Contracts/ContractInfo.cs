/*
 * Holds the timer for one repeating contract type. Both the first delay and every later delay are
 * drawn with Unity's Random.Range.
 */
using UnityEngine;

namespace Assets.Scripts.Contracts
{
    public class ContractInfo
    {
        public ContractInfo(string questClassName, float firstAppear, float period, float deviation)
        {
            QuestClassName = questClassName;
            Period = period;
            Deviation = deviation;
            // The first delay is drawn between firstAppear and Deviation.
            TimeToAppear = Random.Range(firstAppear, Deviation);
        }

        public string QuestClassName { get; set; }

        public float Period { get; set; }

        public float Deviation { get; set; }

        public float TimeToAppear { get; set; }

        public void NewTimeToAppear()
        {
            // Later delays are drawn between Period and Deviation.
            TimeToAppear = Random.Range(Period, Deviation);
        }
    }
}
