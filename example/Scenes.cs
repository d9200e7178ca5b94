/*
 * Register maps three scene names to builder methods in Host.Scenes. Each builder creates its
 * scene from new GameObjects through small helpers: Obj makes, parents, places and activates an
 * object, and Place, Camera, UIText, UIImage, Box and Particles build on it. Gameplay first makes
 * the shared UI, the cameras and a container of position markers. It then builds a car set per
 * level, the dusty place, two service stations, ten pickup-and-drop levels and a passengers level,
 * and hands the same arrays to every script that reads them. Index i of the cars, renderers,
 * materials, arrows and pick and drop points always belongs to the same level.
 */
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Builds the game's three scenes in code, from blank placeholders, with every field that a script
/// reads filled as a saved scene would have it.
/// </summary>
public static class Scenes
{
    const int LevelCount = 10;

    public static void Register()
    {
        // Keys are the scene names as they stand, "IXDEVEL_Gamepaly" included; Program loads the
        // main menu by the first of them.
        Host.Scenes["IXDEVEL_MainMenu"] = MainMenu;
        Host.Scenes["IXDEVEL_LevelSelection"] = LevelSelection;
        Host.Scenes["IXDEVEL_Gamepaly"] = Gameplay;
    }

    static void MainMenu()
    {
        Sound();
        Obj("MainMenuManager").AddComponent<IXDEVEL_MainMenuManager>().mainMenuPanel = Obj("MainMenuPanel");
    }

    static void LevelSelection()
    {
        Sound();
        IXDEVEL_LevelSelectionManager manager = Obj("LevelSelectionManager").AddComponent<IXDEVEL_LevelSelectionManager>();
        manager.lockImages = new GameObject[LevelCount];
        manager.levelSlidesButtons = new Button[LevelCount];
        // Level n, from 1 to 10, gets a button "Level{n}Button" with a child lock "Level{n}Lock",
        // both stored at index n − 1, so lockImages[i] belongs to levelSlidesButtons[i].
        for (int i = 0; i < LevelCount; i++)
        {
            GameObject button = Obj("Level" + (i + 1) + "Button");
            manager.levelSlidesButtons[i] = button.AddComponent<Button>();
            manager.lockImages[i] = Obj("Level" + (i + 1) + "Lock", parent: button);
        }
        // The loading screen starts active, as Obj's default.
        manager.loadingScreen = Obj("LoadingScreen");
    }

