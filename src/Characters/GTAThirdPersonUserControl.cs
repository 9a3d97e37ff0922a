using UnityEngine;

namespace UnityStandardAssets.Characters.ThirdPerson
{
    /// <summary>
    /// The player's control component; the camera follows the character whose one is enabled.
    /// </summary>
    public class GTAThirdPersonUserControl : MonoBehaviour
    {
    }
}
