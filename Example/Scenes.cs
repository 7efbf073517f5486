/*
 * Builds scene 0 (menu and garage) and scene 3 (race) from code when EngineHost asks for an index;
 * any other index builds nothing. Each builder creates the named objects the game scripts and
 * tests look up, adds components and sets their public fields directly. Fill then gives each field
 * still null a hidden object, a component holder or a sprite named after the field. Some wiring
 * depends on creation order: the HUD's child 17 and the Buttons children are reached by index.
 * Traffic cars and the particle are registered through EngineHost.Prefab before they are assigned.
 */
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

// The scenes the game loads by number, built in code with the inspector's wiring; there is no art.
public static class Scenes
{
    public static void Build(int index)
    {
        // Scenes 1 and 2, reached from Play and the garage, build no objects, so after those loads
        // only the scene number changes.
        if (index == 0)
            Menu();
        else if (index == 3)
            Race();
    }

    static void Menu()
    {
        GameObject canvas = Make("Canvas1");
        GameObject menu = Make("Menu", canvas);
        // For i from 1 to 8, 1 becomes LockedBikeDialog, 8 becomes FirstRunPanel and 2 to 7 become
        // Panel2 to Panel7, all hidden under the canvas.
        for (int i = 1; i < 9; i++)
            Make(i == 1 ? "LockedBikeDialog" : i == 8 ? "FirstRunPanel" : "Panel" + i, canvas, false);
        // Bikes starts hidden and at the root. The menu tests see it shown once the first-run
        // panel has been dismissed.
        GameObject bikes = Make("Bikes", null, false);
        AdController ads = Make("Ads").AddComponent<AdController>();
        Text cash = Make("Cash").AddComponent<Text>();
        Text body = Make("Body").AddComponent<Text>();
        // Every button shares the same bikes, cash and body objects, so whichever handler runs
        // writes to the same UI.
        foreach (string name in new[] { "Play", "Rate", "More", "Share", "Privacy", "SoundOn", "SoundOff", "Yes", "Exit", "ViewAdd" })
        {
            ButtonScript button = MakeButton(name, menu, ads);
            button.bikes = bikes;
            button.cashText = cash;
            button.bodyText = body;
        }

        Purchaser store = Make("Store").AddComponent<Purchaser>();
        // Fill runs right after AddComponent, so each null field of the Purchaser, such as
        // carLockImage or pricePanel, becomes a child of Store.
        Fill(store);
        GameObject garage = Make("Garage");
        garage.AddComponent<AudioSource>();
        TruckScript truck = garage.AddComponent<TruckScript>();
        // The six bikes are children of Bikes, so hiding Bikes hides them all.
        truck.cars = Enumerable.Range(0, 6).Select(i => Make("Bike" + i, bikes)).ToArray();
        truck.Bikes = bikes;
        truck.cashText = cash;
        truck.store = store;
        // The fields assigned above are no longer null, so Fill leaves them alone and creates only
        // the rest.
        Fill(truck);
        Make("GlobalVariable").AddComponent<GlobalVariable>();
        Make("SwipeControl Example3DObjects");
    }

