/*
 * Sets up each test class in a newly loaded Game scene, with saved preferences wiped and aim mode
 * off. Test parallelization is disabled for the whole assembly because every test drives the same
 * engine through Host. Helpers create a component on a new object at a position, create inactive
 * objects to configure before they wake, and create characters. Time advances in whole Host
 * frames.
 */
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using UnityStandardAssets.Characters.ThirdPerson;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Each test starts in a new scene of a new install.</summary>
public abstract class SceneTest
{
    protected SceneTest()
    {
        Restart();
        // Preferences are cleared only here. Restart alone keeps them, which lets tests check what
        // survives a restart.
        PlayerPrefs.DeleteAll();
        TargetImage.IsAimModeOn = false;
    }

    /// <summary>Ends the scene, as closing the game does.</summary>
    protected static void Restart()
    {
        SceneManager.LoadScene("Game");
        // The load takes effect on the following step, so the new scene is in place before the
        // caller goes on.
        Host.Step();
    }

    /// <summary>
    /// The frame count is the truncated quotient, so any duration shorter than one Host.Frame
    /// advances nothing.
    /// </summary>
    protected static void Seconds(float seconds) { Host.Step((int)(seconds / Host.Frame)); }

    /// <summary>An inactive object with these components, to be set up and then woken.</summary>
    protected static GameObject Inactive(string name, params Type[] components)
    {
        var go = new GameObject(name);
        // Components added while the object is inactive do not wake until a later SetActive(true),
        // so callers can set fields first.
        go.SetActive(false);
        foreach (Type type in components) go.AddComponent(type);
        return go;
    }

    protected static T Add<T>(string name, Vector3 position, Transform parent = null) where T : Component
    {
        var go = new GameObject(name);
        go.transform.parent = parent;
        go.transform.position = position;
        return go.AddComponent<T>();
    }

    protected static void Click(Component button) { button.GetComponent<Button>().Click(); }

    protected static string Notice() { return UnityEngine.Object.FindObjectsOfType<UINotification>().Last().GetComponent<Text>().text; }

    /// <summary>A character with a 1 x 2 x 1 body, a spine, bare hands and the weapons given, owned.</summary>
    protected static GTAThirdPersonCharacter Character(string name, Vector3 position, bool ai, params Weapon.WeaponID[] weapons)
    {
        GameObject go = Inactive(name, typeof(Collider), typeof(Rigidbody), typeof(CharLife), typeof(Animator), typeof(Inventory));
        go.transform.position = position;
        go.GetComponent<Collider>().center = new Vector3(0, 1, 0);
        go.GetComponent<Collider>().size = new Vector3(1, 2, 1);
        go.GetComponent<Rigidbody>().mass = 80;
        new GameObject("Spine").transform.parent = go.transform;
        go.transform.Find("Spine").position = position + new Vector3(0, 1.2f, 0);
        // Bare hands are prepended, so every character carries noWeapon ahead of the weapons
        // given.
        foreach (Weapon.WeaponID id in weapons.Prepend(Weapon.WeaponID.noWeapon))
        {
            // Ids up to knife become melee weapons and the rest ranged ones, each a child placed
            // one unit above the character's feet.
            Weapon weapon = id <= Weapon.WeaponID.knife ? (Weapon)Add<MeeleeWeapon>(id.ToString(), position + Vector3.up, go.transform) : Add<RangedWeapon>(id.ToString(), position + Vector3.up, go.transform);
            weapon.weaponID = id;
            go.GetComponent<Inventory>().AddWeapon(id);
        }
        // The character component is added after the inventory and weapons exist, and the AI after
        // it, all before the object wakes.
        GTAThirdPersonCharacter character = go.AddComponent<GTAThirdPersonCharacter>();
        if (ai) go.AddComponent<AICharacter>();
        go.SetActive(true);
        return character;
    }
}
