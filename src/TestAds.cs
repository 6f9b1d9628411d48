/*
 * Shows a loading panel while two loads run independently: a cloud book fetch by bookId and an ad
 * data load that reports back through a listener. Each callback appends a status line to charText
 * and sets its own flag. Whichever callback arrives second hides the panel, so the order of
 * arrival doesn't matter. OnDestroy removes the listener.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using TeldeZo.BalanceAndEvents;
using System;
using UnityEngine.UI;

public class TestAds : MonoBehaviour
{
	[SerializeField] private GameObject loadingPanel;
	[SerializeField] private Text charText;
	[SerializeField] private string bookId;

	bool adsLoaded, balanceLoaded;

	#region UI
	void Start ()
	{
		loadingPanel.SetActive (true);

		LANRIDORCloud.FetchBook (bookId, OnLoad);

		GBNHZinit.AddOnLoadListener (OnAdsLoad);
		charText.text = "Загрузка данных..\n";
	}
	void OnDestroy ()
	{
		GBNHZinit.RemoveOnLoadListener (OnAdsLoad);
	}
	void OnAdsLoad (bool ok)
	{
		charText.text += ok ? "Загружены данные по Crosspromo и Youtube\n" : "Не загружены данные по Crosspromo и Youtube\n";
		adsLoaded = true;
		if (balanceLoaded)
			loadingPanel.SetActive (false);
	}
	/// <summary>
	/// Callbacks for other book ids are ignored. The sheet is read even when the fetch failed, and
	/// the status text then names the file as the data source.
	/// </summary>
	void OnLoad (string id, bool succsess)
	{
		if (id == bookId)
		{
			// A null result means the sheet had no rows to show, so only a status line is added.
			CharInfo[] charInfos = LANRIDORCloud.ReadSheet<CharInfo> (bookId, "characters");
			if (charInfos != null)
			{
				charText.text += !succsess ? "<color=red>Облако недоступно</color>\nЗагружены данные из <b>файла</b>\n" : "Облако доступно\nЗагружены данные из <b>облака</b>\n";
				for (int i = 0; i < charInfos.Length; i++)
					charText.text += string.Concat (i, " - ", charInfos [i].name, " (", charInfos [i].age, ") <color=red>", charInfos [i].health, "</color>\n");
			} else
				charText.text += !succsess ? "<color=red>Облако недоступно</color>\nДанных в файле нет\n" : "Облако доступно\nДанных нет\n";

			balanceLoaded = true;
			if (adsLoaded)
				loadingPanel.SetActive (false);
		}
	}

	public void Restart ()
	{
		loadingPanel.SetActive (true);
		// Scene index 0 is the first scene in the build list, so the whole test restarts.
		SceneManager.LoadScene (0);
	}

	public void Reward ()
	{
		charText.text = "Reward\n";
	}
	#endregion

	#region Balance
	[Serializable] public class CharInfo
	{
		public string name;
		public int age;
		public float health;
	}
	#endregion
}
