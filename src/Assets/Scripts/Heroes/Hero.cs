/*
 * Models a hero: level, experience, HP, stats, gold and an equipment inventory. Setting Hp clamps
 * it to MaxHp, records the day of death when it drops to 0 or below, and redraws every HeroAvatar
 * that shows this hero. DeadBody is an empty placeholder that keeps a party slot filled after a
 * hero dies. AddXP runs the level-up loop, and the artifact methods compare a candidate with what
 * is already worn in the same slot.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Assets.Scripts;
using Assets.Scripts.Artifacts;
using UnityEngine;

namespace Assets.Scripts.Heroes
{
    /// <summary>
    /// An empty name and Hp 0 make this read as Dead, and Guild.RemoveCorpses uses the empty name
    /// to skip it.
    /// </summary>
    public class DeadBody : Hero
    {
        public DeadBody() : base(string.Empty)
        {
            // Setting Hp to 0 here also sets DayOfDeath through the Hp setter.
            this.Hp = 0;
            this.Level = 0;
        }
    }

    public class Hero
    {
        private int _str;
        private int _dex;
        private int _int;
        private int _hp;
        /// <summary>
        /// Set to TimeManager.Instance.Days when Hp is set to 0 or below.
        /// </summary>
        public int DayOfDeath;

        public int CurrentXP
        {
            get; 
            private set;
        }

        public int MaxHp
        {
            get; 
            protected set;
        }

        public int Hp
        {
            get 
            {
                return _hp;
            }
            set
            { 
                // Any exception is swallowed; _hp is already written when TimeManager or the
                // avatar refresh fails, so the value is kept.
                try
                {
                    // No refresh when the value is unchanged.
                    if (_hp == value)
                        return;
                    // Clamped only from above: setting 15 with MaxHp 10 stores 10, while negative
                    // values are stored as given.
                    _hp = value > MaxHp ? MaxHp : value;
                    if (_hp <= 0)
                        DayOfDeath = TimeManager.Instance.Days;
                    UpdateHeroAvatar();
                }
                catch (Exception)
                {
                }
            }
        }

        public int Dex 
        {
            get 
            {
                return _dex; 
            }
            
            protected set 
            {
                _dex = value;
            }
        }

        public int Int
        {
            get
            {
                return _int; 
            }
            
            protected set
            {
                _int = value; 
            }
        }

        public int Str 
        {
            get
            {
                // Adds the equipped strength bonus, so the value read can differ from the one set.
                return _str + Inventory.GetStrBonus();
            }
            
            protected set
            {
                _str = value; 
            }
        }

        public int Level
        {
            get; 
            protected set;
        }

        public int Gold
        {
            get; 
            set; 
        }

        public string Name 
        {
            get; 
            private set; 
        }

        public HeroInventory Inventory 
        {
            get; 
            private set;
        }

        public bool Dead 
        {
            get
            {
                // Based on the stored HP, so any value of 0 or less counts as dead.
                return this._hp <= 0;
            }
        }

        public int NextLevelXP 
        {
            get; 
            private set;
        }

        public Hero(string name)
        {
            Name = name;
            CurrentXP = 0;
            NextLevelXP = 10;
            // MaxHp is assigned first, then Hp; the other order would clamp Hp against a MaxHp of
            // 0.
            Hp = MaxHp = 10;
            Level = 1;
            Inventory = new HeroInventory();
            this.UpdateHeroAvatar();
        }

        /// <summary>
        /// Sets only Level; every other member keeps its default.
        /// </summary>
        private Hero(int level)
        {
            Level = level;
        }

        /// <summary>
        /// returns list of HeroAvatars with this object
        /// </summary>
        private List<HeroAvatar> GetHeroAvatars()
        {
            try
            {
                // Finds only active HeroAvatar objects in the scene that reference this exact
                // instance.
                return UnityEngine.Object.FindObjectsOfType<HeroAvatar>().Where(ha => ha.Hero == this).ToList();
            }
            catch
            {
                return null;
            }
        }

        private void UpdateHeroAvatar()
        {
            try
            {
                var heroAvatars = GetHeroAvatars();
                // A null list from GetHeroAvatars makes ForEach throw, and the catch absorbs it.
                heroAvatars.ForEach(a => a.UpdateHeroInfo(this));
            }
            catch (Exception)
            {
            }
        }

        public static Hero GenerateEnemy(int level)
        {
            return new Hero(level);
        }
        
        /// <summary>
        /// raising hero level
        /// </summary>
        public void AddXP(int xp)
        {
            // Levels up as many times as the XP allows: from level 1 at 0/10, AddXP(25) gives 25,
            // then 15 at level 2 with next 20, where the loop stops, leaving 15/20.
            CurrentXP += xp;

            while (CurrentXP >= NextLevelXP)
            {
                CurrentXP -= NextLevelXP;
                Level++;
                // The threshold grows with level: level 3 needs 30.
                NextLevelXP = Level * 10;
            }
            this.UpdateHeroAvatar();
        }

        public string GetHpState()
        {
            return Hp + "/" + MaxHp;
        }

        public string GetProgressXp()
        {
            return CurrentXP + "/" + NextLevelXP;
        }
        
        public virtual double GetAttack()
        {
            // Depends only on level: level 3 gives 6.
            return Level * 2;
        }

        /// <summary>
        /// return a value of how much hero index will growth or grow if wear this artifact
        /// </summary>
        public double GetProfitIndex(Artifact artifact)
        {
            double wornProfitIndex = 0;
            foreach (IArtifactProperty p in artifact.Properties)
            {
                // Sums what each artifact property is worth to this hero.
                wornProfitIndex += p.HeroProfitIndex(this);
            }
            return wornProfitIndex;
        }
            
        public bool ShouldWearArtifact(Artifact artifact)
        {
            var dressed = this.Inventory.Get(artifact.Position);
            // An empty slot counts as 0, so any artifact worth more than 0 is worn.
            double wornProfitIndex = dressed == null ? 0 : this.GetProfitIndex(dressed);
            double profitIndex = this.GetProfitIndex(artifact);
            // Strictly greater is needed, so on a tie the worn artifact stays.
            return wornProfitIndex < profitIndex;
        }

        public Artifact WearArtifact(Artifact artifact)
        {
            // Read before Wear so the caller gets back the artifact that was in the slot, or null
            // if it was empty.
            Artifact dressed = this.Inventory.Get(artifact.Position);
            this.Inventory.Wear(artifact);
            return dressed;
        }
    }
}
