using UnityEngine;

/// <summary>
/// The HUD; shows and hides its car-enter and pick-up buttons.
/// </summary>
public class GTAUIManager : MonoBehaviour
{
    public static GTAUIManager inst;

    public GameObject carEnterBtn;
    public GameObject pickUpObjectBtn;

    void Awake()
    {
        inst = this;
    }

    public bool IsCarEnterBtnActive
    {
        get { return carEnterBtn.activeSelf; }
        set { carEnterBtn.SetActive(value); }
    }

    public bool IsPickUpObjectBtnActive
    {
        get { return pickUpObjectBtn.activeSelf; }
        set { pickUpObjectBtn.SetActive(value); }
    }
}
