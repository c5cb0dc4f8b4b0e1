using UnityEngine;

/// <summary>
/// Base of the army bots (TankBot, ConvoyBot). Stats turns it off so a dead ground bot stops choosing
/// destinations; a helicopter bot is aimed at through its Helicopter transform.
/// </summary>
public class ArmyBot : MonoBehaviour {

	public enum BotType{Ground, Helicopter};
	public BotType botType;
	public Transform Helicopter;
}
