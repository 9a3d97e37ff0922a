/*
 * Counts child item pickups and completes the parent quest once every item found among the
 * children at Start has been collected.
 */
using UnityEngine;

public class FindSeveralItemsJob : MonoBehaviour
{
    private int _objectCount = 0;
    private FindableItem[] _objectsToFind = new FindableItem[]{};
    private void Start()
    {
        _objectsToFind = this.GetComponentsInChildren<FindableItem>();
    }

    public void IncrementCount()
    {
        _objectCount++;

        // Each call at or beyond the total calls Completed again.
        if (_objectCount >= _objectsToFind.Length)
        {
            GetComponentInParent<BaseQuest>().Completed(true);
        }

    }
}