    static void Gameplay()
    {
        // The passengers mode's parking spots are shared by all levels, so they move the car of
        // the level being played.
        int playedLevel = PlayerPrefs.GetInt("CurrentLevelNumber");
        Sound();
        GameObject controls = Obj("GamePlayControls");
        // The controls object carries a Canvas, which Describe reports only when it is disabled.
        controls.AddComponent<Canvas>();
        Text cash = UIText("CashText");
        Text timer = UIText("TimerText");
        // Panels start inactive and carry their texts as children.
        GameObject objective = Obj("ObjectiveDialogue", active: false);
        Text objectiveText = UIText("ObjectiveText", "Drive to the marked spot", objective);
        GameObject pause = Obj("PausePanel", active: false);
        GameObject fail = Obj("LevelFailPanel", active: false);
        GameObject complete = Obj("LevelCompletePanel", active: false);
        GameObject tutorial = Obj("TutorialPanel", active: false);
        Text tutorialText = UIText("TutorialText", "", tutorial);
        GameObject tips = Obj("TipsPanel");
        GameObject fade = Obj("FadeImage", active: false);
        GameObject billPanel = Obj("BillPanel", active: false);
        Text billText = UIText("BillText", "Pay 500 $ for a wash?", billPanel);
        GameObject popUp = Obj("SpecialPopUp", active: false);
        UIText("SpecialPopUpText", "Your car is clean. Go on with the stops?", popUp);
        GameObject stationTextBox = Obj("ServiceStationTextBox", active: false);
        // Two empty texts inside the station text box; gameplay receives them as
        // ServiceStationText.
        Text[] stationTexts = { UIText("StationText0", "", stationTextBox), UIText("StationText1", "", stationTextBox) };
        GameObject stationDot = Obj("ServiceStationDot");
        // The station dot's map marker starts off.
        stationDot.AddComponent<MapMarker>().isActive = false;
        // Of the four cameras only the car camera is active and tagged MainCamera; the pick, bill
        // and shop cameras start inactive.
        GameObject rccCamera = Camera("RCCCamera", true);
        rccCamera.tag = "MainCamera";
        GameObject pickCamera = Camera("PickCamera", false);
        GameObject billCamera = Camera("BillCamera", false);
        GameObject shopCamera = Camera("ServiceShopCamera", false);
        // Every Place call below puts its marker under this object.
        GameObject places = Obj("Places", active: false);

        IXDEVEL_Gameplay gameplay = Obj("Gameplay").AddComponent<IXDEVEL_Gameplay>();
        MapCanvasController map = Obj("MapCanvas").AddComponent<MapCanvasController>();

        GameObject[] cars = new GameObject[LevelCount];
        GameObject[] dummies = new GameObject[LevelCount];
        MeshRenderer[] carRenderers = new MeshRenderer[LevelCount];
        MeshRenderer[] dummyRenderers = new MeshRenderer[LevelCount];
        IXDEVEL_ArrowDirection[] arrows = new IXDEVEL_ArrowDirection[LevelCount];
        Shader[] shaders = new Shader[LevelCount];
        Texture[] cleanTextures = new Texture[LevelCount];
        Texture[] dustyTextures = new Texture[LevelCount];
        Material[] cleanMaterials = new Material[LevelCount];
        Material[] dirtyMaterials = new Material[LevelCount];
        // Each level gets a shader, a clean and a dusty texture, and a clean and a dirty material
        // on that shader; Car3, for example, starts on "Car3Clean" with "Car3CleanTexture".
        for (int i = 0; i < LevelCount; i++)
        {
            shaders[i] = new Shader { name = "Car" + i + "Shader" };
            cleanTextures[i] = new Texture { name = "Car" + i + "CleanTexture" };
            dustyTextures[i] = new Texture { name = "Car" + i + "DustyTexture" };
            cleanMaterials[i] = new Material(shaders[i]) { name = "Car" + i + "Clean", mainTexture = cleanTextures[i] };
            dirtyMaterials[i] = new Material(shaders[i]) { name = "Car" + i + "Dirty", mainTexture = dustyTextures[i] };
            // Cars start inactive and tagged Player, with a solid 2 by 2 by 4 box collider and a
            // Rigidbody.
            cars[i] = Obj("Car" + i, active: false);
            cars[i].tag = "Player";
            Box(cars[i], new Vector3(2, 2, 4), false);
            cars[i].AddComponent<Rigidbody>();
            cars[i].AddComponent<RCC_CarControllerV3>();
            carRenderers[i] = cars[i].AddComponent<MeshRenderer>();
            carRenderers[i].material = cleanMaterials[i];
            // The arrow is a child of its car at (0, 3, 0) and looks at a marker 40 units along z.
            arrows[i] = Obj("Arrow" + i, new Vector3(0, 3, 0), cars[i]).AddComponent<IXDEVEL_ArrowDirection>();
            arrows[i].lookAtGameObject = Place(places, "ArrowTarget" + i, new Vector3(0, 0, 40));
            dummies[i] = Obj("DummyCar" + i, active: false);
            // Dummy cars get only a renderer; its material is left unset here.
            dummyRenderers[i] = dummies[i].AddComponent<MeshRenderer>();
        }
        // Pick and drop scripts take the arrows as transforms, handlers and gameplay as scripts;
        // both arrays share indexes.
        Transform[] arrowTransforms = arrows.Select(a => a.transform).ToArray();

        // Ten places for the pickup and the drop, shared by the levels' points.
        Transform[] pickUps = new Transform[10], civilianSpawns = new Transform[10], walkTargets = new Transform[10];
        // Place k lies 30·k along x: for k = 2 the pickup is (60, 0, 40), the civilian spawn (60,
        // 0, 48), the walk target (60, 0, 41), the pick camera (60, 6, 30) and the drop (60, 0,
        // −40).
        Transform[] pickCameras = new Transform[10], drops = new Transform[10];
        GameObject[] pickMarkers = new GameObject[10], dropMarkers = new GameObject[10];
        for (int k = 0; k < 10; k++)
        {
            pickUps[k] = Place(places, "PickupLocation" + k, new Vector3(30 * k, 0, 40));
            civilianSpawns[k] = Place(places, "CivilianSpawn" + k, new Vector3(30 * k, 0, 48));
            walkTargets[k] = Place(places, "CivilianTarget" + k, new Vector3(30 * k, 0, 41));
            pickCameras[k] = Place(places, "PickCameraPosition" + k, new Vector3(30 * k, 6, 30));
            drops[k] = Place(places, "DropLocation" + k, new Vector3(30 * k, 0, -40));
            // Pickup and drop map markers start inactive.
            pickMarkers[k] = Obj("PickupMarker" + k, active: false);
            pickMarkers[k].AddComponent<MapMarker>();
            dropMarkers[k] = Obj("DropMarker" + k, active: false);
            dropMarkers[k].AddComponent<MapMarker>();
        }

        // Civilians walk from outside the pickup point into it, so their own collider reaches its trigger.
        Transform walkTarget = Place(places, "CivilianWalkTarget", default);
        GameObject[] civilians = new GameObject[10];
        IXDEVEL_AnimationController[] animations = new IXDEVEL_AnimationController[10];
        IXDEVEL_MoveTowardsTarget[] walkers = new IXDEVEL_MoveTowardsTarget[10];
        for (int k = 0; k < 10; k++)
        {
            civilians[k] = Obj("Civilian" + k, active: false);
            // Even indexes are tagged male and odd ones female: Civilian0 male, Civilian1 female.
            civilians[k].tag = k % 2 == 0 ? "Civilian Male" : "Civilian Female";
            Box(civilians[k], new Vector3(1, 2, 1), false);
            walkers[k] = civilians[k].AddComponent<IXDEVEL_MoveTowardsTarget>();
            // Each walker gets its own ten-slot array, every slot holding the same
            // CivilianWalkTarget at the origin.
            walkers[k].target = Enumerable.Repeat(walkTarget, 10).ToArray();
            animations[k] = civilians[k].AddComponent<IXDEVEL_AnimationController>();
            // The animation controller gets the civilian's own Animator, the one Describe reads
            // "Walk" from.
            animations[k].Anni = civilians[k].AddComponent<Animator>();
        }

        // The dusty place, with its pop-ups and dust.
        GameObject dusty = Obj("DustyPlace", new Vector3(0, 0, -100));
        // A 10 by 4 by 10 trigger rather than a solid box.
        Box(dusty, new Vector3(10, 4, 10), true);
        IXDEVEL_DsutyTextures dust = dusty.AddComponent<IXDEVEL_DsutyTextures>();
        IXDEVEL_PlayDustParticles particles = dusty.AddComponent<IXDEVEL_PlayDustParticles>();
        // One pop-up per level, each with a child text object that holds the message and an
        // Animator.
        dust.dirtPopUpScript = new IXDEVEL_SetPopDirtText[LevelCount];
        for (int i = 0; i < LevelCount; i++)
        {
            dust.dirtPopUpScript[i] = Obj("DirtPopUp" + i, parent: dusty).AddComponent<IXDEVEL_SetPopDirtText>();
            dust.dirtPopUpScript[i].floatingTextPrefabe = Obj("DirtText" + i, parent: dust.dirtPopUpScript[i].gameObject);
            dust.dirtPopUpScript[i].floatingTextPrefabe.AddComponent<Text>().text = "Your car got dusty: wash it at a service station";
            dust.dirtPopUpScript[i].floatingTextanimator = dust.dirtPopUpScript[i].floatingTextPrefabe.AddComponent<Animator>();
        }
        // These are the same array instances handed to the washes below, so a change made through
        // one script is seen by the other.
        dust.dustyTextures = dustyTextures;
        dust.vehicleShaders = shaders;
        dust.vehiclesRenderers = carRenderers;
        dust.dirtyMaterials = dirtyMaterials;
        dust.RCCCamera = rccCamera;
        // Four sets of ten particle systems, named Dust{n}_{i}: Dust2_7 is set 2, level 7.
        particles.dust1 = Particles(dusty, 1);
        particles.dust2 = Particles(dusty, 2);
        particles.dust3 = Particles(dusty, 3);
        particles.dust4 = Particles(dusty, 4);

        // Service stations; they come before the levels, whose stops save the parking number after
        // the stations have started.
        Transform[] carSpawns = new Transform[2], dummySpawns = new Transform[2], outside = new Transform[2];
        GameObject[] stations = new GameObject[2];
        IXDEVEL_CleanTextures[] washes = new IXDEVEL_CleanTextures[2];
        for (int s = 0; s < 2; s++)
        {
            // Station s stands at (−60, 0, 60·s); for s = 1 the car spawn is (−45, 0, 60), the
            // outside point (−40, 0, 60), and the dummy spawn is the station itself.
            Vector3 at = new Vector3(-60, 0, 60 * s);
            carSpawns[s] = Place(places, "StationCarSpawn" + s, at + new Vector3(15, 0, 0));
            outside[s] = Place(places, "StationOutside" + s, at + new Vector3(20, 0, 0));
            dummySpawns[s] = Place(places, "StationDummySpawn" + s, at);
            stations[s] = Obj("ServiceStation" + s, at);
            Box(stations[s], new Vector3(8, 4, 8), true);
            washes[s] = stations[s].AddComponent<IXDEVEL_CleanTextures>();
            stations[s].AddComponent<IXDEVEL_SetServicestationIndex>().serviceStationIndex = s;
            // The refill script's serviceShopScript is the station's own object.
            stations[s].AddComponent<IXDEVEL_GasRefillingStation>().serviceShopScript = stations[s];
        }
        // Both washes share the spawn arrays, cameras, bill panel, cash text and material arrays;
        // only the parking, marker, brushes, arm, showers, moveable part and shop camera position
        // belong to one station.
        for (int s = 0; s < 2; s++)
        {
            IXDEVEL_CleanTextures wash = washes[s];
            Vector3 at = stations[s].transform.position;
            wash.parkingPrefab = Obj("StationParking" + s, at, stations[s]);
            wash.specialPopUpBox = popUp;
            wash.mapmarker = Obj("StationMarker" + s, at, stations[s]);
            wash.mapmarker.AddComponent<MapMarker>();
            wash.gamePlayScript = gameplay;
            wash.dummyVehicles = dummies;
            wash.rccVehicles = cars;
            wash.rCCVehicleSpawnPositions = carSpawns;
            wash.dummyVehicleSpawnPositions = dummySpawns;
            // Two brushes, one arm with an Animator and two showers per station, all children
            // placed at the station.
            wash.brushesRotation = new[] { Obj("Brush" + s + "A", at, stations[s]), Obj("Brush" + s + "B", at, stations[s]) };
            foreach (GameObject brush in wash.brushesRotation)
            {
                // 180 degrees a second about y, so a 0.02-second frame turns a brush 3.6 degrees.
                brush.AddComponent<IXDEVEL_AutoMoveAndRotate>().rotateDegreesPerSecond = new Vector3(0, 180, 0);
            }
            wash.brusherAnimation = new[] { Obj("BrushArm" + s, at, stations[s]) };
            wash.brusherAnimation[0].AddComponent<Animator>();
            wash.showers = new[] { Obj("Shower" + s + "A", at, stations[s]), Obj("Shower" + s + "B", at, stations[s]) };
            wash.moveablePart = Obj("MoveablePart" + s, at, stations[s]);
            wash.moveablePart.AddComponent<Animator>();
            wash.RCCCamera = rccCamera;
            wash.serviceShopCam = shopCamera;
            wash.serviceShopCamPosition = Place(places, "ServiceShopCameraPosition" + s, at + new Vector3(0, 6, -10));
            wash.billPaymetCam = billCamera;
            wash.billConfirmationPanel = billPanel;
            wash.billConfiramtionText = billText;
            wash.cleanTextures = cleanTextures;
            wash.cleanMaterials = cleanMaterials;
            wash.dustyTextures = dustyTextures;
            wash.vehicleShaders = shaders;
            wash.vehiclesRenderers = carRenderers;
            wash.dummyVehiclesRenderers = dummyRenderers;
            wash.currentCash = cash;
        }

        // Ten levels of a pickup and a drop, then the passengers mode's parking spots.
        GameObject[] levels = new GameObject[LevelCount + 1];
        // Slots 0 to 9 hold the pickup-and-drop levels; slot 10 holds the passengers level.
        IXDEVEL_StopHandlerScript[] handlers = new IXDEVEL_StopHandlerScript[LevelCount + 1];
        GameObject[] pickPoints = new GameObject[LevelCount], dropPoints = new GameObject[LevelCount];
        // Three shared inactive meters: every pickup point uses the first, every drop point the
        // second, and the passenger spots the ring.
        Image pickMeter = UIImage("PickupMeter"), dropMeter = UIImage("DropMeter"), ring = UIImage("ParkingRing");
        for (int i = 0; i < LevelCount; i++)
        {
            // Level i + 1 starts inactive; its pickup and drop points carry the same names in
            // every level, so only the parent tells them apart.
            levels[i] = Obj("Level" + (i + 1), active: false);
            handlers[i] = levels[i].AddComponent<IXDEVEL_StopHandlerScript>();
            pickPoints[i] = Obj("PickupPoint", parent: levels[i], active: false);
            Box(pickPoints[i], new Vector3(6, 4, 6), true);
            IXDEVEL_Pick_Civilian_Point pick = pickPoints[i].AddComponent<IXDEVEL_Pick_Civilian_Point>();
            pickPoints[i].AddComponent<MapMarker>();
            pick.PickCamera = pickCamera;
            pick.moveCamera = rccCamera;
            pick.parentObject = levels[i];
            pick.gamePlayScript = gameplay;
            pick.fadeinout_image = fade;
            pick.mapmarker = pickMarkers;
            pick.pickUpLocations = pickUps;
            pick.civilianSpawnPoints = civilianSpawns;
            pick.targetTransform = walkTargets;
            pick.pickCameraPosition = pickCameras;
            pick.arrowDirection = arrowTransforms;
            // Level i's pickup and drop work on car i; the place arrays, civilians and arrows are
            // the shared ones.
            pick.currentVehicle = cars[i];
            // Every level's start marker sits at the origin; the drop reuses this same object.
            pick.CurrentVehicleSpawnPositionToPickPassenger = Place(places, "Level" + (i + 1) + "Start", default).gameObject;
            pick.civillian = civilians;
            pick.ac = animations;
            pick.mt = walkers;
            pick.Controls = controls;
            pick.parkingImage = pickMeter;

            dropPoints[i] = Obj("DropPoint", parent: levels[i], active: false);
            Box(dropPoints[i], new Vector3(6, 4, 6), true);
            IXDEVEL_Drop_paarking drop = dropPoints[i].AddComponent<IXDEVEL_Drop_paarking>();
            dropPoints[i].AddComponent<MapMarker>();
            drop.stopDustParticles = new[] { particles };
            drop.currentCash = cash;
            drop.parkingImage = dropMeter;
            drop.parentObject = levels[i];
            drop.gamePlayScript = gameplay;
            drop.mapmarker = dropMarkers;
            drop.dropLocations = drops;
            drop.arrowDirection = arrowTransforms;
            drop.currentVehicle = cars[i];
            drop.CurrentVehicleSpawnPositionForDrop = pick.CurrentVehicleSpawnPositionToPickPassenger;
            // The stops are listed pickup first and drop second, the same order as ObjectiveString
            // below.
            handlers[i].SequenceViseStops = new[] { pickPoints[i], dropPoints[i] };
        }
        levels[LevelCount] = Obj("PassengersLevel", active: false);
        handlers[LevelCount] = levels[LevelCount].AddComponent<IXDEVEL_StopHandlerScript>();
        handlers[LevelCount].SequenceViseStops = new GameObject[2];
        for (int k = 0; k < 2; k++)
        {
            // Spot k stands at (−150, 0, 30·k) under the passengers level, inactive; its respawn
            // marker is 20 units back along z, so spot 1 respawns the car at (−150, 0, 10).
            GameObject spot = Obj("ParkingSpot" + k, new Vector3(-150, 0, 30 * k), levels[LevelCount], false);
            Box(spot, new Vector3(6, 4, 6), true);
            IXDEVEL_DestinationScript destination = spot.AddComponent<IXDEVEL_DestinationScript>();
            destination.parking = ring;
            destination.cameraObject = rccCamera;
            // The spot serves as its own map marker.
            destination.mapmarker = spot;
            spot.AddComponent<MapMarker>();
            destination.ParentObject = levels[LevelCount];
            // Read once, when the scene is built: with CurrentLevelNumber unset GetInt gives 0, so
            // both spots use Car0; with 4 saved they use Car4.
            destination.currentVehicle = cars[playedLevel];
            destination.CurrentVehicleSpawnPosition = Place(places, "ParkingSpawn" + k, new Vector3(-150, 0, 30 * k - 20)).gameObject;
            destination.gamePlayScript = gameplay;
            // Only the second spot is final.
            destination.isFinalPoint = k == 1;
            handlers[LevelCount].SequenceViseStops[k] = spot;
        }
        // All eleven handlers, the passengers one included, get the same shared wiring.
        foreach (IXDEVEL_StopHandlerScript handler in handlers)
        {
            handler.arrowDirectionScript = arrows;
            handler.currentVehicle = cars;
            handler.civilionPickupscripts = pickPoints;
            handler.civilionDropScripts = dropPoints;
            handler.currentCash = cash;
            handler.LevelComplete = complete;
            handler.rccMainCamera = rccCamera;
            handler.Controls = controls;
            handler.objectiveDialogue = objective;
            handler.objectiveText = objectiveText;
            handler.ObjectiveString = new[] { "Pick up the passenger", "Drop the passenger" };
        }
        foreach (IXDEVEL_CleanTextures wash in washes)
        {
            // Take keeps the ten level handlers and leaves out the passengers handler in slot 10.
            wash.stopHandlerScripts = handlers.Take(LevelCount).ToArray();
        }

        // An empty array, not null.
        gameplay.startPoints = new GameObject[0];
        // Ten entries alternating the two stations: level i uses station i % 2, so level 5 gets
        // ServiceStation1.
        gameplay.allServiceStations = Enumerable.Range(0, LevelCount).Select(i => stations[i % 2]).ToArray();
        gameplay.arrowDirectionScript = arrows;
        gameplay.ServiceStationText = stationTexts;
        gameplay.servstattexGameobject = stationTextBox;
        gameplay.servStatPrefabForDot = stationDot;
        gameplay.Levels = levels;
        gameplay.CurrentLevelVehicle = cars;
        gameplay.outsidSpawnPosition = outside;
        // The bill panel is the only service station dialogue box.
        gameplay.serviceStationDialogueBox = new[] { billPanel };
        gameplay.mapCanvasControllerTranform = map.gameObject;
        gameplay.tutorialDialogueBox = tutorial;
        gameplay.tutorialText = tutorialText;
        gameplay.tutrialString = new[]
        {
            "Drive to the pickup point and stay there until the meter is full.",
            "Take the passenger to the drop point.",
            "Dusty roads make the car dirty: wash it at a service station."
        };
        gameplay.PuaseDailogue = pause;
        gameplay.GamePlayControls = controls;
        gameplay.Levelfail = fail;
        gameplay.objectiveDialogue = objective;
        gameplay.currentCash = cash;
        gameplay.mainCamera = rccCamera;
        gameplay.timerText = timer;
        // Each level has 20 seconds more than the one before: 180 for level 0, 360 for level 9.
        gameplay.timeLeft = Enumerable.Range(0, LevelCount).Select(i => 180f + 20 * i).ToArray();

        // The other parts of the world.
        GameObject tires = Obj("TiresChanger", new Vector3(60, 0, -100));
        Box(tires, new Vector3(6, 4, 6), true);
        IXDEVEL_TiresChanger changer = tires.AddComponent<IXDEVEL_TiresChanger>();
        changer.objectivePanel = Obj("TiresObjectivePanel");
        changer.objectiveText = UIText("TiresObjectiveText", "", changer.objectivePanel);
        // Old and new tires share one position; the new set starts inactive.
        changer.currentObject = Obj("OldTires", new Vector3(60, 0, -100));
        changer.nextObject = Obj("NewTires", new Vector3(60, 0, -100), active: false);
        changer.parking = UIImage("TiresBar");
        GameObject final = Obj("FinalPosition", new Vector3(120, 0, -100));
        Box(final, new Vector3(6, 4, 6), true);
        final.AddComponent<IXDEVEL_FinalPosition>();
        Obj("DustyCubes", new Vector3(0, 0, -110)).AddComponent<IXDEVEL_CubesDustyPlaces>();
        IXDEVEL_ArrowsAnimator arrowsAnimator = Obj("ArrowsAnimator").AddComponent<IXDEVEL_ArrowsAnimator>();
        // Three animated arrows, each a child of the animator object.
        arrowsAnimator.arrowList = Enumerable.Range(0, 3).Select(i => Obj("AnimatedArrow" + i, parent: arrowsAnimator.gameObject)).ToArray();
        // The mask 1 << 8 = 256 selects only layer 8, the layer the ground gets below.
        Obj("MoveTarget", new Vector3(500, 0, 500)).AddComponent<MoveTarget>().hitLayers = 1 << 8;
        GameObject ground = Obj("Ground", new Vector3(500, -5, 500));
        ground.layer = 8;
        // A solid 200 by 1 by 200 box centred at (500, −5, 500), spanning x and z from 400 to 600;
        // the wall at x 700 lies beyond its edge.
        Box(ground, new Vector3(200, 1, 200), false);
        Box(Obj("Wall", new Vector3(700, 0, 500)), new Vector3(10, 10, 10), false);

        // The GUI manager starts last, after the stops have shown their objective.
        IXDEVEL_GUIManager gui = Obj("GUIManager").AddComponent<IXDEVEL_GUIManager>();
        // tipsPanel and pausePanel are private, so they are set through reflection.
        SetPrivate(gui, "tipsPanel", tips);
        SetPrivate(gui, "pausePanel", pause);
    }

