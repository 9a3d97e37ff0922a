/*
 * When a Player-tagged collider enters its trigger, the item reports a pickup to the parent job
 * and destroys itself.
 */
using UnityEngine;

public class FindableItem : MonoBehaviour
{
    void OnTriggerEnter( Collider other )
    {
        if ( other.gameObject.CompareTag( "Player" ) )
        {
            GetComponentInParent<FindSeveralItemsJob>().IncrementCount();
            Destroy( this.gameObject );
        }
    }
}
