/*
 * Keeps a Canvas window drawn above other canvases: enabling or showing it makes it the last
 * sibling and sets its sorting order one above the highest found, while closing destroys its
 * GameObject.
 */
using UnityEngine;

[RequireComponent(typeof(Canvas))]
public class BaseWindow : MonoBehaviour
{
	protected virtual void OnEnable()
	{
		SetToFront();
	}

    private void SetToFront()
    {
        this.transform.SetAsLastSibling();

        Canvas[] canvases = FindObjectsOfType<Canvas>();
        if (canvases.Length > 0)
        {
            System.Array.Sort(canvases, (x, y) =>
            {
                if (x.sortingOrder > y.sortingOrder)
                {
                    return 1;
                }
                else if (x.sortingOrder < y.sortingOrder)
                {
                    return -1;
                }
                else
                {
                    return 0;
                }
            });

            // The ascending sort leaves the highest order last, so orders 0, 5, 3 give this canvas
            // 6.
            this.GetComponent<Canvas>().sortingOrder = canvases[canvases.Length - 1].sortingOrder + 1;
        }
    }

    protected virtual void Show()
	{
        this.SetToFront();
    }
	
	protected virtual void Close()
    {
        GameObject.Destroy(gameObject);
    }
}
