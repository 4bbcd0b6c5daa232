/*
 * Builds each scene's objects in code when Engine loads it by name. Register maps scene names to
 * builder methods. Each builder creates the hierarchy and attaches the game's components. It wires
 * by hand the fields the game reads, then calls Fill so the remaining public references get blank
 * objects. Gameplay is the largest: it builds the pool of prefabs, the level modules with their
 * tiles, gates and spawn points, and the HUD and menus. The shop scenes share ShopScene and
 * ShopBank, and both character scenes use one builder.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using static Build;

/// <summary>
/// The scenes the game loads, built from code as its scene files would hold them: the real
/// components, the hierarchies the code walks, and blank placeholders for the art.
/// </summary>
public static class Scenes
{
    /// <summary>Registers every scene; the first, the loading screen, is build index 0.</summary>
    public static void Register()
    {
        // Loading is registered first, which is what makes it build index 0.
        Engine.RegisterScene("loading", Loading);
        Engine.RegisterScene("gameplay", Gameplay);
        // firstChar and characters run the same builder, so both scenes get identical objects.
        Engine.RegisterScene("firstChar", Characters);
        Engine.RegisterScene("characters", Characters);
        Engine.RegisterScene("weapons", WeaponsShop);
        Engine.RegisterScene("deals", DealsShop);
        Engine.RegisterScene("bundles", Bundles);
        Engine.RegisterScene("gift", RatingGift);
    }

    static void Loading()
    {
        // Text, Loading and LogScene share this one object.
        GameObject text = Obj("LoadingText");
        text.AddComponent<Text>();
        text.AddComponent<Loading>();
        text.AddComponent<LogScene>();
    }

    // Created in the order their Start methods must run: Audio, ObjectPool, Weapons, Game,
    // Character, Level, MainUI, Stats, Missions, InGamePurchaser, IAPmanager, Wanted, Eagle.
    static void Gameplay()
    {
        // Most blank objects that Fill creates in this scene go under this canvas.
        Transform canvas = Obj("Canvas").transform;
        Obj("LogScene").AddComponent<LogScene>();
        Add<Audio>("Audio");
        Pool();
        Weapons weapons = Add<Weapons>("Weapons");
        // Six prefabs per weapon kind; the pictures below come in matching sixes, and categories
        // and horses come in threes.
        weapons.revolvers = Many(6, i => Prefab(Obj("revolver" + i)));
        weapons.shotguns = Many(6, i => Prefab(Obj("shotgun" + i)));
        weapons.meelee = Many(6, i => Prefab(Obj("meelee" + i)));
        weapons.gunFire = Prefab(Obj("gunFire"));
        weapons.weaponCategories = Many(3, i => Asset<Sprite>("category" + i));
        weapons.revolverPictures = Many(6, i => Asset<Sprite>("revolver" + i));
        weapons.shotgunPictures = Many(6, i => Asset<Sprite>("shotgun" + i));
        weapons.meeleePictures = Many(6, i => Asset<Sprite>("meelee" + i));
        weapons.horsePictures = Many(3, i => Asset<Sprite>("horse" + i));
        // Fill runs after the hand-wired fields, so it only gives blanks to what is still null.
        Fill(weapons, canvas);

        // The store window: InGamePurchaser's first child, under an animated parent.
        GameObject purchaser = Obj("InGamePurchaser", canvas);
        // The parent carries the Animation, so panelPurchase, inactive, is its first child.
        purchaser.AddComponent<Animation>();
        GameObject panelPurchase = Obj("panelPurchase", purchaser, active: false);

        // These panels start inactive. Game and MainUI both get hud and panelQuests, so the two
        // components work on the same objects.
        GameObject hud = Obj("panelHUD", canvas, active: false);
        GameObject panelQuests = Obj("panelQuests", canvas, active: false);
        GameObject gameOver = Obj("panelGameOver", canvas, active: false);
        Game game = Add<Game>("Game");
        game.panelHUD = hud;
        game.panelQuests = panelQuests;
        game.panelStats = Obj("panelStats", panelQuests, active: false);
        game.panelPurchase = panelPurchase;
        game.panelGameOver = gameOver;
        game.btPause = Obj("btPause", hud);
        game.panelPause = Obj("panelPause", canvas, active: false);
        game.countdown = Obj("countdown", canvas, active: false);
        game.countdown.AddComponent<Text>();
        game.countdown.AddComponent<Animation>();
        // Each video button is told which reward it pays: double gold, new quests, gold chest or
        // revive.
        VideoButton(gameOver, "btDoubleGold").doubleGold = true;
        VideoButton(gameOver, "btNewQuests").newQuests = true;
        game.panelChest = Obj("panelChest", canvas, active: false);
        VideoButton(game.panelChest, "btChestVideo").goldChest = true;
        game.secondChance = Obj("secondChance", canvas, active: false);
        // The big revive button starts hidden, and the normal revive button holds it as bigButton.
        btShowVideo bigRevive = VideoButton(game.secondChance, "btBigReviveVideo");
        bigRevive.revive = true;
        bigRevive.isBigButton = true;
        bigRevive.gameObject.SetActive(false);
        btShowVideo revive = VideoButton(game.secondChance, "btReviveVideo");
        revive.revive = true;
        revive.bigButton = bigRevive.gameObject;
        // A RectTransform with a set size, 400 by 40, rather than a zero-size blank.
        game.secondChanceTimer = Obj("secondChanceTimer", game.secondChance).AddComponent<RectTransform>();
        game.secondChanceTimer.sizeDelta = new Vector2(400, 40);
        // Three children named 0 to 2 under lifeSymbols.
        game.lifeSymbols = Children(Obj("lifeSymbols", game.secondChance), 3).transform;
        Fill(game, canvas);

        // The hero object is tagged Player. Its mesh, bang and holdSign children are created
        // before Character is added.
        GameObject player = Obj("Character");
        player.tag = "Player";
        Obj("mesh", player);
        // Three inactive sprite children named 0 to 2.
        Children(Obj("bang", player), 3, false, typeof(SpriteRenderer));
        GameObject holdSign = Obj("holdSign", player, active: false);
        // The shot line has five segments named 0 to 4, each with five children; only the fifth
        // child of each, index 4, gets a MeshRenderer.
        GameObject shotLine = Obj("shotLine", holdSign);
        for (int i = 0; i < 5; i++)
        {
            GameObject segment = Children(Obj(i.ToString(), shotLine), 5);
            segment.transform.GetChild(4).gameObject.AddComponent<MeshRenderer>();
        }
        Character character = player.AddComponent<Character>();
        // One rig, made a prefab because it has no parent, serves as the model for every name in
        // Parameters.names.
        Transform rig = Rig("character");
        character.charModels = Many(Parameters.names.Length, i => rig);
        // Four life icons on the HUD, each with its own Animation.
        character.lifeIcon = Many(4, i => Obj("life" + i, hud));
        foreach (GameObject icon in character.lifeIcon) icon.AddComponent<Animation>();
        // Particle effects come as parents whose children hold the ParticleSystems. Explosion has
        // two, the others one, while boxCrash is itself the ParticleSystem.
        character.explosion = Children(Obj("explosion"), 2, typeof(ParticleSystem)).transform;
        character.sparks = Children(Obj("sparks"), 1, typeof(ParticleSystem)).transform;
        character.rocks = Children(Obj("rocks"), 1, typeof(ParticleSystem)).transform;
        character.cactusCrash = Children(Obj("cactusCrash"), 1, typeof(ParticleSystem)).transform;
        character.boxCrash = Add<ParticleSystem>("boxCrash").transform;
        // horse and animator stay null; every other unset field gets a blank.
        Fill(character, canvas, "horse", "animator");

        Level level = Add<Level>("Level");
        Modules(level);
        // Two materials per ground type, for example sand0 and sand1.
        Material[] Grounds(string name) { return Many(2, i => Asset<Material>(name + i)); }
        level.sandGrounds = Grounds("sand");
        level.redGrounds = Grounds("red");
        level.earthGrounds = Grounds("earth");
        level.grassGrounds = Grounds("grass");
        level.nightSandGrounds = Grounds("nightSand");
        GameObject mainCamera = Obj("Main Camera");
        level.mainCamera = mainCamera.AddComponent<Camera>();
        mainCamera.AddComponent<Animation>();
        level.mainLight = Add<Light>("Directional Light");
        // Six inactive Image children, 0 to 5, under an animated box on the HUD.
        GameObject boxKarma = Children(Obj("boxKarma", hud), 6, false, typeof(Image));
        boxKarma.AddComponent<Animation>();
        level.boxKarma = boxKarma.transform;
        // Two MeshRenderer children under one Animation.
        GameObject connector = Children(Obj("levelConnector"), 2, typeof(MeshRenderer));
        connector.AddComponent<Animation>();
        level.levelConnector = connector.transform;
        level.bloodSplash = Children(Obj("bloodSplash"), 1, typeof(ParticleSystem)).transform;
        level.bloodSpillPrefab = Obj("bloodSpill", active: false).transform;
        level.moneyCounter = Add<Text>("moneyCounter", canvas);
        // These six fields stay null; only Level's remaining unset fields get blanks.
        Fill(level, canvas, "levelGate", "lastModule", "goldChest", "gift", "lastPurchaseTrigger", "currentInterior");

        MainUI ui = Add<MainUI>("MainUI", canvas);
        ui.panelHUD = hud;
        ui.panelQuests = panelQuests;
        ui.panelStats = game.panelStats;
        // The menu panel starts active, unlike the HUD.
        ui.panelMenu = Obj("panelMenu", canvas);
        ui.menuButtons = Obj("menuButtons", ui.panelMenu);
        ui.characterButton = Obj("characterButton", ui.panelMenu);
        ui.serviceButtons = Obj("serviceButtons", ui.panelMenu, active: false);
        ui.btAuthenticate = Obj("btAuthenticate", ui.panelMenu);
        ui.attackButton = Obj("attackButton", hud, active: false);
        ui.panelSettings = Obj("panelSettings", canvas);
        ui.panelSettings.AddComponent<Animation>();
        GameObject settings = Obj("settingsWindow", ui.panelSettings, active: false);
        // Each settings toggle has two children, named 0 and 1.
        ui.btAudio = Children(Obj("btAudio", settings), 2).transform;
        ui.btBlood = Children(Obj("btBlood", settings), 2).transform;
        ui.btShadows = Children(Obj("btShadows", settings), 2).transform;
        ui.btNotifications = Children(Obj("btNotifications", settings), 2).transform;
        ui.btControls = Children(Obj("btControls", settings), 2).transform;
        ui.panelWanted = Obj("panelWanted", canvas, active: false);
        ui.panelWanted.AddComponent<Animation>();
        // Each name is both a MainUI field and the object's name. GetField returns null for a name
        // MainUI lacks, and the SetValue call then throws.
        foreach (string window in new[] { "panelExit", "windowTutorialGift", "windowTutorial01", "windowTutorial02", "windowTutorial03", "windowStation", "secondChanceConfirmation" })
            typeof(MainUI).GetField(window).SetValue(ui, Obj(window, canvas, active: false));
        ui.comboMeter = Obj("comboMeter", hud);
        ui.comboMeter.AddComponent<Text>();
        ui.comboMeter.AddComponent<Animation>();
        ui.giftReward = Obj("giftReward", hud);
        ui.giftReward.AddComponent<Animation>();
        ui.giftRewardText = Add<Text>("giftRewardText", ui.giftReward.transform);
        ui.papers = Obj("papers", canvas).transform;
        ui.papers.gameObject.AddComponent<Animation>();
        ui.replayButton = Obj("replayButton", gameOver);
        ui.questsButton = Obj("questsButton", gameOver);
        Fill(ui, canvas);
        // Set after Fill(game, canvas) has run, so this object replaces whatever blank Fill put
        // there.
        game.bgMenus = Obj("bgMenus", canvas);

        Stats stats = Add<Stats>("Stats");
        // Stats and Level share one money counter text.
        stats.moneyCounter = level.moneyCounter;
        stats.moneyBox = Obj("moneyBox", canvas);
        stats.moneyBox.AddComponent<Animation>();
        // One mugshot and one color mugshot per character name.
        stats.characterMugshots = Many(Parameters.names.Length, i => Asset<Sprite>("mugshot" + i));
        stats.characterColorMugshots = Many(Parameters.names.Length, i => Asset<Sprite>("colorMugshot" + i));
        // Stats blanks go under panelStats rather than the canvas.
        Fill(stats, game.panelStats.transform);

        Missions missions = Add<Missions>("Missions");
        // Three animated reward texts under panelQuests.
        missions.questRewardValue = Many(3, i => Add<Text>("questReward" + i, panelQuests.transform));
        foreach (Text reward in missions.questRewardValue) reward.gameObject.AddComponent<Animation>();
        Fill(missions, panelQuests.transform);

        // Added to the object built at the start, whose first child is panelPurchase; lastTrigger
        // stays null.
        InGamePurchaser store = purchaser.AddComponent<InGamePurchaser>();
        Fill(store, panelPurchase.transform, "lastTrigger");
        Add<IAPmanager>("IAPmanager");
        Wanted wanted = Add<Wanted>("Wanted");
        Fill(wanted, ui.panelWanted.transform, "beard", "suspenders");
        // scrape gets its object from the Fill call just above, so it exists to be disabled here.
        wanted.scrape.enabled = false;
        GameObject eagle = Obj("Eagle");
        // The eagle's mesh renderer starts disabled.
        Obj("mesh", eagle).AddComponent<MeshRenderer>().enabled = false;
        eagle.AddComponent<Eagle>();
        Tutorial tutorial = Add<Tutorial>("Tutorial");
        // nextArrow stays null.
        Fill(tutorial, canvas, "nextArrow");
    }

    static btShowVideo VideoButton(GameObject parent, string name)
    {
        // A video button: an Image, a Button and a child named label. The btShowVideo is returned
        // so the caller sets which reward it pays.
        GameObject button = Obj(name, parent);
        button.AddComponent<Image>();
        button.AddComponent<Button>();
        Obj("label", button);
        return button.AddComponent<btShowVideo>();
    }

    static void Pool()
    {
        GameObject go = Obj("ObjectPool");
        // The container children for pooled objects exist before ObjectPool is added.
        foreach (string container in new[] { "crap", "cactus", "blood", "civilian", "loot", "tile", "rock" }) Obj(container, go);
        ObjectPool pool = go.AddComponent<ObjectPool>();
        // The enemy is a Person prefab with an Enemy component, and its toilet controller is an
        // asset of its own.
        pool.enemy = Person("enemy", "Enemy").AddComponent<Enemy>().transform;
        pool.enemy.GetComponent<Enemy>().toiletAnimatorController = Asset<RuntimeAnimatorController>("toilet");
        // The bankers array holds a single banker civilian.
        pool.civilian = Civilian("civilian", false);
        pool.bankers = new[] { Civilian("banker", true) };
        // Rig with no parent makes each mesh a prefab. Civilians get two, man and woman; the other
        // kinds get one.
        pool.banditMesh = new[] { Rig("bandit") };
        pool.duellerMesh = new[] { Rig("dueller") };
        pool.policeMesh = new[] { Rig("police") };
        pool.civilianMesh = new[] { Rig("man"), Rig("woman") };
        pool.horseMesh = Many(3, i => Prefab(Obj("horse" + i)));
        pool.bullet = Prefab(Obj("bullet")).transform;
        // Loot props have no parts, so nothing under them is animated.
        pool.loot = new[] { Prop("smallSack", "Loot", 0), Prop("moneyBag", "Loot", 0), Prop("goldPiece", "Loot", 0) };
        pool.box = Prop("box", "Box", 2);
        pool.pumpkin = Prop("pumpkin", "Pumpkin", 2);
        pool.gravestone = Prop("gravestone", "Gravestone", 2);
        pool.cactus = Prop("cactus", "Cactus", 4);
        pool.tnt = Prop("tnt", "Bomb", 3);
        pool.rock = Prop("rock", "Rock", 0);
        pool.deadTree = Prop("deadTree", "HardProp", 0);
        // The extra types go on the prop's root object, for example Piano and Toilet.
        pool.well = Prop("well", "HardProp", 0, typeof(Animator));
        pool.piano = Prop("piano", "Piano", 1, typeof(Piano));
        pool.toilet = Prop("toilet", "Toilet", 1, typeof(Animator), typeof(Toilet));
        pool.goldNugget = Prop("goldNugget", "GoldNugget", 4, typeof(GoldNugget));
        // The gold chest keeps Unity's Untagged tag.
        pool.goldChest = Prop("goldChest", "Untagged", 1, typeof(GoldChest));
        Transform bearTrap = Prop("bearTrap", "BearTrap", 1, typeof(Trap));
        // The bear trap and the two animals are told their kind by a flag on their component.
        bearTrap.GetComponent<Trap>().bearTrap = true;
        pool.traps = new[] { bearTrap };
        Transform chicken = Prop("chicken", "Animal", 1, typeof(Animal));
        chicken.GetComponent<Animal>().chicken = true;
        Transform coyote = Prop("coyote", "Animal", 1, typeof(Animal));
        coyote.GetComponent<Animal>().coyote = true;
        pool.animals = new[] { chicken, coyote };
        pool.shit = Prefab(Obj("shit")).transform;
        pool.bloodSpill = Prefab(Obj("bloodSpill")).transform;
        pool.bloodDrops = Prefab(Obj("bloodDrops")).transform;
        pool.bloodPool = Prefab(Obj("bloodPool")).transform;
        // Fill's blanks go under the pool object.
        Fill(pool, go.transform);
    }

    /// <summary>
    /// A prop prefab with its tag and parts; part 0 carries an Animator, which the breakable
    /// props, animals, traps and chests play, and parts past 0 start hidden.
    /// </summary>
    static Transform Prop(string name, string tag, int parts, params Type[] components)
    {
        GameObject prop = Obj(name);
        prop.tag = tag;
        for (int i = 0; i < parts; i++)
        {
            // Part 0 is active and gets an Animator plus a model child with its own Animator; the
            // rest are plain and inactive. For example, cactus with 4 parts has part 0 shown and
            // parts 1 to 3 hidden.
            GameObject part = Obj(i.ToString(), prop, active: i == 0);
            if (i == 0)
            {
                part.AddComponent<Animator>();
                Obj("model", part).AddComponent<Animator>();
            }
        }
        foreach (Type t in components) Add(prop, t);
        return Prefab(prop).transform;
    }

    /// <summary>Enemy and civilian bodies: mesh (facing the player), bang sprites, alert sign.</summary>
    static GameObject Person(string name, string tag)
    {
        GameObject person = Obj(name);
        person.tag = tag;
        // The mesh is turned 180 degrees about the y axis.
        Obj("mesh", person).transform.eulerAngles = new Vector3(0, 180, 0);
        Children(Obj("bang", person), 3, false, typeof(SpriteRenderer));
        // alertSign starts inactive; its two sprite children are active under it.
        Children(Obj("alertSign", person, active: false), 2, typeof(SpriteRenderer));
        Engine.MakePrefab(person);
        return person;
    }

    static Transform Civilian(string name, bool banker)
    {
        GameObject person = Person(name, "Civilian");
        Civilian civilian = person.AddComponent<Civilian>();
        civilian.banker = banker;
        // Three controllers; the third also serves as the toilet controller of the disabled Enemy.
        civilian.animatorController = Many(3, i => Asset<RuntimeAnimatorController>("civilian" + i));
        Enemy enemy = person.AddComponent<Enemy>();
        // The civilian carries an Enemy component too, but disabled.
        enemy.enabled = false;
        enemy.toiletAnimatorController = civilian.animatorController[2];
        return person.transform;
    }

    static void Modules(Level level)
    {
        SpawnObjects enemy = SpawnObjects.enemy;
        // Each spawn is (what, x, z) on the module grid; layoutA has four entries and layoutB six.
        var layoutA = new[] { (enemy, 0, 7), (enemy, -2, 10), (SpawnObjects.box, 2, 5), (SpawnObjects.civilian, -1, 3) };
        var layoutB = new[] { (enemy, 1, 8), (enemy, -1, 10), (SpawnObjects.civilian, 1, 3), (SpawnObjects.tnt, -1, 6), (SpawnObjects.toilet, 2, 9), (SpawnObjects.cactus, -2, 4) };
        Transform[] Theme(string theme, string next, params (SpawnObjects, int, int)[] extra)
        {
            // Module A gets the poster plus layoutA and the theme's extra spawns; module B gets
            // only layoutB.
            return new[] { Module(theme + "A", next, false, false, Poster, Join(layoutA, extra)), Module(theme + "B", next, false, false, layoutB) };
        }
        // next names the themes the last tile leads to; for example, canyon modules lead to canyon
        // or mine.
        level.cityModules = Theme("city", "city desert");
        // Mine's A module adds a gold nugget at (2, 2), so that tile is left out of its walkable
        // tiles.
        level.mineModules = Theme("mine", "mine desert", (SpawnObjects.goldNugget, 2, 2));
        // Desert's trap at (1, 2) does not block, so that tile stays walkable.
        level.desertModules = Theme("desert", "desert canyon city", (SpawnObjects.trap, 1, 2));
        level.canyonModules = Theme("canyon", "canyon mine", (SpawnObjects.rock, 2, 8));
        level.ranchModules = Theme("ranch", "ranch city", (SpawnObjects.animal, 1, 9));
        level.cemeteryModules = Theme("cemetery", "city", (SpawnObjects.gravestone, 1, 2), (SpawnObjects.pumpkin, 2, 2));
        // Four duel modules, each with one enemy at (0, 8) and marked as a duel.
        level.duelModules = Many(4, i => Module("duel" + i, "city desert", false, true, (enemy, 0, 8)));
        // Station modules keep their gate open.
        level.checkpointModules = Many(2, i => Module("station" + i, "city desert", true, false, Station));
        level.bankModules = new[] { Module("bank", "city", true, false, BankGift, (SpawnObjects.goldChest, 2, 6)) };
        // Tutorial modules have an empty next, so their last tile sets no theme flag.
        level.tutorialModules = new[]
        {
            Module("tutorial0", "", false, false, TutorialGift),
            Module("tutorial1", "", false, false, TutorialTargets),
            Module("tutorial2", "", false, false, (enemy, 0, 7)),
            Module("tutorial3", "", true, false, (SpawnObjects.toilet, 1, 5))
        };
    }

    static (SpawnObjects, int, int)[] Join((SpawnObjects, int, int)[] a, (SpawnObjects, int, int)[] b)
    {
        // Copies a, then b, into one new array; neither input changes.
        var all = new (SpawnObjects, int, int)[a.Length + b.Length];
        a.CopyTo(all, 0);
        b.CopyTo(all, a.Length);
        return all;
    }

    static Transform Module(string name, string next, bool keepOpen, bool duel, params (SpawnObjects what, int x, int z)[] spawns)
    {
        return Module(name, next, keepOpen, duel, null, spawns);
    }

    /// <summary>
    /// A level module: gate (label, open, closed), walkable tiles from x -2..2 and z 1..11, first
    /// tile at the origin, last tile at z 12 leading to the themes named in next, the gate
    /// controller, and spawn points. Tiles under what blocks them are left out of the free tiles.
    /// </summary>
    static Transform Module(string name, string next, bool keepOpen, bool duel, Func<GameObject, (int, int)[]> build, params (SpawnObjects what, int x, int z)[] spawns)
    {
        GameObject root = Obj(name);
        GameObject gate = Obj("gate", root, 0, 12);
        Obj("label", gate).AddComponent<TextMesh>();
        Obj("open", gate, active: false);
        Obj("closed", gate);
        (int, int)[] blocked = build == null ? new (int, int)[0] : build(root);
        GameObject tiles = Obj("tiles", root);
        // The 5 by 11 grid gives 55 candidate tiles.
        for (int x = -2; x <= 2; x++)
            for (int z = 1; z <= 11; z++)
            {
                bool free = Array.IndexOf(blocked, (x, z)) < 0;
                foreach (var s in spawns)
                    if (s.x == x && s.z == z && s.what != SpawnObjects.trap && s.what != SpawnObjects.loot && s.what != SpawnObjects.animal) free = false;
                if (free) Obj("tile", tiles, x, z);
            }
        tiles.AddComponent<ModuleTilesManager>();
        // first sits at the module's origin, and last shares the gate's position at (0, 12).
        Obj("first", root).AddComponent<TileStatus>().firstTile = true;
        TileStatus last = Obj("last", root, 0, 12).AddComponent<TileStatus>();
        last.lastTile = true;
        // Each word of next must be a TileStatus field. 'desert canyon city' sets three flags; an
        // empty next sets none.
        foreach (string theme in next.Split(' ', StringSplitOptions.RemoveEmptyEntries))
            typeof(TileStatus).GetField(theme).SetValue(last, true);
        GateController gateController = Obj("gateController", root).AddComponent<GateController>();
        gateController.keepOpen = keepOpen;
        gateController.isDuel = duel;
        gateController.gate = gate.transform;
        // One spawn object per entry, whether it blocks its tile or not.
        foreach (var s in spawns) Obj("spawn", root, s.x, s.z).AddComponent<Spawn>().ObjectToSpawn = s.what;
        // The whole module is made a prefab, and its root transform is returned.
        return Prefab(root).transform;
    }

    // A wanted poster on a tile: stepping on it tears the paper down and opens the papers.
    static (int, int)[] Poster(GameObject root)
    {
        // The poster stands on (-2, 1) and blocks nothing, so that tile stays walkable.
        GameObject poster = Obj("poster", root, -2, 1);
        Obj("paper", poster);
        poster.AddComponent<PosterTrigger>();
        return new (int, int)[0];
    }

    static PurchaseTrigger Slot(GameObject parent, float x, float z)
    {
        // A purchase slot: an item child with a SpriteRenderer, and the PurchaseTrigger on the
        // slot itself.
        GameObject slot = Obj("slot", parent, x, z);
        Obj("item", slot).AddComponent<SpriteRenderer>();
        return slot.AddComponent<PurchaseTrigger>();
    }

    // A station: a shotgun, the sight, a horse, and a character shown by a random demo character.
    static (int, int)[] Station(GameObject root)
    {
        // Shotgun at (2, 3) as weapon type 1, sight upgrade 2 at (2, 6) and horse at (-2, 3); none
        // of these block their tile.
        PurchaseTrigger shotgun = Slot(root, 2, 3);
        shotgun.weapon = true;
        shotgun.weaponType = 1;
        PurchaseTrigger sight = Slot(root, 2, 6);
        sight.upgrade = true;
        sight.upgradeNumber = 2;
        PurchaseTrigger horse = Slot(root, -2, 3);
        horse.horse = true;
        // Builds a character tagged Civilian whose DemoChar component animates its model child,
        // with a character slot one unit before it.
        Transform DemoChar(int number, Transform parent)
        {
            GameObject demo = Obj("demoChar" + number, parent);
            demo.tag = "Civilian";
            demo.AddComponent<DemoChar>().anim = Obj("model", demo).AddComponent<Animator>();
            PurchaseTrigger character = Slot(demo, 0, -1);
            character.character = true;
            character.characterNumber = number;
            return demo.transform;
        }
        GameObject random = Obj("randomDemoChar", root, -2, 7);
        RandomDemoChar randomDemo = random.AddComponent<RandomDemoChar>();
        // Characters 6 and 12 are built without a parent and made prefabs for RandomDemoChar;
        // character 3 sits under it in the module.
        randomDemo.demoChars = new[] { Prefab(DemoChar(6, null)), Prefab(DemoChar(12, null)) };
        DemoChar(3, random.transform);
        // Only the random demo character's tile, (-2, 7), is blocked.
        return new[] { (-2, 7) };
    }

    static (int, int)[] BankGift(GameObject root)
    {
        // The gift sits at (0, 6), with its trigger two units nearer at module z 4 and a timer
        // text.
        GameObject gift = Obj("gift", root, 0, 6);
        Obj("mesh", gift).AddComponent<Animator>();
        Obj("trigger", gift, 0, -2);
        Obj("timer", gift).AddComponent<TextMesh>();
        gift.AddComponent<Gift>();
        return new (int, int)[0];
    }

    // The tutorial gift (the revolver) and two arrows, the second opening the gates.
    static (int, int)[] TutorialGift(GameObject root)
    {
        // The stand holds a slot at (0, 3) with its weapon flag set.
        Slot(Obj("giftStand", root), 0, 3).weapon = true;
        // arrow2 is created first, inactive at z 8, so that arrow1 at z 5 can point to it.
        TutorialArrow second = Obj("arrow2", root, 0, 8, false).AddComponent<TutorialArrow>();
        second.lastArrow = true;
        second.openLevelGates = true;
        Obj("arrow1", root, 0, 5).AddComponent<TutorialArrow>().nextArrow = second.gameObject;
        return new (int, int)[0];
    }

    static (int, int)[] TutorialTargets(GameObject root)
    {
        foreach (int z in new[] { 6, 9 })
        {
            GameObject target = Obj("target", root, 0, z);
            target.tag = "Target";
            Obj("model", target).AddComponent<Animator>();
            Obj("stand", target);
            target.AddComponent<TutorialTarget>();
        }
        // Both target tiles, (0, 6) and (0, 9), are left out of the walkable ones.
        return new[] { (0, 6), (0, 9) };
    }

    /// <summary>Character select ("firstChar" and the character shop): random + 32 slots.</summary>
    static void Characters()
    {
        Transform canvas = ShopScene();
        Add<Audio>("Audio");
        GameObject grid = Obj("grid", canvas);
        // 33 children named 0 to 32, each with an inactive check; child 0 becomes the random
        // button.
        for (int i = 0; i <= 32; i++) Obj("check", Obj(i.ToString(), grid), active: false);
        GameObject models = Obj("characterModels", canvas);
        // Thirty-two rigs, each given a parent so none becomes a prefab, and all start inactive.
        for (int i = 0; i < 32; i++) Rig("model" + i, models.transform).gameObject.SetActive(false);
        SelectCharacter select = grid.AddComponent<SelectCharacter>();
        select.characterModels = models.transform;
        select.randomButton = grid.transform.GetChild(0);
        Fill(select, canvas);
        ShopBank(canvas);
        Fill(Add<PurchaseChar>("btPurchase", canvas), canvas);
        Add<SetCharacter>("btChoose", canvas);
        Fill(Add<Outfit>("outfitPanel", canvas), canvas);
        Fill(Add<stSound>("btSound", canvas), canvas);
        Add<BackScene>("BackScene");
    }

    /// <summary>What every shop scene opens with: the canvas, the scene log and the store.</summary>
    static Transform ShopScene()
    {
        Transform canvas = Obj("Canvas").transform;
        Obj("LogScene").AddComponent<LogScene>();
        Add<IAPmanager>("IAPmanager");
        return canvas;
    }

    /// <summary>The shop wallet: a text child, an animation and a sound.</summary>
    static void ShopBank(Transform canvas)
    {
        GameObject bank = Obj("Bank", canvas);
        // The wallet's text is a child named money.
        Add<Text>("money", bank.transform);
        bank.AddComponent<Animation>();
        bank.AddComponent<AudioSource>();
        bank.AddComponent<Bank>();
    }

    static void WeaponsShop()
    {
        Transform canvas = ShopScene();
        ShopBank(canvas);
        GameObject meshes = Obj("weaponMeshes", canvas);
        // Four groups, each with an AudioSource and six mesh entries; each entry has three
        // inactive children.
        for (int g = 0; g < 4; g++)
        {
            GameObject group = Obj(g.ToString(), meshes);
            group.AddComponent<AudioSource>();
            for (int m = 0; m < 6; m++)
            {
                Children(Obj(m.ToString(), group), 3, false);
            }
        }
        GameObject row = Obj("upgradesRow", canvas);
        // Five upgrade slots of four children each, every slot with an Image.
        for (int i = 0; i < 5; i++) Children(Obj(i.ToString(), row), 4).AddComponent<Image>();
        // upgradeInfo has five children and sits inside an upgradeWindow that starts inactive.
        GameObject info = Children(Obj("upgradeInfo", Obj("upgradeWindow", canvas, active: false)), 5);
        GameObject[] pages = Many(4, i => Obj("page" + i, canvas));
        foreach (GameObject page in pages)
            for (int j = 0; j < 6; j++) Children(Obj(j.ToString(), page), 2).AddComponent<Image>();
        WeaponsMenu menu = Add<WeaponsMenu>("WeaponsMenu", canvas);
        menu.weaponMeshes = meshes.transform;
        menu.upgradesRow = row.transform;
        menu.upgradeInfo = info.transform;
        menu.pages = pages;
        menu.categories = Many(4, i => Obj("category" + i, canvas));
        foreach (GameObject category in menu.categories) category.AddComponent<Image>();
        Fill(menu, canvas);
        Add<BackScene>("BackScene");
    }

    static void DealsShop()
    {
        Transform canvas = ShopScene();
        GameObject offers = Obj("Deals", canvas);
        // Offer counts per type: one per character name, then 6, 6, 6 and 4. Every offer object
        // starts inactive.
        int[] products = { Parameters.names.Length, 6, 6, 6, 4 };
        for (int t = 0; t < products.Length; t++)
        {
            GameObject type = Obj(t.ToString(), offers);
            for (int n = 0; n < products[t]; n++) Obj(n.ToString(), type, active: false);
        }
        Fill(offers.AddComponent<Deals>(), canvas);
        Add<BackScene>("BackScene");
    }

    static void Bundles()
    {
        ShopScene();
        // Only the shop basics and a BackScene set to return to weapons.
        Add<BackScene>("BackScene").sceneName = "weapons";
    }

    static void RatingGift()
    {
        Obj("LogScene").AddComponent<LogScene>();
        Text question = Add<Text>("question", Obj("Canvas").transform);
        // The question text is set here, with a TranslateText beside it; this scene gets no
        // IAPmanager.
        question.text = "Can you please rate the game in the store?";
        question.gameObject.AddComponent<TranslateText>();
        Add<BackScene>("BackScene");
    }
}
