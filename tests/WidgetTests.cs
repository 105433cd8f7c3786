/*
 * Tests the scene's UI helpers and small scripts: the UserInterfaceTemplate widget factory on the
 * UI Root, the recording row template, the viewport camera, the shop tween, the sync and gogo
 * toggles, and the equipment inventory. Each test builds the scene with StartScene, acts through
 * Do commands or direct calls, and then checks components, label text or Debug.history. Panel
 * gives the factory a known parent (200x80, depth 3), so inherited sizes and depths can be checked
 * exactly.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class WidgetTests : SceneTest
{
    static UserInterfaceTemplate Ui => Find("UI Root").GetComponent<UserInterfaceTemplate>();
    static string Text(string name) => Find(name).GetComponent<UILabel>().text;
    /// <summary>
    /// Counts exact matches only, so the totals checked below include every earlier line with the
    /// same text.
    /// </summary>
    static int Count(string line) => Debug.history.Count(l => l == line);
    /// <summary>
    /// Lists a transform's direct children by name, in order, joined by commas.
    /// </summary>
    static string Kids(string name) => string.Join(",", Find(name).transform.Cast<Transform>().Select(t => t.name));

    static GameObject Panel()
    {
        // Parent for the factory calls: 200 wide, 80 high, depth 3.
        UIWidget w = Add<UIWidget>(Child(Find("UI Root"), "Panel"));
        w.width = 200; w.height = 80; w.depth = 3;
        return w.gameObject;
    }

    [Fact]
    public void AFactoryButtonReportsItsClick()
    {
        StartScene();
        Do("click SongsButton");
        Assert.Equal("SongsButton pressed", Debug.history[Debug.history.IndexOf("Event: SongsButton") + 1]);
    }

    [Fact]
    public void RowTemplateHoldsTheFactorysWidgets()
    {
        StartScene();
        Transform row = Find("RecPanel").GetComponent<RecPanel_Scr>().Prefab_element.transform;
        UILabel label = row.Find("Label").GetComponent<UILabel>();
        // The row template's label is drawn at depth 1 and is anchored to the row across its full
        // width.
        Assert.True(label.depth == 1 && label.fontSize == 100 && label.leftAnchor.target == row && label.rightAnchor.relative == 1);
        UISprite delete = row.Find("Delete").GetComponent<UISprite>();
        Assert.True(delete.spriteName == "delete" && delete.width == 40 && delete.depth == 1);
        UISprite back = row.Find("Slider").GetComponent<UISprite>(), thumb = row.Find("Slider/Thumb").GetComponent<UISprite>();
        UIWidget fore = row.Find("Slider/Foreground").GetComponent<UIWidget>();
        Assert.True(back.height == 300 && thumb.width == 300 && fore.height == 300);
        // The slider's thumb carries the collider sized to it, and the background carries none.
        Assert.True(!thumb.GetComponent<UIAnchor>().enabled && back.GetComponent<BoxCollider>() == null);
        Assert.Equal(new Vector3(300, 300, 0), thumb.GetComponent<BoxCollider>().size);
        UISlider slider = back.GetComponent<UISlider>();
        // Assigning the slider value must produce exactly one change log line, and none appears
        // before it.
        Assert.True(slider.foregroundWidget == fore && slider.thumb == thumb.transform && Count("Slider's value was changed to 0") == 0);
        slider.value = 0.5f;
        Assert.Contains("Slider's value was changed to 0.5", Debug.history);
    }

    [Fact]
    public void AddButtonAddsAColliderAndAColourResettingHandler()
    {
        StartScene();
        GameObject ok = Ui.CreateSprite(Panel(), "Ok", "play");
        Ui.AddButton(ok);
        // The collider follows the sprite: after the width is set to 70 it measures 70 by 40.
        ok.GetComponent<UISprite>().width = 70;
        Assert.Equal(new Vector3(70, 40, 0), ok.GetComponent<BoxCollider>().size);
        UIButton button = ok.GetComponent<UIButton>();
        button.defaultColor = new Color(0.2f, 0.3f, 0.4f);
        Tap(ok);
        // After a tap, hover and pressed both equal the new default colour, so the button shows no
        // tint change.
        Assert.True(button.hover.Equals(button.defaultColor) && button.pressed.Equals(button.defaultColor) && Count("Event: Ok") == 1);
        Ui.AddButton(ok);
        Tap(ok);
        // Three reports over two taps mean that after the second AddButton a single tap reports
        // more than once.
        Assert.Equal(3, Count("Ok pressed"));
    }

    [Fact]
    public void OtherCreatorsSizeWarnAnchorAndList()
    {
        StartScene();
        GameObject panel = Panel();
        // A 40x20 sprite added to the atlas for the sizing cases below.
        Ui._Atlas.spriteList.Add(new UISpriteData { name = "wide", width = 40, height = 20 });
        UIWidget same = Ui.CreateWidget(panel, "Same").GetComponent<UIWidget>();
        UIWidget sized = Ui.CreateWidget(panel, "Sized", 50, 20).GetComponent<UIWidget>();
        // Without a size, a widget copies the parent's 200 width. With or without a size, it takes
        // the parent's depth of 3.
        Assert.True(same.width == 200 && same.depth == 3 && sized.width == 50 && sized.depth == 3);
        Assert.True(same.GetComponent<UIAnchor>().container == panel && !sized.GetComponent<UIAnchor>().runOnlyOnce);
        UISprite icon = Ui.CreateSprite(panel, "Icon", "wide", 60, 30).GetComponent<UISprite>();
        // A sprite is placed one depth above the 3-deep parent.
        Assert.True(icon.width == 60 && icon.depth == 4);
        UISprite ghost = Ui.CreateSprite(panel, "Ghost", "none", 60, 30).GetComponent<UISprite>();
        // An unknown sprite name leaves spriteName null, falls back to width 100 and logs one
        // warning naming the object.
        Assert.True(ghost.spriteName == null && ghost.width == 100 && Count("Warning: MAD UI WARNING: Sprite with name Ghost isn't found") == 1);
        UISprite both = Ui.CreateSprite(panel, "Both", "wide", true, true, 80).GetComponent<UISprite>();
        UISprite neither = Ui.CreateSprite(panel, "Neither", "wide", false, false, 80).GetComponent<UISprite>();
        // The 40x20 sprite is scaled to height 80 keeping its 2:1 ratio, giving 160x80. With both
        // flags false it keeps its native 40x20.
        Assert.True(both.width == 160 && both.height == 80 && neither.width == 40 && neither.height == 20);
        // The calls above are expected to log two creation-parameter warnings in total.
        Assert.Equal(2, Debug.history.Count(l => l.Contains("Check creation params of")));
        Ui.SetAnchors(icon.gameObject, 5, 6, 0.1f, 0.2f);
        Assert.Equal(0.2f, icon.GetComponent<UIAnchor>().relativeOffset.y);
        Ui.AddLabel(sized.gameObject, "hi");
        Assert.True(sized.GetComponent<UILabel>().depth == 4 && sized.GetComponent<UILabel>().topAnchor.target == sized.transform);
        Ui.AddPopupList(panel, new[] { "a", "b", "a" });
        // Popup items are kept in the given order, duplicates included.
        Assert.Equal(new[] { "a", "b", "a" }, panel.GetComponent<UIPopupList>().items);
    }

    [Fact]
    public void ViewportFitsItsCommentsExample()
    {
        // Screen size is static and is restored in finally.
        int w = Screen.width, h = Screen.height;
        try
        {
            Screen.width = 400; Screen.height = 800;
            StartScene();
            Find("ViewTopLeft").transform.localPosition = new Vector3(-0.25f, 0.25f, 0);
            Find("ViewBottomRight").transform.localPosition = new Vector3(0.25f, -0.5f, 0);
            Assert.Contains("Camera rect=(0.25, 0.25, 0.5, 0.375) orthographicSize=0.375", Do("wait 0.1", "show ViewportCamera"));
            Find("ViewportCamera").GetComponent<UIViewport>().bottomRight = null;
            // After bottomRight is cleared, the camera keeps its last rect instead of throwing.
            Assert.Contains("rect=(0.25, 0.25, 0.5, 0.375)", Do("wait 0.1", "show ViewportCamera"));
            Assert.DoesNotContain(Debug.history, l => l.StartsWith("Exception"));
        }
        finally { Screen.width = w; Screen.height = h; }
    }

    [Fact]
    public void ShopsTweenStartsWhereItStandsAt0_1s()
    {
        StartScene();
        Find("Shop").transform.localPosition = new Vector3(0, -500, 0);
        Assert.Contains("TweenPosition from=(0, -800, 0)", Do("show Shop"));
        // The tween's start point is taken from where the shop stands 0.1 s after start, not from
        // where it stood when the scene was built.
        Assert.Contains("TweenPosition from=(0, -500, 0)", Do("wait 0.1", "show Shop"));
    }

    [Fact]
    public void SyncTapsTurnTheGyroOnAndOffTiltSetsLevel()
    {
        StartScene();
        // Tilting the device changes Level while sync is on: 0.15 after the first tilt and 0.4
        // after the second.
        string on = Do("click Sync", "tilt 0.5 0.5 0.5", "show Sync", "show Main Camera", "tilt 2 0 0", "show Main Camera");
        foreach (string s in new[] { "sync on", "SyncAim active=True", "SyncPanel active=True", "gyro=True Level=0.15", "gyro=True Level=0.4" })
            Assert.Contains(s, on);
        string off = Do("click Sync", "show Sync", "show Main Camera");
        foreach (string s in new[] { "sync off", "SyncPanel active=False", "gyro=False Level=0" }) Assert.Contains(s, off);
        Find("SyncAim").SetActive(false);
        Find("SyncItems").transform.Find("SyncPanel/SyncDot").gameObject.SetActive(false);
        // With SyncAim and SyncDot switched off by hand, the next sync tap leaves SyncAim
        // inactive.
        Assert.Contains("SyncAim active=False", Do("click Sync", "show Sync"));
    }

    [Fact]
    public void GogoTapsToggleTheFlagAndSprite()
    {
        // The saved ali flag selects the start sprite, and each tap saves the flag's new value.
        PlayerPrefs.SetInt("ali", 1);
        StartScene();
        Assert.Contains("sprite=scroll  ", Do("show gogo"));
        string on = Do("click gogo", "show gogo", "prefs"), off = Do("click gogo", "show gogo", "prefs");
        Assert.True(on.Contains("sprite=theme off") && on.Contains("ali = 1"));
        Assert.True(off.Contains("sprite=scroll  ") && off.Contains("ali = 0"));
    }

    [Fact]
    public void EquippedItemsShowAndAStoredOneMovesAcross()
    {
        StartScene();
        // The EquipItems component on Character is already gone once the scene has started.
        Assert.Null(Find("Character").GetComponent<EquipItems>());
        Assert.True(Text("WeaponSlot").EndsWith("Sword") && Text("ShieldSlot").EndsWith("Shield") && Text("HeadSlot") == "");
        Assert.Equal("Sword model(Clone)", Kids("WeaponPoint"));
        Do("click StorageSlot0", "click WeaponSlot");
        Assert.True(Text("WeaponSlot") == "Sound Axe" && Text("StorageSlot0") == "");
        Assert.Equal("Axe model(Clone)", Kids("WeaponPoint"));
        Do("click StorageSlot0");
        // Tapping the storage slot again after the swap puts the sword back into storage.
        Assert.EndsWith(" Sword", Text("StorageSlot0"));
    }

    [Fact]
    public void AnUnknownIdIsWarnedAndEquipItemsGoes()
    {
        Engine.Load(Scene.Build);
        // Set before the first frame, so the component starts with id 9, which has no item, and id
        // 3.
        Find("Character").GetComponent<EquipItems>().itemIDs = new[] { 9, 3 };
        EquipItems none = Add<EquipItems>(new GameObject("None"));
        Engine.Frame(1f / 60f);
        Assert.Contains("Warning: Can't resolve the item ID of 9", Debug.history);
        Assert.Equal("Helmet model(Clone)", Kids("HeadPoint"));
        // Unity's overloaded equality makes a destroyed component compare equal to null. An
        // EquipItems on an object without equipment is removed and adds no InvEquipment.
        Assert.True(none == null && Find("None").GetComponent<InvEquipment>() == null);
    }

    [Fact]
    public void RandomItemEquipsFromTheFirstDatabase()
    {
        StartScene();
        InvDatabase db = Find("ItemDatabase").GetComponent<InvDatabase>();
        // Leaving only the Helmet makes the random pick predictable. The database is then emptied
        // to check that a pick from no items logs no exception.
        db.items.RemoveAll(i => i.name != "Helmet");
        Do("click RandomItem");
        Assert.EndsWith(" Helmet", Text("HeadSlot"));
        db.items.Clear();
        Do("click RandomItem");
        Assert.DoesNotContain(Debug.history, l => l.StartsWith("Exception"));
    }
}
