using UnityEngine;

namespace CharacterAIBehaviour.Neutral
{
    /// <summary>
    /// The AI's state at rest: once at its point it walks on to a new one over the terrain, in a
    /// random direction.
    /// </summary>
    public class WalkAIBehaviour : NeutralAIBehaviour
    {
        public WalkAIBehaviour(AICharacter character) : base(character)
        {
        }

        public override void OnFixedUpdate()
        {
            if (!_character.HasArrived) return;
            Vector3 point = GetWayPointOnTerrain(Quaternion.Euler(0, Random.Range(0f, 360f), 0) * Vector3.forward);
            if (point != Vector3.zero) _character.Follow(point);
        }
    }
}
