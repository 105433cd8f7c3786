/*
 * Builds the whole scene in code before the first frame. Build creates each object with Obj or
 * Tagged, fills the fields its scripts read, and links objects made earlier, so the order of steps
 * matters: the clock, mic pad, tutorial and widget factory must exist before the objects that take
 * them. Tex and Clip make one-pixel textures and silent mono clips whose names are their only
 * content. The static ui field is set once in Build, and Button and Row both use it, so they can
 * run only after that point. Row builds the row templates that the recording and song lists
 * receive.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.Audio;

/// <summary>
/// The app's scene, built in code as the engine would load it: every script on an object with the
/// names, tags, children and field values its code looks up. No art: textures are blank and named,
/// clips are silent and named.
/// </summary>
public static class Scene
{
    /// <summary>
    /// Sample rate for the silent clips: a 4-second loop holds 4 * 8000 = 32000 samples.
    /// </summary>
    const int Rate = 8000;

    /// <summary>
    /// The parent is set before any component is added, and components are added in the given
    /// order, so earlier ones are already present when later ones are added.
    /// </summary>
    static GameObject Obj(string name, GameObject parent, params Type[] components)
    {
        GameObject go = new GameObject(name);
        if (parent != null) go.transform.parent = parent.transform;
        foreach (Type t in components) go.AddComponent(t);
        return go;
    }

    static GameObject Tagged(string name, string tag, GameObject parent, params Type[] components)
    {
        GameObject go = Obj(name, parent, components);
        go.tag = tag;
        return go;
    }

    static Texture2D Tex(string name) { return new Texture2D(1, 1) { name = name }; }
    /// <summary>
    /// Zero-based suffixes after a space: Texs("skin fx", 3) names "skin fx 0" to "skin fx 2".
    /// </summary>
    static Texture2D[] Texs(string name, int n) { return Enumerable.Range(0, n).Select(i => Tex(name + " " + i)).ToArray(); }
    /// <summary>
    /// The length is seconds times Rate, truncated to whole samples, with one channel and no
    /// streaming: 0.5 s gives 4000 samples.
    /// </summary>
    static AudioClip Clip(string name, float seconds) { return AudioClip.Create(name, (int)(seconds * Rate), 1, Rate, false); }
    /// <summary>
    /// One-based suffixes with no space, unlike Texs: Clips("piano1_", 12, 1f) gives "piano1_1" to
    /// "piano1_12", 8000 samples each.
    /// </summary>
    static AudioClip[] Clips(string name, int n, float seconds) { return Enumerable.Range(1, n).Select(i => Clip(name + i, seconds)).ToArray(); }

    /// <summary>A scene button: its UIButton runs the target's public method on click.</summary>
    static GameObject Wire(GameObject button, MonoBehaviour target, string method)
    {
        // An existing UIButton is reused, so wiring a button twice appends a second delegate to
        // the same onClick list.
        UIButton b = button.GetComponent<UIButton>() ?? button.AddComponent<UIButton>();
        b.onClick.Add(new EventDelegate(target, method));
        return button;
    }

    /// <summary>
    /// Assigned in Build from the UI Root object; Button and Row read it, so it holds only after
    /// that step.
    /// </summary>
    static UserInterfaceTemplate ui;

    /// <summary>A button made with the widget factory, wired to the target's method.</summary>
    static GameObject Button(string name, MonoBehaviour target, string method)
    {
        // Made at the root with a UITexture, then handed to the factory's AddButton before wiring.
        GameObject button = Obj(name, null, typeof(UITexture));
        ui.AddButton(button);
        return Wire(button, target, method);
    }

    static AudioMixerGroup Group(string name, AudioMixer mixer) { return new AudioMixerGroup { name = name, audioMixer = mixer }; }

    public static void Build()
    {
        // Camera, mixer, recorder and the widget factory.
        GameObject cam = Tagged("Main Camera", "MainCamera", null, typeof(Camera), typeof(AudioListener), typeof(Mixer),
                                typeof(LAFM_MainScr), typeof(AudioListenerRecorder), typeof(recbufer));
        Mixer mixer = cam.GetComponent<Mixer>();
        mixer.m = new AudioMixerGroup[4];
        mixer.him = new AudioMixerGroup[4];
        string[] effects = { "dry", "biquad", "flanger", "delay" };
        // Each effect gets one mixer shared by two groups: for i = 1 these are "m1 biquad" and
        // "him1 biquad", both on the mixer named "biquad".
        for (int i = 0; i < 4; i++)
        {
            AudioMixer fx = new AudioMixer { name = effects[i] };
            mixer.m[i] = Group("m" + i + " " + effects[i], fx);
            mixer.him[i] = Group("him" + i + " " + effects[i], fx);
        }
        // Show reads the Level float from this group's mixer.
        mixer.main = Group("main", new AudioMixer { name = "main" });
        GameObject root = Obj("UI Root", null, typeof(UIRoot), typeof(UIAtlas), typeof(UserInterfaceTemplate));
        ui = root.GetComponent<UserInterfaceTemplate>();
        ui._Atlas = root.GetComponent<UIAtlas>();
        // The atlas gets four 40 by 40 sprite names. Row asks the factory for "slider" and "thumb"
        // for its sliders and for "delete" on recording rows.
        foreach (string s in new[] { "slider", "thumb", "play", "delete" })
            ui._Atlas.spriteList.Add(new UISpriteData { name = s, width = 40, height = 40 });
        ui._Font = new Font { name = "font" };

        // Loop clock and pads: six players, four pads each; C's second pad is the mic pad.
        GameObject clock = Obj("Clock", null, typeof(PresetScr));
        List<GameObject> pads = new List<GameObject>();
        List<Player> players = new List<Player>();
        GameObject mic = null;
        // Six looping players tagged ABC, each with four 4-second clips named like "A_loop1".
        // Their pads are children named A1 to A4, except C's second pad, which is named "Mic".
        foreach (string p in new[] { "A", "B", "C", "D", "E", "F" })
        {
            GameObject go = Tagged(p, "ABC", null, typeof(AudioSource), typeof(Player));
            go.GetComponent<AudioSource>().loop = true;
            Player player = go.GetComponent<Player>();
            player.preset = clock;
            player.ac = Clips(p + "_loop", 4, 4f);
            players.Add(player);
            for (int i = 1; i <= 4; i++)
            {
                bool isMic = p == "C" && i == 2;
                GameObject pad = Obj(isMic ? "Mic" : p + i, go, typeof(UITexture));
                // Each pad starts with its indicator child inactive.
                Obj("indicator", pad, typeof(UISprite)).SetActive(false);
                // Only the mic pad gets a progress bar child, its own looping AudioSource and
                // goMic. ScrButton is added after them, with isMicBtn true only for this pad.
                if (isMic)
                {
                    Obj("LAFM_progress_bar", pad, typeof(UISprite));
                    pad.AddComponent<AudioSource>().loop = true;
                    pad.AddComponent<goMic>();
                    mic = pad;
                }
                pad.AddComponent<ScrButton>().isMicBtn = isMic;
                pads.Add(pad);
            }
        }
        // Set after the loop, when mic holds the single mic pad; the loop screen and pause screen
        // get the same object later.
        mixer.mic = mic;
        // The preset button runs ggg on the first player, A.
        Wire(Obj("PresetButton", null, typeof(UITexture)), players[0], "ggg");

        // One-shot pads.
        GameObject[] oneshots = Enumerable.Range(1, 12).Select(i => Tagged("FX" + i, "fx", null, typeof(UITexture), typeof(AudioSource), typeof(fxB))).ToArray();
        for (int i = 0; i < 12; i++) oneshots[i].GetComponent<AudioSource>().clip = Clip("shot" + (i + 1), 1f);

        // Tutorial, under its lock button.
        GameObject tutLock = Obj("TutLock", null, typeof(UITexture));
        GameObject tutorial = Obj("Tutorial", tutLock, typeof(UISprite), typeof(tutorialDJ));
        tutorialDJ tutor = tutorial.GetComponent<tutorialDJ>();
        tutor.TutLock = tutLock;
        tutor.textureLock = Tex("tutor lock");
        tutor.textureOn = Tex("tutor on");
        // The lock button starts out showing textureOn.
        tutLock.GetComponent<UITexture>().mainTexture = tutor.textureOn;
        // The eight steps start inactive and are assigned to the tutor's fields in array order,
        // Loops at index 0 through RecLoop at 7.
        GameObject[] steps = new[] { "Loops", "FX", "Trigger", "UpTools", "DownTools", "Skins", "RecTrack", "RecLoop" }
            .Select(s => Obj("Tut" + s, tutorial, typeof(UISprite))).ToArray();
        foreach (GameObject step in steps) step.SetActive(false);
        tutor.Loops = steps[0]; tutor.FX = steps[1]; tutor.Trigger = steps[2]; tutor.UpTools = steps[3];
        tutor.DownTools = steps[4]; tutor.Skins = steps[5]; tutor.RecTrack = steps[6]; tutor.RecLoop = steps[7];
        Wire(tutLock, tutor, "RestartTutor");

        // Tool buttons, each with its panel.
        GameObject[] tools = new[] { "MinusTwo", "VolumeMeter", "Tempo", "Balance", "Crossfader" }.Select(t =>
        {
            GameObject b = Tagged(t, "ToolsBtns", null, typeof(UITexture), typeof(PanelSwitcher));
            b.GetComponent<PanelSwitcher>().panel = Obj(t + "Panel", null, typeof(UIWidget));
            b.GetComponent<PanelSwitcher>().panel.SetActive(false);
            return Wire(b, tutor, "toolsTutor");
        }).ToArray();

        // FX window, its switches, the trigger and the held effect.
        GameObject trigger = Wire(Obj("Trigger", null, typeof(UITexture), typeof(TriggerScript)), tutor, "triggerTutor");
        trigger.GetComponent<TriggerScript>().preset = clock;
        // The FX anchor, background and fx group all start at alpha 0.
        Obj("ButtonsAnchorFX", null, typeof(UIWidget)).GetComponent<UIWidget>().alpha = 0;
        GameObject fxButton = Wire(Obj("FXbtnsprt", null, typeof(UITexture), typeof(FXButton)), tutor, "fxTutor");
        FXButton fxb = fxButton.GetComponent<FXButton>();
        fxb.fxbg = Obj("fxbg", null, typeof(UITexture));
        fxb.fxall = Obj("fxall", null, typeof(UIWidget));
        fxb.mainall = Obj("mainall", null, typeof(UIWidget));
        fxb.fxbg.GetComponent<UITexture>().alpha = 0;
        fxb.fxall.GetComponent<UIWidget>().alpha = 0;
        fxb.trigger = trigger;
        GameObject delay = Obj("Delay", fxb.fxall, typeof(UITexture), typeof(FXSwitcher_Delay));
        GameObject filter = Obj("Filter", fxb.fxall, typeof(UITexture), typeof(FXSwitcher_Biquad));
        GameObject flanger = Obj("Flanger", fxb.fxall, typeof(UITexture), typeof(FXSwitcher_FX));
        GameObject sefx = Obj("SEFX", null, typeof(UITexture), typeof(SEFX_SCR));
        LoopScreen loopScreen = Obj("LoopScreen", null, typeof(UIWidget), typeof(LoopScreen)).GetComponent<LoopScreen>();
        // The loop screen lists the switchers as delay, flanger, filter.
        loopScreen.fxbtns = new[] { delay, flanger, filter };
        loopScreen.mic = mic;

        // Piano: 12Keys > keys > key1..key12 > 12Keys_key_collider1, hardware keys bound, and its set changer.
        GameObject piano = Obj("12Keys", null, typeof(AudioSource), typeof(A12KeysScr));
        GameObject keys = Obj("keys", piano);
        // Key i is bound to character i of this string: key1 to Z, key2 to S, key12 to M.
        string bound = "ZSXDCVTBYNJM";
        for (int i = 0; i < 12; i++)
        {
            GameObject key = Obj("key" + (i + 1), keys, typeof(UITexture), typeof(A12KeysKeyScr), typeof(A12KeysKeyboard));
            key.GetComponent<UITexture>().mainTexture = Tex("key off");
            key.GetComponent<A12KeysKeyboard>().V_key = (KeyCode)Enum.Parse(typeof(KeyCode), bound[i].ToString());
            Obj("12Keys_key_collider1", key, typeof(A12KeysColliderScr));
        }
        // Only key1, the first child of keys, gets the second binding Q.
        keys.transform.GetChild(0).GetComponent<A12KeysKeyboard>().V_key2 = KeyCode.Q;
        changepiano changer = Obj("PianoSet", null, typeof(UITexture), typeof(changepiano)).GetComponent<changepiano>();
        changer.A12Keys_prefab = piano;
        changer.LabelOfNumber = Obj("PianoNumber", null, typeof(UILabel));
        // The set label starts at "1", matching the first set given to the piano below.
        changer.LabelOfNumber.GetComponent<UILabel>().text = "1";
        changer.Clip_piano1_0 = Clips("piano1_", 12, 1f);
        changer.Clip_piano2_0 = Clips("piano2_", 12, 1f);
        changer.Clip_piano3_0 = Clips("piano3_", 12, 1f);
        // The piano gets the first set's array itself. At Start, A12KeysScr hands clip i to key i
        // for every key, so each set needs at least as many clips as there are keys.
        piano.GetComponent<A12KeysScr>().Clips = changer.Clip_piano1_0;
        piano.GetComponent<A12KeysScr>().Tex_on = Tex("key on");

        // Knobs.
        Tagged("Krutilka-Slider", "KrutilkaSlider", null, typeof(UISprite));
        Tagged("KnobOld", "KrutilkaOld", null, typeof(UITexture));
        Tagged("Knob", "KrutilkaMain", null, typeof(UISprite), typeof(FillAmounter));

        // The skin button and everything it reskins.
        changeskinbtn skin = Obj("Skin", null, typeof(UISprite), typeof(changeskinbtn)).GetComponent<changeskinbtn>();
        // Every loop pad, the mic pad included, is reskinned with the loop textures.
        skin.loopButtons = pads.ToArray();
        skin.oneshotButtons = oneshots;
        skin.texButtonOn = Texs("skin loop on", 7);
        skin.texButtonOff = Texs("skin loop off", 7);
        skin.oneshotButtonOn = Texs("skin shot on", 3);
        skin.oneshotButtonOff = Texs("skin shot off", 3);
        skin.menuButtons2 = Texs("skin menu", 20);
        skin.texFX2 = Texs("skin fx", 8);
        skin.texPiano2 = Texs("skin piano", 1);
        skin.texTutor = Texs("skin tutor", 4);
        // Of the 18 slots only some are filled: 1, 2, 5, 7, 11, 12 to 16 (the five tools copied
        // in), and 17. The others stay null.
        skin.panelButtons = new GameObject[18];
        skin.panelButtons[1] = Obj("Scroll", null, typeof(UITexture));
        Obj("ScrollLabel", skin.panelButtons[1], typeof(UILabel));
        skin.panelButtons[2] = tutLock;
        skin.panelButtons[5] = trigger;
        skin.panelButtons[7] = sefx;
        skin.panelButtons[11] = fxButton;
        tools.CopyTo(skin.panelButtons, 12);
        skin.panelButtons[17] = Obj("SkinIcon", null, typeof(UITexture));
        skin.panelFX = new[] { fxb.fxbg, Obj("FXCircle", null, typeof(UISprite)), delay, filter, flanger };
        skin.texBG = new[] { Obj("Background", null, typeof(UISprite)), Obj("Toolbar", null, typeof(UISprite)), Obj("Title", null, typeof(UILabel)) };
        skin.pianoElemnts = new[] { Obj("PianoLeft", null, typeof(UITexture)), Obj("PianoRight", null, typeof(UITexture)),
            Obj("PianoScrollLeft", null, typeof(UISprite)), Obj("PianoScrollRight", null, typeof(UISprite)),
            Obj("PianoMarkLeft", null, typeof(UISprite)), Obj("PianoMarkRight", null, typeof(UISprite)) };

        // Pause, and the mute while an interstitial shows.
        pauser pause = Obj("PauseScreen", null, typeof(UISprite), typeof(pauser)).GetComponent<pauser>();
        // The pause screen starts at alpha 0 and shares the mic pad and the clock.
        pause.GetComponent<UISprite>().alpha = 0;
        pause.mic = mic;
        pause.timer = clock;
        Button("PauseButton", pause, "AllStop");
        // The ad pause starts with two empty audio lists.
        pauseScript adPause = Obj("AdPause", null, typeof(pauseScript)).GetComponent<pauseScript>();
        adPause.listOfAudio = new List<AudioSource>();
        adPause.listOfMuteAudio = new List<AudioSource>();

        // Ads.
        Obj("Banner", null, typeof(UIWidget), typeof(bunner)).GetComponent<bunner>().hasBanner = true;
        Obj("InterstitialButton", null, typeof(UITexture), typeof(button_showInterstitial));
        GameObject adv = Obj("AdvPanel", null, typeof(UIWidget), typeof(TweenPosition), typeof(AdvPanelRoll));
        // The advert panel tweens from 200 units below; AdvPanelRoll plays this tween forward at
        // Start.
        adv.GetComponent<TweenPosition>().from = new Vector3(0, -200, 0);
        Obj("FadePanels", null, typeof(UIWidget), typeof(FadePanels)).GetComponent<FadePanels>().advPanel = adv;

        // Theme toggle, sync button (its children as its code reads them), visualizer.
        Obj("gogo", null, typeof(UISprite), typeof(gogo));
        GameObject sync = Obj("Sync", null, typeof(UITexture), typeof(NewSynch_Scr));
        sync.GetComponent<UITexture>().mainTexture = Tex("sync off");
        sync.GetComponent<NewSynch_Scr>().Tex_on = Tex("sync on");
        sync.GetComponent<NewSynch_Scr>().Obj_preset = clock;
        sync.GetComponent<NewSynch_Scr>().GyroObject = cam;
        // SyncItems holds SyncAim and SyncPanel, both inactive, and SyncPanel holds SyncDot.
        GameObject syncItems = Obj("SyncItems", sync);
        Obj("SyncAim", syncItems, typeof(UISprite)).SetActive(false);
        GameObject syncPanel = Obj("SyncPanel", syncItems, typeof(UISprite));
        Obj("SyncDot", syncPanel, typeof(UISprite));
        syncPanel.SetActive(false);
        VisualizerInit vis = Obj("Visualizer", null, typeof(VisualizerInit)).GetComponent<VisualizerInit>();
        vis.C_down = new Color(0, 0.8f, 1);
        vis.C_up = new Color(1, 0.2f, 0.6f);
        vis.V_dark = 0.4f;
        vis.Obj_aud_list = cam;
        // The visualizer takes the camera as its audio object, and its element sits inside its
        // background.
        Obj("Visualizer_element", Obj("Visualizer_BG", vis.gameObject, typeof(UISprite)), typeof(UISprite));

        // Recordings list: its row template is made with the widget factory (Play, Label, Delete, Slider).
        RecPanel_Scr recPanel = Obj("RecPanel", null, typeof(RecPanel_Scr)).GetComponent<RecPanel_Scr>();
        recPanel.grid = Obj("RecAnchor", recPanel.gameObject, typeof(UIGrid));
        recPanel.DirLabel = Obj("DirLabel", recPanel.gameObject, typeof(UILabel));
        // Both template fields get the same recording row, which is built with a delete button.
        recPanel.Prefab_element = recPanel.Pregab_element_new = Row(ui, "RecRow", typeof(RecElement_Scr), true);
        // Calls RecTrack on the camera's recorder: one click starts a take and the next writes it
        // out.
        Button("RecTrackButton", cam.GetComponent<AudioListenerRecorder>(), "RecTrack");
        Button("RecListButton", recPanel, "InitSpisok");
        Button("RecClearButton", recPanel, "ClearSpisok");

        // Song list, with its row template (Play, Label, Slider).
        OwnSpisokCreate songs = Obj("SongList", null, typeof(UIGrid), typeof(OwnSpisokCreate)).GetComponent<OwnSpisokCreate>();
        // Three silent demo songs of 8, 6 and 5 seconds.
        songs.aclip = new[] { Clip("Demo Song 1", 8f), Clip("Demo Song 2", 6f), Clip("Demo Song 3", 5f) };
        songs.RecordingPanel = recPanel.gameObject;
        songs.Prefab_element = songs.Pregab_element_new = Row(ui, "SongRow", typeof(OwnTrack), false);
        Button("SongsButton", songs, "Lets");

        // Shop: four product buttons with price widgets, locks, the wifi panel; it slides in.
        Shop shop = Obj("Shop", null, typeof(UIWidget), typeof(TweenPosition), typeof(tweenfrom), typeof(Shop)).GetComponent<Shop>();
        // The shop's position and its tween's from are the same point 800 units below, so it
        // starts where its slide-in begins.
        shop.transform.localPosition = shop.GetComponent<TweenPosition>().from = new Vector3(0, -800, 0);
        shop.btns = new[] { "BuyWaves", "BuyLoops", "BuyNoADS", "BuyFullPack" }.Select(b =>
        {
            // Each product button runs the shop method it is named after, so "BuyLoops" calls
            // shop.BuyLoops. Its price widget holds ToBuy, with a price label and a loading
            // sprite, plus an inactive bought label.
            GameObject button = Wire(Obj(b, shop.gameObject, typeof(UITexture), typeof(BoxCollider)), shop, b);
            GameObject price = Obj("widgetPrice", button);
            GameObject toBuy = Obj("ToBuy", price);
            Obj("priceLabel", toBuy, typeof(UILabel));
            Obj("loading", toBuy, typeof(UISprite));
            Obj("bought", price, typeof(UILabel)).SetActive(false);
            Obj("label_info", button, typeof(UILabel));
            return button;
        }).ToArray();
        // RemoveADS runs the same BuyNoADS method as its product button.
        shop.RemoveADS = Button("RemoveADS", shop, "BuyNoADS");
        shop.wifi = Obj("wifi", shop.gameObject, typeof(UIPanel));
        // The wifi panel starts at alpha 0; its OK button runs OffWiFi.
        shop.wifi.GetComponent<UIPanel>().alpha = 0;
        Wire(Obj("WifiOK", shop.wifi, typeof(UITexture)), shop, "OffWiFi");
        shop.Lock1inApp = new[] { Obj("WavesLock1", null, typeof(UISprite)), Obj("WavesLock2", null, typeof(UISprite)) };
        shop.Lock2inApp = new[] { Obj("LoopsLock1", null, typeof(UISprite)), Obj("LoopsLock2", null, typeof(UISprite)) };
        Button("OpenShop", shop, "OpenShop");
        Button("CloseShop", shop, "CloseShop");
        Button("RestorePurchase", shop, "RestorePurchase");

        // A viewport camera fitted between two points.
        UIViewport viewport = Obj("ViewportCamera", null, typeof(Camera), typeof(UIViewport)).GetComponent<UIViewport>();
        viewport.topLeft = Obj("ViewTopLeft", null).transform;
        viewport.bottomRight = Obj("ViewBottomRight", null).transform;
        viewport.topLeft.localPosition = new Vector3(-0.5f, 0.5f, 0);
        // The fitted area runs from (-0.5, 0.5) to (0.5, -0.25): one unit wide and three quarters
        // of a unit high.
        viewport.bottomRight.localPosition = new Vector3(0.5f, -0.25f, 0);

        // Inventory example: a database, a character with attachment points, slots and storage.
        InvDatabase db = Obj("ItemDatabase", null, typeof(InvDatabase)).GetComponent<InvDatabase>();
        string[] items = { "Sword", "Shield", "Helmet", "Axe" };
        InvBaseItem.Slot[] slots = { InvBaseItem.Slot.Weapon, InvBaseItem.Slot.Shield, InvBaseItem.Slot.Head, InvBaseItem.Slot.Weapon };
        for (int i = 0; i < items.Length; i++)
            db.items.Add(new InvBaseItem { id16 = i + 1, name = items[i], slot = slots[i], attachment = Engine.Asset(Obj(items[i] + " model", null)) });
        GameObject character = Obj("Character", null, typeof(InvEquipment), typeof(EquipItems));
        InvEquipment equipment = character.GetComponent<InvEquipment>();
        // The character starts with ids 1 and 2, which are Sword and Shield.
        character.GetComponent<EquipItems>().itemIDs = new[] { 1, 2 };
        // The first three slots, Weapon, Shield and Head, are distinct. Each gets one attachment
        // point and one UI slot, named like "WeaponPoint" and "WeaponSlot".
        foreach (InvBaseItem.Slot s in slots.Take(3))
        {
            Obj(s + "Point", character, typeof(InvAttachmentPoint)).GetComponent<InvAttachmentPoint>().slot = s;
            UIEquipmentSlot slot = Obj(s + "Slot", null, typeof(UILabel), typeof(UIEquipmentSlot)).GetComponent<UIEquipmentSlot>();
            slot.equipment = equipment;
            slot.slot = s;
            slot.label = slot.GetComponent<UILabel>();
        }
        Obj("RandomItem", null, typeof(UITexture), typeof(EquipRandomItem)).GetComponent<EquipRandomItem>().equipment = equipment;
        UIItemStorage storage = Obj("Storage", null, typeof(UIItemStorage)).GetComponent<UIItemStorage>();
        // Only storage positions 0 and 1 are filled here, with Axe and Helmet.
        storage.Replace(0, new InvGameItem(4, db.items[3]));
        storage.Replace(1, new InvGameItem(3, db.items[2]));
        // Four UI slots cover storage positions 0 to 3.
        for (int i = 0; i < 4; i++)
        {
            UIStorageSlot slot = Obj("StorageSlot" + i, storage.gameObject, typeof(UILabel), typeof(UIStorageSlot)).GetComponent<UIStorageSlot>();
            slot.storage = storage;
            slot.slot = i;
            slot.label = slot.GetComponent<UILabel>();
        }
    }

    /// <summary>A list row template (a prefab, outside the scene), tagged demos, made with the widget factory.</summary>
    static GameObject Row(UserInterfaceTemplate ui, string name, Type script, bool withDelete)
    {
        // Tagged demos, with a UIWidget and an AudioSource, and passed to Engine.Asset before the
        // row script is added.
        GameObject row = Engine.Asset(Tagged(name, "demos", null, typeof(UIWidget), typeof(AudioSource)));
        MonoBehaviour rowScript = (MonoBehaviour)row.AddComponent(script);
        GameObject play = NGUITools.AddChild(row);
        play.name = "Play";
        play.AddComponent<UITexture>().mainTexture = Tex("row play");
        ui.AddButton(play);
        // On song rows Play runs OnPressBut; on recording rows it runs Play.
        Wire(play, rowScript, script == typeof(OwnTrack) ? "OnPressBut" : "Play");
        GameObject label = ui.CreateLabel(row, "Label", "");
        // Only recording rows get a Delete sprite button, which runs Delete on the row script.
        if (withDelete)
        {
            GameObject delete = ui.CreateSprite(row, "Delete", "delete");
            ui.AddButton(delete);
            Wire(delete, rowScript, "Delete");
        }
        // The slider uses the atlas sprites "slider" and "thumb" that Build registered.
        GameObject slider = ui.CreateSlider(row, "Slider", "slider", "thumb", "", true, false, 300, UIProgressBar.FillDirection.LeftToRight, 0f);
        Texture stop = Tex("row stop");
        // The script must be OwnTrack or RecElement_Scr; any other type makes the cast below throw
        // InvalidCastException.
        if (rowScript is OwnTrack)
        {
            OwnTrack track = (OwnTrack)rowScript;
            // Each script type gets the same four parts under its own field names: play button,
            // slider, label and stop texture.
            track.playb = play; track.Slider = slider; track.Label = label; track.Tex_stop = stop;
        }
        else
        {
            RecElement_Scr rec = (RecElement_Scr)rowScript;
            rec.Obj_play_button = play; rec.Slider = slider; rec.pathLabel = label; rec.Tex_stop = stop;
        }
        return row;
    }
}
