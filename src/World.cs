/*
 * Runs one cave level on a grid: Start builds or reloads a 64x64 pass matrix (1 rock, 0 floor),
 * carves a hidden lever room, draws walls and places the player and a party of heroes. Cave
 * layout, room centres, lever states, targets and positions are kept in Account, so a later Start
 * with a saved matrix reuses them. Each NextTurn makes every hero move or attack, counts turns
 * toward flagging the level end, and then updates every actor. MoveActor checks walls, occupancy
 * and bounds, and turns steps onto lever cells into lever turns. CheckLevelEnds raises OnLevelEnds
 * once a flagged level has no living hero, or returns to the title scene after the player dies.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class World : MonoBehaviour
{
    /// <summary>
    /// Cave size in cells; PassMatrix is indexed [x][y] within these bounds, one cell per world
    /// unit.
    /// </summary>
    int caveWidth = 64;
    int caveHeight = 64;
    int turnCounter = 0;
    int spawnCount = 0;
    /// <summary>
    /// Set when the turn count runs out; while set, CheckLevelEnds raises OnLevelEnds once no
    /// living hero remains, then clears it so the event fires once.
    /// </summary>
    bool levelEnd = false;

    public event EventHandler<EventArgs> OnLevelEnds;

    public PlayerActor Player;
	public GameObject[] KnightHeroPrefabs;
	public GameObject[] ArcherHeroPrefabs;
	public GameObject[] MageHeroPrefabs;
    /// <summary>
    /// Indexed by Heroes value minus one, so Talbot (1) uses element 0 and Eng (5) element 4.
    /// </summary>
    public GameObject[] NamedHeroPrefabs;
    public GameObject LeverPrefab;

    public GameObject WallPrefab;
    public GameObject TerrainObject;

    public MinimapHandler Minimap;

    /// <summary>
    /// Jagged grid [x][y] where 1 is rock and 0 is walkable floor; shared with Account so the same
    /// cave is reused.
    /// </summary>
    public int[][] PassMatrix;
    /// <summary>
    /// Indexed by GetTileIndex, whose result runs from 0 to 15, so it needs 16 entries.
    /// </summary>
    public Sprite[] TerrainSprites;
    public TransitionHandler Transition;
    public MessagerHandler Messager;

    public static bool ShowStats;
    public static bool IsSleep;

    /// <summary>
    /// Starts the fade-in, then builds or restores the cave, places the hidden room and levers,
    /// draws walls, centres the player and spawns a hero party; the end of the fade is handled by
    /// Start_Transition_OnDone.
    /// </summary>
    public void Start()
    {
        Transition.Inverse = true;
        Transition.TwoWay = false;
        Transition.OnDone += Start_Transition_OnDone;
        Transition.BeginTransition ();

        // A null matrix means a fresh cave, so new lever states and targets are rolled; otherwise
        // the saved cave, which already holds the hidden room, is reused.
        bool isSpecRoomPlaced = false;
        if (Account.PassMatrix == null) {
            GenerateCave();
            Account.PassMatrix = PassMatrix;

            Account.Levers = new int[3];
            Account.TargetLevers = new int[3];
            for (int e = 0; e < 3; e++) {
                Account.Levers [e] = UnityEngine.Random.Range (0, 3);
                Account.TargetLevers [e] = UnityEngine.Random.Range (0, 3);
            }
        }
        else {
            PassMatrix = Account.PassMatrix;
            isSpecRoomPlaced = true;
        }

        // Searches downward from the high corner for a 9x9 block of solid rock whose low corner is
        // (i, j); starting 11 below the edge keeps the whole block inside the grid.
        for (int i = caveWidth - 11; i >= 0 && !isSpecRoomPlaced; i--)
        {
            for (int j = caveHeight - 11; j >= 0; j--)
            {
                if (PassMatrix[i][j] == 1)
                {
                    bool isFree = true;
                    for (int k = 0; k < 9; k++)
                    {
                        for (int l = 0; l < 9; l++)
                        {
                            if (i + k >= caveWidth)
                            {
                                isFree = false;
                                break;
                            }
                            if (j + l >= caveHeight)
                            {
                                isFree = false;
                                break;
                            }

                            if (PassMatrix[i + k][j + l] == 0)
                            {
                                isFree = false;
                                break;
                            }
                        }
                        if (!isFree) break;
                    }
                    // Carves only the inner 5x5 (offsets 2 to 6), leaving two cells of rock around
                    // it so the room is reached only through the corridor dug below.
                    if (isFree)
                    {
                        for (int k = 2; k < 7; k++)
                        {
                            for (int l = 2; l < 7; l++)
                            {
                                if (i + k >= caveWidth) continue;
                                if (j + l >= caveHeight) continue;

                                PassMatrix[i + k][j + l] = 0;
                            }
                        }

                        // Picks the saved room centre nearest the block corner by squared
                        // distance; the corridor then runs from the room centre (i+4, j+4) to it
                        // through the rock ring.
                        Vector3 connectPos = Account.Rooms
                            .OrderBy(x => (new Vector3(i, j) - x).sqrMagnitude)
                            .First();

						Account.SpecRoom = new Vector3(i + 4, j + 4);
						CreateTransisions (new Vector3(i + 4, j + 4), connectPos);

						isSpecRoomPlaced = true;
                        break;
                    }
                }
            }

            // The inner break only leaves the j loop, so this stops the i loop as well.
            if (isSpecRoomPlaced) break;
        }

        // Levers sit at the hidden room centre and two cells below and above it: k = 0, 1, 2 gives
        // y offsets -2, 0, +2; the saved positions let MoveActor recognise lever cells.
        Account.LeverPositions = new Vector3[3];
        for (int k = 0; k < 3; k++)
        {
            var leverGo = Instantiate(LeverPrefab);
            leverGo.transform.SetParent(transform);
            leverGo.transform.localScale = new Vector3(1, 1, 1);
            var position = Account.SpecRoom + (Vector3.up * 2 * (k - 1));
            leverGo.transform.position = position;
            Account.LeverPositions[k] = position;

            var lever = leverGo.GetComponent<Lever>();
            lever.Index = k;
        }

        // Every rock cell gets a wall object whose sprite depends on its rock neighbours via
        // GetTileIndex; floor cells get nothing.
        for (int k = 0; k < caveWidth; k++)
        {
            for (int l = 0; l < caveHeight; l++)
            {
                int ind = GetTileIndex(k, l);
                if (PassMatrix[k][l] == 1 && ind > 0)
                {
                    var wallGo = Instantiate(WallPrefab);
                    wallGo.transform.SetParent(TerrainObject.transform);
                    wallGo.transform.position = new Vector3(k, l, 0);

                    Sprite wallSprite = TerrainSprites[ind];
                    wallGo.GetComponent<SpriteRenderer>().sprite = wallSprite;
                }
            }
        }

        Minimap.InitMinimap(PassMatrix, caveWidth, caveHeight);

        // The player starts at the grid centre, which GenerateCave always carves as the first
        // room; forced also snaps the transform there.
        var playerPosition = new Vector3(caveWidth / 2, caveHeight / 2, 0);
        MoveActor(Player, playerPosition, true);
        Camera.main.transform.position = playerPosition;

        var stageIndex = Account.CurrentStage;
        var stageScheme = StageDictionary.Stages[stageIndex];
        // Named heroes for this stage minus those already killed, so a dead named hero never
        // returns.
        var containigHeroes = new List<Heroes>();
        foreach (var hero in stageScheme.AvailableHeroes.Select(x => x.Key))
        {
            if (!Account.KilledHeroes.Contains(hero))
                containigHeroes.Add(hero);
        }

        // The integer Random.Range excludes its upper bound, hence the +1 to make MaxPartySize
        // reachable.
        var size = UnityEngine.Random.Range(stageScheme.MinPartySize, stageScheme.MaxPartySize + 1);
        for (int k = 0; k < size; k++)
        {
            var hero = default(Heroes);
            if (containigHeroes.Any())
            {
                var nind = UnityEngine.Random.Range(0, containigHeroes.Count);
                var candidatHero = containigHeroes[nind];
                // The roll is 1 to 99, so weight 100 always succeeds and weight 50 succeeds on 1
                // to 49; a failed roll or an empty list leaves hero at None and a random knight is
                // spawned. A taken hero is removed so it can't be picked twice.
                var rand = UnityEngine.Random.Range(1, 100);
                if (rand < stageScheme.AvailableHeroes[candidatHero])
                {
                    hero = candidatHero;
                    containigHeroes.Remove(candidatHero);
                }
            }

            GameObject heroGo;
            if (hero > 0)
            {
                heroGo = Instantiate(NamedHeroPrefabs[(int) hero - 1]);
            }
            else
            {
                int x = UnityEngine.Random.Range(0, KnightHeroPrefabs.Length);
                heroGo = Instantiate(KnightHeroPrefabs[x]);
            }

            heroGo.transform.SetParent(transform, true);

            var heroActor = heroGo.GetComponent<CpuActor>();
            // Party members are packed around Account.Rooms[0], the room nearest the origin, one
            // offset per slot; six offsets cover the largest party size of 4.
            var offsets = new Vector3[]
            {
                new Vector3(0, 0),
                new Vector3(1, 0),
                new Vector3(-1, 0),
                new Vector3(0, 1),
                new Vector3(1, 1),
                new Vector3(-1, 1),
            };
            MoveActor(heroActor, offsets[k] + Account.Rooms[0], true);

            // Stats are rolled per hero within each prefab's ranges, and current values start
            // full.
            heroActor.HitPoints = UnityEngine.Random.Range(heroActor.MinHP, heroActor.MaxHP);
            heroActor.CurrentHitPoints = heroActor.HitPoints;

            heroActor.Damage = UnityEngine.Random.Range(heroActor.MinDamage, heroActor.MaxDamage);

            heroActor.Armor = UnityEngine.Random.Range(heroActor.MinSP, heroActor.MaxSP);
            heroActor.CurrentArmor = heroActor.Armor;

            // Regeneration is rolled only when its minimum is positive; otherwise the prefab's
            // value stays.
            if (heroActor.MinHPReg > 0)
                heroActor.HitPointsRegen = UnityEngine.Random.Range(heroActor.MinHPReg, heroActor.MaxHPReg);

            if (heroActor.MinSPReg > 0)
                heroActor.ArmorRegen = UnityEngine.Random.Range(heroActor.MinSPReg, heroActor.MaxSPReg);

            heroActor.clickDelegate = OnActorClick;
        }
	}

    /// <summary>
    /// Runs once when the opening fade ends: it unsubscribes itself so later transitions don't call
    /// it again, enables the stats display and shows a message that differs for the first stage.
    /// </summary>
    private void Start_Transition_OnDone (object sender, EventArgs e)
    {
        Transition.OnDone -= Start_Transition_OnDone;
        ShowStats = true;

        if (Account.CurrentStage == 0)
        {
            Messager.Show("Паучье чутьё: какая-то возня у входа в пещеру.");
        }
        else
        {
            Messager.Show("Паучье чутьё: угроза.");
        }
    }

    /// <summary>
    /// Handles left clicks through a 3D physics raycast for the Catch action, and shows the minimap
    /// only while Tab is held.
    /// </summary>
    public void Update ()
    {
        if (Input.GetMouseButtonDown (0)) {
            if (Player.Action!= null) {
                var mouseRay = Camera.main.ScreenPointToRay (Input.mousePosition);
                RaycastHit hit;
                if (Physics.Raycast (mouseRay, out hit)) {
                    var heroGo = hit.collider.gameObject;
                    var heroActor = heroGo.GetComponent<Actor>();
                    if (heroActor != null) {
                        switch (Player.Action.Value) {
			                case ActionEnum.Catch:
				                // Catch only takes a target at 10 hit points or less; any raycast
				                // hit, caught or not, clears the pending action.
				                if (heroActor.CurrentHitPoints <= 10) {
					                Destroy (heroGo);
						            Debug.Log("Caught " + heroGo);
				                }
				                break;
			            }
                    }
                    Player.Action = null;
                }
            }
        }

        if (Input.GetKeyDown(KeyCode.Tab))
        {
            Minimap.gameObject.SetActive(true);
        }
        else if (Input.GetKeyUp(KeyCode.Tab))
        {
            Minimap.gameObject.SetActive(false);
        }
    }

    /// <summary>
    /// Resolves the pending action on a clicked hero; Catch needs 10 hit points or fewer and an
    /// orthogonally adjacent cell (a diagonal is about 1.41 away), and then the player sleeps. The
    /// action is cleared either way.
    /// </summary>
    public void OnActorClick(Actor actor)
    {
        if (actor != null && (actor as CpuActor) != null)
        {
            var dist = actor.Cell - Player.Cell;
            switch (Player.Action.Value)
            {
                case ActionEnum.Catch:
                    if (actor.CurrentHitPoints <= 10 && dist.magnitude <= 1)
                    {
                        Destroy(actor.gameObject);
                        Player.Sleep();
                    }
                    break;
            }
        }

        Player.Action = null;
    }

    /// <summary>
    /// Advances one turn: every hero acts, the turn counter may flag the level end, the end is
    /// checked while the player lives, and then every Actor child updates its state.
    /// </summary>
    public void NextTurn()
    {
        var cpuActors = transform.GetComponentsInChildren<CpuActor>();
        foreach (var actor in cpuActors)
        {
            var directionCell = Player.Cell - actor.Cell;
            // Heroes within 10 cells in straight-line distance hunt the player; the rest wander.
            if (directionCell.magnitude <= 10)
            {
                if (directionCell.magnitude <= actor.AttackRange)
                {
                    AttackActor(actor, Player);
                }
                else
                {
                    // Steps one cell, closing the x gap before the y gap; e.g. with the player 3
                    // cells left and 2 up, the hero first moves left.
                    Vector3? vector = null;
                    if (directionCell.x < 0)
                    {
                        vector = (actor.Cell + Vector3.left);
                    }
                    else if (directionCell.x > 0)
                    {
                        vector = (actor.Cell + Vector3.right);
                    }
                    else if (directionCell.y < 0)
                    {
                        vector = (actor.Cell + Vector3.down);
                    }
                    else if (directionCell.y > 0)
                    {
                        vector = actor.Cell + Vector3.up;
                    }

                    // A step blocked by another hero is skipped, while a step into the player's
                    // cell becomes an attack.
                    if (vector != null)
                    {
                        var actorInCell = GetActorInCell(vector.Value);
                        if (actorInCell != null)
                        {
                            if (actorInCell as PlayerActor != null)
                                AttackActor(actor, actorInCell);
                        }
                        else
                            MoveActor(actor, vector.Value);
                    }
                }
            }
            else
            {
                // Distant heroes take one random step; MoveActor still rejects rock, occupied and
                // out-of-grid cells.
                var indexMove = UnityEngine.Random.Range(0, 4);
                switch (indexMove)
                {
                    case 0:
                        if (actor.Cell.x < 10)
                            MoveActor(actor, actor.Cell + Vector3.right);
                        break;
                    case 1:
                        if (actor.Cell.x > -10)
                            MoveActor(actor, actor.Cell + Vector3.left);
                        break;
                    case 2:
                        if (actor.Cell.y > -10)
                            MoveActor(actor, actor.Cell + Vector3.up);
                        break;
                    case 3:
                        if (actor.Cell.y < 10)
                            MoveActor(actor, actor.Cell + Vector3.down);
                        break;
                }
            }
        }

        turnCounter++;

        // Once more than 10 turns pass while the level isn't flagged, the counter resets and
        // spawnCount rises; since it is at least 1 from the first tick, that tick flags the level
        // as ending.
        if (turnCounter > 10 && !levelEnd)
        {
            turnCounter = 0;
            spawnCount++;

            if (spawnCount >= 1)
            {
                levelEnd = true;
            }
        }

        // A flagged level also ends once no hero is left, however the last one went.
        if (levelEnd && Player.CurrentHitPoints > 0)
            CheckLevelEnds();

        var actors = transform.GetComponentsInChildren<Actor>();
        foreach (var actor in actors)
        {
            actor.UpdateState();
        }
    }

    internal void Call()
    {
    }

    /// <summary>
    /// Refuses moves into an occupied cell, outside the grid or onto rock. A move onto a lever
    /// cell, by any actor, doesn't move it: it turns that lever one step through 0, 1, 2 and back
    /// to 0, and announces when all three match their targets. Only forced moves also set the
    /// transform position.
    /// </summary>
    public void MoveActor(Actor actor, Vector3 targetPosition, bool forced = false)
    {
        // Relies on Unity's object-to-bool conversion: a null result means the cell is free.
        if (GetActorInCell(targetPosition))
            return;

        if (targetPosition.x < 0 || targetPosition.x >= caveWidth || targetPosition.y < 0 || targetPosition.y >= caveHeight)
            return;

        if (PassMatrix[(int)targetPosition.x][(int)targetPosition.y] != 0)
            return;

        for (int i = 0; i < 3; i++)
        {
            if (Account.LeverPositions[i] == targetPosition)
            {
                Account.Levers[i]++;
                if (Account.Levers[i] >= 3) Account.Levers[i] = 0;
                bool isReady = true;
                for (int k = 0; k < 3; k++)
                {
                    if (Account.Levers[k] != Account.TargetLevers[k])
                    {
                        isReady = false;
                        break;
                    }
                }

                if (isReady)
                {
                    Messager.Show("Массивныю люк в полу задрожал и открылся.");
                }

                return;
            }
        }

		actor.Cell = targetPosition;
        if (forced)
            actor.transform.position = targetPosition;
    }

    /// <summary>
    /// SingleOrDefault throws if two actors share a cell, so this relies on MoveActor keeping cells
    /// exclusive.
    /// </summary>
    public Actor GetActorInCell(Vector3 targetCell)
    {
        var actors = transform.GetComponentsInChildren<Actor>();
        return actors.SingleOrDefault(x => x.Cell == targetCell);
    }

    /// <summary>
    /// Creates the attack object from the attacker, parents it under the world and places it at the
    /// attacker; damage is computed separately in ResolveHit.
    /// </summary>
    public void AttackActor(Actor actor, Actor targetActor)
    {
        var attack = actor.BeginAttack(targetActor, this);
        attack.transform.SetParent(transform);
        attack.transform.position = actor.transform.position;
    }

    /// <summary>
    /// Rolls damage from 75% of Damage (rounded) up to Damage minus one, since the integer
    /// Random.Range excludes its maximum; e.g. Damage 8 gives 6 or 7.
    /// </summary>
    public static void ResolveHit(Actor actor, Actor targetActor)
    {
        int damage = UnityEngine.Random.Range(Mathf.RoundToInt(actor.Damage - actor.Damage * 0.25f), actor.Damage);
        // Armor soaks damage: with armor A the hit keeps max(0, damage - A - 1) and the rest comes
        // off the armor; flame attacks count only half the armor by integer division. E.g. damage
        // 7 against armor 3 deals 3 and wears armor to 0, while a flame hit deals 5 and leaves
        // armor 1.
        if (targetActor.CurrentArmor > 0)
        {
            int blockDmg = 0;
            int dmg = 0;
            if (actor.FlameAttack)
            {
                dmg = Mathf.Max(0, damage - targetActor.CurrentArmor / 2 - 1);
                blockDmg = damage - dmg;
            }
            else
            {
                dmg = Mathf.Max(0, damage - targetActor.CurrentArmor - 1);
                blockDmg = damage - dmg;
            }

            targetActor.CurrentArmor -= blockDmg;
            if (targetActor.CurrentArmor <= 0)
                targetActor.CurrentArmor = 0;

            targetActor.CurrentHitPoints -= dmg;

        }
        else
        {
            targetActor.CurrentHitPoints -= damage;
        }

        // Only heroes are removed here, each granting one experience point; the player's hit
        // points may drop to zero or below and are checked in CheckLevelEnds.
        if (targetActor as CpuActor != null && targetActor.CurrentHitPoints <= 0)
        {
            Account.Exp += 1;
            Destroy(targetActor.gameObject);
        }
    }

    /// <summary>
    /// Player death starts a fade-out that loads the title scene; otherwise a flagged level ends
    /// once no hero has hit points left. The hit point filter matters because Unity's Destroy takes
    /// effect only after the current frame, so a just-killed hero is still found.
    /// </summary>
    public void CheckLevelEnds ()
    {
        if (Player.CurrentHitPoints <= 0)
        {
            Transition.Inverse = false;
            Transition.TwoWay = false;
            Transition.OnDone += PlayerDead_Transition_OnDone;
            Transition.BeginTransition();
            return;
        }

        var cpuActors = this.GetComponentsInChildren<CpuActor>();
        var cpuActorsAlive = cpuActors.Where (x => x.CurrentHitPoints > 0);
        if (levelEnd && !cpuActorsAlive.Any ())
        {
            levelEnd = false;
            OnLevelEnds(this, new EventArgs());
        }
    }

    private void PlayerDead_Transition_OnDone(object sender, EventArgs e)
    {
        SceneManager.LoadScene("title");
    }

    /// <summary>
    /// Fills the grid with rock, carves 40 rooms of 3 to 5 cells per side before clamping at random
    /// centres (the first at the grid centre), saves the centres sorted by distance from the
    /// origin, then chains corridors through them in that order.
    /// </summary>
    void GenerateCave ()
    {
        PassMatrix = new int[caveWidth][];
        for (int i = 0; i < caveWidth; i++)
        {
            PassMatrix[i] = new int[caveHeight];
            for (int j = 0; j < caveHeight; j++)
            {
                PassMatrix[i][j] = 1;
            }
        }

        List<Vector3> rooms = new List<Vector3>();
        for (int i = 0; i < 40; i++)
        {
            var pos = new Vector3(UnityEngine.Random.Range(1, caveWidth - 1), UnityEngine.Random.Range(1, caveHeight - 1));
            if (i == 0)
            {
                pos.x = caveWidth / 2;
                pos.y = caveHeight / 2;
            }

            rooms.Add(pos);

            int x1 = UnityEngine.Random.Range(1, 3);
            int x2 = UnityEngine.Random.Range(1, 3);
            int y1 = UnityEngine.Random.Range(1, 3);
            int y2 = UnityEngine.Random.Range(1, 3);
            var g1 = pos + Vector3.left * x1 + Vector3.down * y2;
            var g2 = pos + Vector3.right * x2 + Vector3.up * y1;

            if (g1.x < 1) g1.x = 1;
            if (g1.y < 1) g1.y = 1;
            if (g2.x >= caveWidth) g2.x = caveWidth - 2;
            if (g2.y >= caveHeight) g2.y = caveHeight - 2;
            for (int j = (int) g1.x; j <= g2.x; j++)
            {
                for (int k = (int) g1.y; k <= g2.y; k++)
                {
                    PassMatrix[j][k] = 0;
                }
            }
        }

        rooms = rooms.OrderBy(x => x.magnitude).ToList();
		Account.Rooms = rooms.ToArray ();
        // The origin is prepended only for digging, after Account.Rooms was saved, so the first
        // corridor runs from cell (0, 0) to the nearest room.
        rooms.Insert(0, new Vector3(0, 0, 0));
        for (int i = 0; i < rooms.Count - 1; i++)
        {
            CreateTransisions(rooms[i], rooms[i + 1]);
        }
    }

    /// <summary>
    /// Digs an L-shaped corridor one cell per step; the order tried is increase x, increase y,
    /// decrease x, decrease y, so from (10, 5) to (4, 8) it climbs y to 8 before walking x down to
    /// 4. Once at end no branch moves, so the loop keeps clearing end until at least 1000 steps
    /// have run.
    /// </summary>
    private void CreateTransisions(Vector3 start, Vector3 end)
    {
        var temp = start;
        PassMatrix[(int)start.x][(int)start.y] = 0;
        int tryCount = 0;
        do
        {
            if (temp.x < end.x)
            {
                temp.x += 1;
            }
            else if (temp.y < end.y)
            {
                temp.y += 1;
            }
            else if (temp.x > end.x)
            {
                temp.x -= 1;
            }
            else if (temp.y > end.y)
            {
                temp.y -= 1;
            }
            PassMatrix[(int)temp.x][(int)temp.y] = 0;

            tryCount++;
        }
        while (temp != end || tryCount < 1000);
    }

    /// <summary>
    /// Builds a 4-bit corner mask from the eight neighbours: each rock neighbour ORs in its map
    /// entry, a corner setting one bit (1 lower-left, 2 lower-right, 4 upper-left, 8 upper-right)
    /// and a side setting the two corners it touches, so left sets 5 and below sets 3. Rock to the
    /// left and below gives 5|3 = 7.
    /// </summary>
    int GetTileIndex (int x, int y)
    {
        int[,] map =
        {
            { 1,   5,  4},
            { 3,   0, 12},
            { 2,  10,  8},
        };

        int tile = GetBiomValue(this.PassMatrix, x, y);

        int nAdds = 0;
        for (int k = -1; k <= 1; k++)
        {
            for (int j = -1; j <= 1; j++)
            {
                if (k == 0 && j == 0) continue;

                int ik = x + k;
                int jk = y + j;

                int tileAdd = GetBiomValue(this.PassMatrix, ik, jk);

                if (tileAdd == 1)
                {
                    nAdds |= map [k + 1, j + 1];
                }
            }
        }

        // A rock cell with no rock neighbours gets the full mask 15, so every rock cell yields an
        // index above 0.
        if (tile == 1 && nAdds == 0)
            nAdds = 15;

        return nAdds;
    }

    /// <summary>
    /// Out-of-grid cells read as rock, so border cells get wall-facing masks and neighbour lookups
    /// never index outside the arrays.
    /// </summary>
    int GetBiomValue (int[][] pass, int x, int y)
    {
        if (x < 0) return 1;
        if (x >= this.caveWidth) return 1;
        if (y < 0) return 1;
        if (y >= this.caveHeight) return 1;

        return pass [x][y];
    }
}
