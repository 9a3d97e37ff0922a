/*
 * Button handler that spends one aid kit to call RestoreHealth. Start hooks up the click, and
 * OnEnable looks up the player's inventory again each time the button becomes active.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Xml.Serialization;

public class UseAid : MonoBehaviour
{

    private CharInventory _characterInventory;
    // Use this for initialization
    void Start()
    {
        GetComponent<Button>().onClick.AddListener(Click);
        
    }
    private void OnEnable()
    {
        FindPlayer();
    }
    private void FindPlayer()
    {
        GameObject player = GameObject.FindGameObjectWithTag("Player");
        if (player != null) _characterInventory = player.GetComponent<CharInventory>();
    }

    private void Click()
    {
        // Max_health is scaled by 100 here. With Max_health 1, a kit can be used while
        // CurrentHealth is below 100.
        if (_characterInventory.AidKit > 0 && (CharParameters_Kostil.inst.clf.CurrentHealth < CharParameters_Kostil.inst.Max_health * 100f))
        { _characterInventory.AidKit--; CharParameters_Kostil.inst.clf.RestoreHealth(); }
    }
}
