using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The upgrade panel's count of the hero's upgrade points.
/// </summary>
[RequireComponent(typeof(Text))]
public class TextCurExpPoints : MonoBehaviour
{
    /// <summary>
    /// The points held when the panel opened: minus takes back only points spent since.
    /// </summary>
    public static int exp_zapas;

    void OnEnable()
    {
        exp_zapas = CharParameters_Kostil.inst.ExpirencePoints;
        CharParameters_Kostil.inst.onChangeExpirence.AddListener(ShowPoints);
        ShowPoints(exp_zapas);
    }

    void OnDisable()
    {
        CharParameters_Kostil.inst.onChangeExpirence.RemoveListener(ShowPoints);
    }

    void ShowPoints(int points)
    {
        GetComponent<Text>().text = points.ToString();
    }
}
