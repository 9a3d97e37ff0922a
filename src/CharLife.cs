using UnityEngine;

/// <summary>
/// A character's health; at 0 it dies, and a dead AI character stops acting.
/// </summary>
public class CharLife : MonoBehaviour
{
    public float MaxHealth = 100;
    public float currentHealth = 100;

    public float CurrentHealth { get { return currentHealth; } }

    public void RestoreHealth()
    {
        currentHealth = MaxHealth;
    }

    /// <summary>hitTime is how long the hit shows on the character, which is the renderer's part.</summary>
    public void TakeDamage(float amount, GameObject from, float hitTime)
    {
        if (currentHealth <= 0) return;
        currentHealth = Mathf.Max(0, currentHealth - amount);
        if (currentHealth <= 0 && GetComponent<AICharacter>()) Destroy(GetComponent<AICharacter>());
    }
}