    /// <summary>The scene's sound manager, with its two sources and a clip named after each field.</summary>
    static void Sound()
    {
        // Each scene gets its own sound manager with separate sound and music sources.
        IXDEVEL_SoundManager sound = Obj("SoundManager").AddComponent<IXDEVEL_SoundManager>();
        sound.soundSource = Obj("SoundSource").AddComponent<AudioSource>();
        sound.musicSource = Obj("MusicSource").AddComponent<AudioSource>();
        // GetFields without flags returns public fields only, so non-public clip fields stay
        // unset; each clip is named after its field.
        foreach (FieldInfo field in typeof(IXDEVEL_SoundManager).GetFields().Where(f => f.FieldType == typeof(AudioClip)))
        {
            field.SetValue(sound, new AudioClip { name = field.Name });
        }
    }

    static GameObject Obj(string name, Vector3 at = default, GameObject parent = null, bool active = true)
    {
        GameObject o = new GameObject(name);
        // A null parent leaves the object at the root.
        o.transform.parent = parent?.transform;
        // The position is set after parenting: the given point, or the origin by default.
        o.transform.position = at;
        // Activation comes last, once the parent and position are in place.
        o.SetActive(active);
        return o;
    }

    /// <summary>A position marker; its inactive container keeps it out of the way.</summary>
    static Transform Place(GameObject places, string name, Vector3 at)
    {
        return Obj(name, at, places).transform;
    }

