using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The NPC prefabs, each with its type and key name.
/// </summary>
public class NpcAsset : MonoBehaviour
{
    [System.Serializable]
    public class Npc
    {
        public string keyName;
        public string npcType;
        public Transform prefab;
    }

    public static NpcAsset Instance;

    public List<Npc> npcs = new List<Npc>();

    void Awake()
    {
        Instance = this;
    }

    public Transform GetRandomNpc(string npcType)
    {
        List<Npc> ofType = npcs.FindAll(npc => npc.npcType == npcType);
        return ofType[Random.Range(0, ofType.Count)].prefab;
    }

    public Transform GetExactNpc(string keyName)
    {
        return npcs.Find(npc => npc.keyName == keyName).prefab;
    }
}
