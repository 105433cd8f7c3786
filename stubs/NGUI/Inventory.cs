// Small working replacement of the NGUI inventory example's data and slots that src/ calls
// (not NGUI): item databases, items, equipment with attachment points, storage and slots.
using System;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;

[Serializable]
public class InvBaseItem
{
    public enum Slot { None, Weapon, Shield, Head, Body, Hands, Feet }

    public int id16;
    public string name;
    public Slot slot;
    public int minItemLevel = 1;
    public int maxItemLevel = 10;
    public GameObject attachment;
}

public class InvGameItem
{
    public enum Quality { Poor, Plain, Worn, Sound, Fine, Keen, Rare, Noble, Grand, Mythic, Heroic, Divine }

    public Quality quality = Quality.Sound;
    public int itemLevel = 1;
    public readonly InvBaseItem baseItem;

    public InvGameItem(int id, InvBaseItem bi) { baseItem = bi; }

    public string name { get { return quality + " " + baseItem.name; } }
}

public class InvDatabase : MonoBehaviour
{
    public List<InvBaseItem> items = new List<InvBaseItem>();

    /// <summary>The databases in the scene.</summary>
    public static InvDatabase[] list { get { return (InvDatabase[])FindObjectsOfType(typeof(InvDatabase)); } }

    /// <summary>The item with that ID in any database, or null.</summary>
    public static InvBaseItem FindByID(int id)
    {
        foreach (InvDatabase db in list)
        {
            InvBaseItem item = db.items.Find(i => i.id16 == id);
            if (item != null) return item;
        }
        return null;
    }
}

/// <summary>One item a slot; a change attaches the item's model at the slot's attachment point.</summary>
public class InvEquipment : MonoBehaviour
{
    readonly Dictionary<InvBaseItem.Slot, InvGameItem> items = new Dictionary<InvBaseItem.Slot, InvGameItem>();

    public InvGameItem GetItem(InvBaseItem.Slot slot)
    {
        InvGameItem item;
        return items.TryGetValue(slot, out item) ? item : null;
    }

    public bool Equip(InvGameItem item)
    {
        return item != null && Replace(item.baseItem.slot, item) != item;
    }

    /// <summary>Puts the item in the slot and returns the one it held; an item of another slot comes back.</summary>
    public InvGameItem Replace(InvBaseItem.Slot slot, InvGameItem item)
    {
        if (item != null && item.baseItem.slot != slot) return item;
        InvGameItem previous = GetItem(slot);
        items[slot] = item;
        // InvAttachmentPoint is the app's script, found by name from this library.
        Stack<Transform> stack = new Stack<Transform>();
        stack.Push(transform);
        while (stack.Count > 0)
        {
            Transform t = stack.Pop();
            foreach (Transform child in t) stack.Push(child);
            foreach (Component point in t.gameObject.components.ToArray())
            {
                Type type = point.GetType();
                if (type.Name == "InvAttachmentPoint" && (InvBaseItem.Slot)type.GetField("slot").GetValue(point) == slot)
                    type.GetMethod("Attach").Invoke(point, new object[] { item != null ? item.baseItem.attachment : null });
            }
        }
        return previous;
    }
}

public class UIItemStorage : MonoBehaviour
{
    public int maxItemCount = 8;
    readonly Dictionary<int, InvGameItem> items = new Dictionary<int, InvGameItem>();

    public InvGameItem GetItem(int slot)
    {
        InvGameItem item;
        return items.TryGetValue(slot, out item) ? item : null;
    }

    /// <summary>Puts the item in the slot and returns the one it held.</summary>
    public InvGameItem Replace(int slot, InvGameItem item)
    {
        if (slot < 0 || slot >= maxItemCount) return item;
        InvGameItem previous = GetItem(slot);
        items[slot] = item;
        return previous;
    }
}

/// <summary>Shows the observed item's name; a click swaps it with the item held.</summary>
public abstract class UIItemSlot : MonoBehaviour
{
    public UILabel label;
    static InvGameItem mDraggedItem;

    protected abstract InvGameItem observedItem { get; }
    protected abstract InvGameItem Replace(InvGameItem item);

    void OnClick() { mDraggedItem = Replace(mDraggedItem); }

    void Update()
    {
        InvGameItem item = observedItem;
        label.text = item != null ? item.name : "";
    }
}
