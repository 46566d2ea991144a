/*
 * Backwash that spawns a new adventure for a named quest at a named location, queues that
 * adventure's animation and scrolls the camera to it. It has no description text of its own.
 */
using Assets.Scripts.Locations;
using Assets.Scripts.Tools;
using UnityEngine;


namespace Assets.Scripts.Quests.Backwashes {
    public class NewQuestBW : Backwash {
        private readonly string _questName;
        private readonly string _location;

        public NewQuestBW(string location, string questName) {
            this._location = location;
            this._questName = questName;
        }

        public override string GetDescription() {
            return string.Empty;
        }

        public override void Run(Adventure adventure, Party party) {
            this.Run();
        }

        /// <summary>
        /// The adventure has to be created first because both the animation and the camera target
        /// come from it. A CameraScroll object must exist in the scene, since FindObjectOfType
        /// returns null when none is found.
        /// </summary>
        public override void Run() {
            Adventure adventure = Singleton<LocationManager>.Instance.AddAdventure(this._location, this._questName);
            Animation anim = adventure.GetComponent<Animation>();
            Singleton<AnimationManager>.Instance.AddAnimation(anim, 1);
            CameraScroll cameraScroll = Object.FindObjectOfType<CameraScroll>();
            cameraScroll.CenterTo(adventure.gameObject.transform.position);
        }
    }
}
