/*
 * Builds a twelve-key piano by hand with a changepiano beside it. The test checks that each press
 * and release of changepiano moves to the next clip set, two, three and then back to one, with the
 * label and the key sounds following. Set makes twelve one-second clips named name_0 to name_11.
 * Sounding lists the names of the one-shots played on the root's AudioSource.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class PianoTests : SceneTest
{
    GameObject root;
    changepiano changer;

    AudioClip[] Set(string name)
    {
        return Enumerable.Range(0, 12).Select(i => Clip(name + "_" + i, 1f)).ToArray();
    }

    /// <summary>12Keys > keys > key1..key12 > 12Keys_key_collider1, and changepiano beside it.</summary>
    void Build()
    {
        Engine.Load(() =>
        {
            root = new GameObject("12Keys");
            Add<AudioSource>(root);
            A12KeysScr keys = Add<A12KeysScr>(root);
            GameObject container = Child(root, "keys");
            for (int i = 1; i <= 12; i++)
            {
                GameObject key = Child(container, "key" + i);
                Add<UITexture>(key).mainTexture = Tex("key off");
                Add<A12KeysKeyScr>(key);
                Add<A12KeysColliderScr>(Child(key, "12Keys_key_collider1"));
            }
            GameObject go = new GameObject("changepiano");
            changer = Add<changepiano>(go);
            changer.A12Keys_prefab = root;
            changer.LabelOfNumber = new GameObject("number");
            Add<UILabel>(changer.LabelOfNumber).text = "1";
            changer.Clip_piano1_0 = Set("one");
            changer.Clip_piano2_0 = Set("two");
            changer.Clip_piano3_0 = Set("three");
            // The keys start on set one, which matches the label "1" and the currentNumber of 1
            // that SceneTest sets.
            keys.Clips = changer.Clip_piano1_0;
            keys.Tex_on = Tex("key on");
        });
        Engine.Frame(1f / 60f);
    }

    /// <summary>
    /// The keys sit under the root's first child, keys, in order, so Key(i) is key i.
    /// </summary>
    GameObject Key(int i) { return root.transform.GetChild(0).GetChild(i - 1).gameObject; }
    GameObject Collider(int i) { return Key(i).transform.GetChild(0).gameObject; }
    string[] Sounding() { return root.GetComponent<AudioSource>().oneShots.Select(c => c.name).ToArray(); }

    [Fact]
    public void ChangepianoCyclesTheSetsWithLabelAndKeyClips()
    {
        Build();
        foreach (string set in new[] { "two", "three", "one" })
        {
            Press(changer.gameObject, true);
            Press(changer.gameObject, false);
            Assert.Equal(set == "two" ? "2" : set == "three" ? "3" : "1", changer.LabelOfNumber.GetComponent<UILabel>().text);
            // Key 5 plays index 4 of the current set, for example two_4. Contains is used because
            // earlier one-shots stay in the list.
            Press(Collider(5), true);
            Press(Collider(5), false);
            Assert.Contains(set + "_4", Sounding());
        }
    }
}
