/*
 * A Unity component that walks a party through a quest tree. PassQuest fetches the cached Quest
 * for an Adventure and shows its first step. Each TakeDecision call then moves to the chosen
 * child, runs it and its backwashes, and refreshes the window. Once a leaf is reached, the next
 * call closes the window and sends the party home. Adventure, party and step are shared fields, so
 * a second PassQuest call replaces them. Awake must run before any of this.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Assets.Scripts.Locations;
using Assets.Scripts.Quests.Backwashes;
using Assets.Scripts.Tools;
using UnityEngine;
using Random = UnityEngine.Random;
using Object = UnityEngine.Object;

namespace Assets.Scripts.Quests
{
    public class QuestManager : MonoBehaviour
    {
        static QuestManager _instance;

        Adventure _currentAdventure;
        Party _currentParty;
        private QuestStep _currentQuestStep;
        Dictionary<Type, Quest> _questsDict;
        QuestStepWindowManager _questStepWindowManager;
        List<LocationQuest> _payableQuests;
        public static QuestManager Instance
        {
            // Falls back to searching the scene when Awake has not yet stored the instance.
            get { return _instance ?? (_instance = FindObjectOfType<QuestManager>()); }
        }

        /// <summary>
        /// Resources.FindObjectsOfTypeAll also returns inactive objects, so the activeSelf test can
        /// select either group. Adventures without a QuestClassName are dropped.
        /// </summary>
        public static List<Adventure> GetAdventures(bool acitve)
        {
            return
                Resources
                .FindObjectsOfTypeAll<Adventure>()
                    .Where(a =>
                           !String.IsNullOrEmpty(a.QuestClassName) &&
                           a.gameObject.activeSelf == acitve)
                           .OrderBy(a => a.QuestClassName).ToList();
        }

        public List<LocationQuest> GetPayableLocationQuests()
        {
            return _payableQuests;
        }

        public void AddContract(LocationQuest locationQuest)
        {
            _payableQuests.Add(locationQuest);
        }

        /// <summary>
        /// Exact match on QuestClassName; returns null when nothing matches.
        /// </summary>
        public static Adventure GetAdventure(string name)
        {

            return Resources
                .FindObjectsOfTypeAll<Adventure>()
                    .FirstOrDefault(a =>
                                    a.QuestClassName ==
                                    name);
        }

        public Quest GetQuest(string questClassName)
        {
            // Resolves the name within QuestInstances with ignoreCase set, so "spidersquest" finds
            // SpidersQuest. Only one instance per type is ever created, so a step tree and any
            // changes made to it persist across runs.
            var type = Type.GetType("Assets.Scripts.Quests.QuestInstances." + questClassName, true, true);
            if (type == null)
            {
                throw new Exception("Квест " + questClassName + " не найден.");
            }
            if (!_questsDict.ContainsKey(type))
            {
                var q = (Quest)Activator.CreateInstance(type);
                _questsDict.Add(type, q);
            }
            return _questsDict[type];
        }
        
        public void PassQuest(Party party, Adventure adventure)
        {
            _currentAdventure = adventure;
            _currentParty = party;

            Quest q = GetQuest(_currentAdventure.QuestClassName);
            _currentQuestStep = q.FirstStep;

            _questStepWindowManager.Show();
            _questStepWindowManager.UpdateByQuestStep(_currentQuestStep);
        }

        /// <summary>
        /// num indexes the current step's QuestSteps, and PassQuest must have set the party first.
        /// Run comes before RunBackwashes and the window update, so a RandomQuestStep has already
        /// copied in its chosen content.
        /// </summary>
        public void TakeDecision(int num)
        {
            if (_currentQuestStep == null || _currentQuestStep.IsLast)
            {
                if (_currentQuestStep != null && _currentQuestStep.IsFirst)
                {
                    RunBackwashes();
                }
                
                _currentQuestStep = null;
                HideQuestStepPanel();
                
                if (!_currentParty.Dead)
                {
                    _currentParty.GoHome();
                }
            }
            else
            {
                _currentQuestStep = _currentQuestStep.QuestSteps[num];
                _currentQuestStep.Run(_currentParty);
                RunBackwashes();
                _questStepWindowManager.UpdateByQuestStep(_currentQuestStep);
            }
        }

        void Awake()
        {
            
            _instance = FindObjectOfType<QuestManager>();
            _questsDict = new Dictionary<Type, Quest>();
            _questStepWindowManager = Resources.FindObjectsOfTypeAll<QuestStepWindowManager>()
                .First(m => m.gameObject != null);
            // Starts with one contract. AddContract appends without checking for duplicates, and
            // BuyQuest uses List.Remove.
            _payableQuests = new List<LocationQuest>
                         {
                             new LocationQuest("Нормахт", "PeasantUprising"),
            };

        }

        void HideQuestStepPanel()
        {
            _questStepWindowManager.Hide();
        }


        /// <summary>
        /// Runs the backwashes in list order and stops as soon as the party is Dead, skipping every
        /// effect after that one.
        /// </summary>
        private void RunBackwashes()
        {
            foreach (Backwash b in this._currentQuestStep.Backwashes)
            {
                b.Run(_currentAdventure, _currentParty);
                if (_currentParty.Dead)
                {
                    HideQuestStepPanel();
                    Singleton<GameManager>.Instance.RemoveParty(_currentParty);
                    break;
                }
            }
        }

        public void BuyQuest(LocationQuest locationQuest)
        {
            _payableQuests.Remove(locationQuest);
        }
    }
}
