/*
 * Pivot that follows Player's position, yawed from the player's heading by smoothed horizontal
 * input, frozen while dead.
 */
using UnityEngine;
using UnityStandardAssets.CrossPlatformInput;

public class ZeroRotation : MonoBehaviour {
    Transform tr;
    public Transform Player;

    float RotateHor = 340;
    public float RotateHorMultiplier = 1;
    float rotat;


    ChopperControls chopperControls;

    void Start()
    {
        tr = transform;
        chopperControls = Player.GetComponent<ChopperControls>();
    }

    void FixedUpdate()
    {
        if (!MenuManagerCity.instance.DieCycle)
        {
            tr.position = Player.position;
            if (!chopperControls.OnTheHelipad)
            {
                // Eases toward the input target by about 10% per 0.02 s step. The value is held
                // while on the helipad.
                rotat = Mathf.Lerp(rotat, CrossPlatformInputManager.GetAxis("Horizontal") * RotateHor * RotateHorMultiplier, Time.deltaTime * 5);
            }
            tr.eulerAngles = new Vector3(0, Player.eulerAngles.y + Time.deltaTime * rotat, 0);
        }
    }

    void LateUpdate()
    {
        // Repeats the position copy after the frame's updates so the pivot matches the player when
        // rendered.
        tr.position = Player.position;
    }
}
