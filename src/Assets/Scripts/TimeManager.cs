/*
 * Counts in-game days while unpaused, shows the count in a UI text, and adds 20 HP to each living
 * hero in a recovering party whenever a day ends. Update adds frame time to the current day and
 * calls NewDay once DayDuration seconds have built up. Stop and Continue switch that build-up off
 * and on. The clock starts stopped on day 1, so Continue must be called before any day passes.
 */
using UnityEngine;
using System.Linq;
using Assets.Scripts.Guild;
using Assets.Scripts.Heroes;
using UnityEngine.UI;

namespace Assets.Scripts
{
    public class TimeManager : MonoBehaviour
    {
        private static TimeManager _instance;

        public float DayDuration = 5;
        public Text TextDays;

        private float _timeOfDay;
        public int Days { get; private set; }
        public bool Stopped { get; private set; }

        public static TimeManager Instance
        {
            // If read before Awake runs, this searches the scene and caches the result for later
            // reads.
            get { return _instance ?? (_instance = FindObjectOfType<TimeManager>()); }
        }

        public void Continue()
        {
            Stopped = false;
        }

        public void Stop()
        {
            Stopped = true;
        }

        private void NewDay()
        {
            Days++;
            UpdateText();
            var heroes = Guild.Guild.Instance.RecoveringParties.SelectMany(p => p.Heroes);
            foreach (var hero in heroes)
            {
                if (!hero.Dead)
                    hero.Hp += 20;
            }
        }

        void Awake()
        {
            _instance = FindObjectOfType<TimeManager>();
            Days = 1;
            UpdateText();
            Stop();
        }

        // Update is called once per frame
        void Update()
        {
            if (!Stopped)
                _timeOfDay += Time.deltaTime;


            // This check still runs while stopped, but the timer cannot grow then, so no day
            // passes.
            if (_timeOfDay >= DayDuration)
            {
                // Subtracting keeps the leftover time: with DayDuration 5 and 5.3 accumulated, the
                // next day starts at 0.3. At most one day passes per frame.
                _timeOfDay -= DayDuration;
                NewDay();
            }
        }

        private void UpdateText()
        {
            TextDays.text = "День: " + Days;
        }
    }
}
