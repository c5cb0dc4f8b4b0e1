/*
 * Shows a loading panel while two separate loaders report back, appending a status line from each
 * to a Text. The ads callback and the spreadsheet callback each set their own flag and hide the
 * panel once both flags are set, in either order. The spreadsheet callback also lists every
 * character row it reads.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class TestAds : MonoBehaviour
{
	#pragma warning disable 0649
	[SerializeField] GameObject loadingPanel;
	[SerializeField] Text charText;
	#pragma warning restore 0649

	/// <summary>
	/// Only load events whose id equals this spreadsheet id are handled.
	/// </summary>
	[SerializeField] private string bookId;

	// Use this for initialization
	void Start ()
	{
		charText.text = "Загрузка данных..\n";	
	}

	#region Ads

	private void OnEnable()
	{
		loadingPanel.SetActive(true);
		// Loading panel stays visible until both OnAdsLoad and OnLoad report, whether loading succeeded or not.
		GBNHZinit.AddOnLoadListener(OnAdsLoad);
		GBNCloud.AddOnLoadListener(OnLoad);
	}

	/// <summary>
	/// Each enable adds both listeners and each disable removes them, keeping registrations paired.
	/// </summary>
	private void OnDisable()
	{
		GBNHZinit.RemoveOnLoadListener(OnAdsLoad);
		GBNCloud.RemoveOnLoadListener(OnLoad);
	}

	bool adsLoaded = false;

	void OnAdsLoad(bool ok)
	{
		charText.text += (ok == false) ? "Не загружены данные по Crosspromo и Youtube\n" : "Загружены данные по Crosspromo и Youtube\n";
		adsLoaded = true;
		if (balanceLoaded == true) loadingPanel.SetActive(false);
	}

	#endregion

	#region GBUlitity
	bool balanceLoaded = false;

	void OnLoad(string id, bool succsess)
	{
		if (id == bookId) // don't mixup balance systems! check spreadsheet id
		{
			// A null result writes the no-data message; the success flag only chooses between the
			// cloud wording and the file wording.
			CharInfo[] chr = GBNCloud.ReadSheet<CharInfo>(bookId, "characters");
			if (chr != null) 
			{
				charText.text += (succsess == false) ? "<color=red>Облако недоступно</color>\nЗагружены данные из <b>файла</b>\n" : "Облако доступно\nЗагружены данные из <b>облака</b>\n";
				for (int i = 0; i < chr.Length; i++)
				{
					// Each row is written as index, name, age in parentheses, then health in red.
					charText.text += i + " - " + chr[i].name + " (" + chr[i].age + ") <color=red>"+ chr[i].health + "</color>\n"; 
				}
			}
			else 
			{
				charText.text += (succsess == false) ? "<color=red>Облако недоступно</color>\nДанных в файле нет\n" : "Облако доступно\nДанных нет\n";
			}
			balanceLoaded = true;
			if (adsLoaded == true)
			{
				loadingPanel.SetActive(false);
			}
		}
	}

	[System.Serializable]
	public class CharInfo
	{
		public string name;
		public int age;
		public float health;
	}

	#endregion


	public void Restart()
	{
		loadingPanel.SetActive(true);
		// Reloads the scene at build index 0, showing the panel first.
		SceneManager.LoadScene(0);
	}

	public void Reward()
	{
		// Replaces the whole status text rather than appending to it.
		charText.text = "Reward\n";
	}
}
