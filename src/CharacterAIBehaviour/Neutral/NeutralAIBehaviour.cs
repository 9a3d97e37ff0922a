/*
 * Base for neutral AI behaviours: the constructor caches the character's transform and
 * third-person controller, subclasses override OnFixedUpdate, and GetWayPointOnTerrain offers them
 * a reachable ground point.
 */
using UnityEngine;
using UnityStandardAssets.Characters.ThirdPerson;
namespace CharacterAIBehaviour.Neutral
{
    public abstract class NeutralAIBehaviour
    {
        protected AICharacter _character = null;
        protected Transform _transform = null;
        protected GTAThirdPersonCharacter _characterController = null;

        public NeutralAIBehaviour(AICharacter character)
        {
            _character = character;
            _transform = _character.transform;
            _characterController = _transform.GetComponent<GTAThirdPersonCharacter>();
        }

        public virtual void OnFixedUpdate()
        {

        }

        /// <summary>
        /// Returns Vector3.zero as "no waypoint" when anything blocks the path or the ground isn't
        /// terrain.
        /// </summary>
        protected Vector3 GetWayPointOnTerrain(Vector3 dir, float dist = 10)
        {
            // Raised one unit so the ray clears the ground under the character.
            var origin = new Vector3(_transform.position.x, _transform.position.y + 1, _transform.position.z);
            if (Physics.Raycast(origin, dir, dist))
            {
                return Vector3.zero;
            }

            RaycastHit hit;
            // Probes two units down from the end point, and accepts only colliders under a root
            // named "Terrain".
            if (Physics.Raycast(origin + (dir * dist), Vector3.down, out hit, 2) && hit.collider.transform.root.name == "Terrain")
            {
                return hit.point;
            }

            return Vector3.zero;
        }
    }
}
