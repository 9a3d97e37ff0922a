/// <summary>
/// Enemies a quest spawns: count random ones of npcType, or count of the one named keyName.
/// </summary>
[System.Serializable]
public class EnemyItem
{
    public int count;
    public bool isRandom;
    public string npcType;
    public string keyName;
}
