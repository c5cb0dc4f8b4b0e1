/*
 * Spins the rotor about RotorAxis at a jittered 1100–1250 degrees per second, scaled by the rotor
 * sound's pitch. That sound comes from ChopperControls, or from a parent AudioSource in the menu
 * scene.
 */
using UnityEngine;

public class ChopperRotorAutoRotation : MonoBehaviour {

	private Transform tr;
	public Vector3 RotorAxis;

	private AudioSource RotorSound;

    public bool MenuScene;

	void Start()
    {
		tr=transform;
        if (!MenuScene){
            RotorSound=ChopperControls.instance.RotorSound;
		}  else
        {
            RotorSound = GetComponentInParent<AudioSource>();
        }
	}

	void Update () {
		tr.Rotate(RotorAxis*Random.Range(1100f,1250f)*Time.deltaTime*RotorSound.pitch,Space.Self);
	}

}
