/*
 * Button handler that spends one energy drink to set stamina to its maximum. Start hooks up the
 * click, and OnEnable looks up the player's inventory again each time the button becomes active.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Xml.Serialization;

public class UseEnergetic : MonoBehaviour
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
        // If no object is tagged Player, the field keeps whatever value it had before.
        if (player != null) _characterInventory = player.GetComponent<CharInventory>();
    }

    private void Click()
    {
        if((_characterInventory.EnergyDrink > 0)&& (CharParameters_Kostil.inst.tpc.staminaParam < CharParameters_Kostil.inst.Max_stamina))
            { _characterInventory.EnergyDrink--; CharParameters_Kostil.inst.tpc.staminaParam = CharParameters_Kostil.inst.Max_stamina; }
    }
}
