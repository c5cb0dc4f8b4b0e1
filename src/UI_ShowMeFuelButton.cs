/*
 * Trigger zone that shows the fuel button and sets OnTheHelipad while a Player-tagged collider is
 * inside, and clears both on exit.
 */
using UnityEngine;

public class UI_ShowMeFuelButton : MonoBehaviour {

    ChopperControls chopperControls;


    private void Start()
    {
        chopperControls = GameManager.instance.Player.GetComponent<ChopperControls>();
    }
    void OnTriggerEnter(Collider other)
    {
        if (other.CompareTag("Player"))
        {
            MenuManagerCity.instance.FuelButton.SetActive(true);
            chopperControls.OnTheHelipad = true;
        }
    }

    void OnTriggerExit(Collider other)
    {
        if (other.CompareTag("Player"))
        {
            MenuManagerCity.instance.FuelButton.SetActive(false);
            chopperControls.OnTheHelipad = false;
        }
    }
}
