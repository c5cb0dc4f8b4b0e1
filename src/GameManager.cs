using UnityEngine;

/// <summary>
/// Holds the scene's player object for the scripts that aim at it, follow it or read its stats.
/// </summary>
public class GameManager : MonoBehaviour {

	public GameObject Player;

	private static GameManager _instance;
	public static GameManager instance{
		get{
			if(_instance==null){
				_instance=FindObjectOfType<GameManager>();
			}
			return _instance;
		}
	}
}
