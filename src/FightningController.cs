using System.Collections.Generic;
using UnityStandardAssets.Characters.ThirdPerson;

/// <summary>
/// Lets only a few enemies strike the player at once; the others wait, and a dead one frees its place.
/// </summary>
public class FightningController
{
    public static readonly FightningController Instance = new FightningController();

    public int maxActiveEnemies = 2;
    private readonly List<GTAThirdPersonCharacter> _activeEnemies = new List<GTAThirdPersonCharacter>();

    public bool IsActiveEnemy(GTAThirdPersonCharacter character)
    {
        _activeEnemies.RemoveAll(enemy => !enemy || enemy.GetComponent<CharLife>().CurrentHealth <= 0);
        if (_activeEnemies.Contains(character)) return true;
        if (_activeEnemies.Count >= maxActiveEnemies) return false;
        _activeEnemies.Add(character);
        return true;
    }
}