    static GameObject Camera(string name, bool active)
    {
        // UnityEngine.Camera is spelt out because inside this class the name Camera refers to this
        // method.
        GameObject o = Obj(name, active: active);
        o.AddComponent<UnityEngine.Camera>();
        return o;
    }

    static Text UIText(string name, string text = "", GameObject parent = null)
    {
        Text t = Obj(name, parent: parent).AddComponent<Text>();
        t.text = text;
        return t;
    }

    static Image UIImage(string name)
    {
        // Images start inactive, unlike texts.
        return Obj(name, active: false).AddComponent<Image>();
    }

    static void Box(GameObject o, Vector3 size, bool trigger)
    {
        BoxCollider box = o.AddComponent<BoxCollider>();
        box.size = size;
        box.isTrigger = trigger;
    }

    static ParticleSystem[] Particles(GameObject parent, int n)
    {
        // One particle system per level, all children of the given parent.
        return Enumerable.Range(0, LevelCount).Select(i => Obj("Dust" + n + "_" + i, parent: parent).AddComponent<ParticleSystem>()).ToArray();
    }

    static void SetPrivate(object script, string field, object value)
    {
        // A misspelt field name makes GetField return null, and the call then throws a
        // NullReferenceException.
        script.GetType().GetField(field, BindingFlags.NonPublic | BindingFlags.Instance).SetValue(script, value);
    }
}