    static void Race()
    {
        AdController ads = Make("Ads").AddComponent<AdController>();
        GameObject canvas = Make("Canvas");
        GameObject hud = Make("HUD", canvas);
        // For i from 1 to 11, 1 becomes GameOver, 4 CrashView and 11 LevelComplete; the others
        // become Panel2, Panel3 and Panel5 to Panel10. All start hidden.
        for (int i = 1; i < 12; i++)
            Make(i == 1 ? "GameOver" : i == 4 ? "CrashView" : i == 11 ? "LevelComplete" : "Panel" + i, canvas, false);
        // There are 18 HUD children. Index 10 is Timer and the only one hidden; index 17 is
        // BoostMeter.
        for (int i = 0; i < 18; i++)
            Make(i == 10 ? "Timer" : i == 17 ? "BoostMeter" : "Hud" + i, hud, i != 10);
        // Child 17 is BoostMeter, whose meter starts empty.
        hud.transform.GetChild(17).gameObject.AddComponent<Image>().fillAmount = 0;

        // Destination starts hidden at z 1500 as a trigger box, so "touch Destination" finds it
        // only after something shows it.
        GameObject destination = Make("Destination", Make("LevelColliders"), false);
        destination.tag = "Destination";
        destination.transform.position = new Vector3(0, 0, 1500);
        destination.AddComponent<BoxCollider>().isTrigger = true;

        GameObject bike = Make("Bike", Make("Player"));
        bike.tag = "Player";
        // PlusPoints is a hidden child of the bike with its own Animation, set on the collision
        // script together with the shared ad controller.
        CollisonScript collisions = bike.AddComponent<CollisonScript>();
        collisions.PlusPoints = Make("PlusPoints", bike, false);
        collisions.PlusPoints.AddComponent<Animation>();
        collisions.ads = ads;
        bike.AddComponent<RMCRealisticMotorcycleController>();
        bike.AddComponent<Rigidbody>();
        bike.AddComponent<Animation>().enabled = false;
        bike.AddComponent<BoxCollider>();

        GameObject distanceBar = Make("Distance Bar");
        Make("Bar", distanceBar, false);
        Make("BikeUp", distanceBar, false);
        DistanceBar bar = distanceBar.AddComponent<DistanceBar>();
        bar.player = bike;
        Fill(bar);

        GameObject exitPanel = Make("ExitPanel", null, false);
        GameObject buttons = Make("Buttons");
        // Children are created in this order: "1" to "15", then Pause, Resume, Tap, Boost, Home,
        // Retry and Next, 22 in all.
        foreach (string name in Enumerable.Range(1, 15).Select(i => i.ToString()).Concat(new[] { "Pause", "Resume", "Tap", "Boost", "Home", "Retry", "Next" }))
        {
            ButtonScript button = MakeButton(name, buttons, ads);
            button.EixtPanel = exitPanel;
            button.Boost = Make("BoostSound", button.gameObject).AddComponent<AudioSource>();
            // Only "1" and the named buttons start interactable; level buttons 2 to 15 start
            // locked.
            button.GetComponent<Button>().interactable = name == "1" || !char.IsDigit(name[0]);
        }
        LevelManager levels = Make("LevelManager").AddComponent<LevelManager>();
        // Button-typed fields are numbered in GetFields order and each gets child i+1, skipping
        // "1": the first such field gets button "2", the second "3".
        foreach (var field in typeof(LevelManager).GetFields().Where(f => f.FieldType == typeof(Button)).Select((f, i) => (f, i)))
            field.f.SetValue(levels, buttons.transform.GetChild(field.i + 1).GetComponent<Button>());

        GameObject controllerObject = Make("GameController");
        MyGameController controller = controllerObject.AddComponent<MyGameController>();
        // Twelve traffic cars are built and registered as prefabs.
        controller.TrafficCars = Enumerable.Range(0, 12).Select(i => TrafficCar("TrafficCar" + i)).ToArray();
        controller.CarPositions = Enumerable.Range(0, 4).Select(i => Make("Lane" + i, controllerObject)).ToArray();
        // x = 3i - 4.5 puts the lanes at -4.5, -1.5, 1.5 and 4.5.
        for (int i = 0; i < 4; i++)
            controller.CarPositions[i].transform.position = new Vector3(3 * i - 4.5f, 0, 0);
        // Six player bikes and six slider bikes, all hidden.
        controller.playerCars = Enumerable.Range(0, 6).Select(i => Make("PlayerBike" + i, controllerObject, false)).ToArray();
        controller.sliderCars = Enumerable.Range(0, 6).Select(i => Make("SliderBike" + i, controllerObject, false)).ToArray();
        controller.trafficsound = Make("TrafficSound", controllerObject, true, typeof(AudioSource));
        controller.trafficRacesound = Make("TrafficRaceSound", controllerObject, true, typeof(AudioSource));

        Make("DistanceText", null, true, typeof(Text), typeof(distanceCal));
        Make("CountText", null, true, typeof(Text), typeof(CountText));
        GameObject levelObjects = Make("Levels");
        // Level1 to Level15 are hidden children handed to LevelActivator as an array.
        levelObjects.AddComponent<LevelActivator>().Levels = Enumerable.Range(1, 15).Select(i => Make("Level" + i, levelObjects, false)).ToArray();

        Make("Main Camera").AddComponent<Camera>().transform.position = new Vector3(0, 0, -10);
        WFX_Demo demo = Make("EffectsDemo").AddComponent<WFX_Demo>();
        demo.particle = EngineHost.Prefab(Make("Particle", null, true, typeof(WFX_Demo_RandomDir), typeof(WFX_Demo_DeleteAfterDelay)));
        GameObject wall = Make("Wall", null, true, typeof(WFX_Demo_Wall));
        wall.transform.position = new Vector3(0, 0, 10);
        // The wall's 20x20x1 box centred at z 10 has its near face at z 9.5.
        wall.AddComponent<BoxCollider>().size = new Vector3(20, 20, 1);
        wall.GetComponent<WFX_Demo_Wall>().demo = demo;
        // Built without Make, so it has no parent and stays active, as a new GameObject is by
        // default.
        new GameObject("MovingImage", typeof(RectTransform), typeof(moveimagescript));
        Make("Decor", null, true, typeof(qb_Object), typeof(moveUpScript));
    }

    static GameObject TrafficCar(string name)
    {
        GameObject car = Make(name);
        car.tag = "trafficCar";
        car.AddComponent<BoxCollider>().isTrigger = true;
        Make("Sensor", car).AddComponent<destroyParent>();
        // The finished car, tagged, with a trigger box and a Sensor child that carries
        // destroyParent, is registered as a prefab.
        return EngineHost.Prefab(car);
    }

    static ButtonScript MakeButton(string name, GameObject parent, AdController ads)
    {
        GameObject go = Make(name, parent, true, typeof(Button));
        ButtonScript script = go.AddComponent<ButtonScript>();
        script.ads = ads;
        return script;
    }

    /// <summary>
    /// Components are added by the constructor. A null parent leaves the object at the root, and
    /// active sets its own flag.
    /// </summary>
    static GameObject Make(string name, GameObject parent = null, bool active = true, params Type[] components)
    {
        GameObject go = new GameObject(name, components);
        go.transform.SetParent(parent?.transform);
        go.SetActive(active);
        return go;
    }

    // Fills the fields still empty with plain placeholders named after them: an object (hidden),
    // or an object holding the component, or a sprite.
    static void Fill(MonoBehaviour script)
    {
        // Only fields that are null at this moment are filled, so wiring done before the call is
        // kept.
        foreach (var field in script.GetType().GetFields().Where(f => f.GetValue(script) == null))
        {
            // A GameObject field gets a hidden child, a Sprite field a new sprite, and a Component
            // field an active child holding that component. Fields of other types stay null.
            if (field.FieldType == typeof(GameObject))
                field.SetValue(script, Make(field.Name, script.gameObject, false));
            else if (field.FieldType == typeof(Sprite))
                field.SetValue(script, new Sprite { name = field.Name });
            else if (typeof(Component).IsAssignableFrom(field.FieldType))
                field.SetValue(script, Make(field.Name, script.gameObject, true, field.FieldType).GetComponent(field.FieldType));
        }
    }
}
