/*
 * Shows and hides the covered-dice bowl and its results. KratipSetup closes the bowl and hides the
 * current result and every history slot. OpenKratip swaps to the open sprite and scatters three
 * dice at random spots. ShowRstAndHistory reveals the current result plus one history slot, and
 * HideResult hides only the current result.
 */
using UnityEngine;

public class KratipManagerMP : MonoBehaviour
{
	public GameObject goClose;

	public GameObject goOpen;

	public GameObject goDiceShow1;

	public GameObject goDiceShow2;

	public GameObject goDiceShow3;

	public GameObject kratipObj;

	public TextMesh txtResult;

	public ResultDice currentResult;

	public ResultDice[] historyResults;

	/// <summary>
	/// Only reached through KratipSetup, so closing always happens before results are hidden.
	/// </summary>
	private void Init()
	{
		CloseKratip();
		InitRstAndHistory();
	}

	public void InitRstAndHistory()
	{
		txtResult.GetComponent<MeshRenderer>().enabled = false;
		currentResult.rstDice1.SetActive(false);
		currentResult.rstDice2.SetActive(false);
		currentResult.rstDice3.SetActive(false);
		for (int i = 0; i < historyResults.Length; i++)
		{
			historyResults[i].rstDice1.SetActive(false);
			historyResults[i].rstDice2.SetActive(false);
			historyResults[i].rstDice3.SetActive(false);
		}
	}

	public void HideResult()
	{
		txtResult.GetComponent<MeshRenderer>().enabled = false;
		currentResult.rstDice1.SetActive(false);
		currentResult.rstDice2.SetActive(false);
		currentResult.rstDice3.SetActive(false);
	}

	/// <summary>
	/// count is one-based: count 3 reveals historyResults[2]; past the array length only the
	/// current result shows.
	/// </summary>
	public void ShowRstAndHistory(int count)
	{
		txtResult.GetComponent<MeshRenderer>().enabled = true;
		currentResult.rstDice1.SetActive(true);
		currentResult.rstDice2.SetActive(true);
		currentResult.rstDice3.SetActive(true);
		if (count > historyResults.Length)
		{
			return;
		}
		int historyIdx = count - 1;
		historyResults[historyIdx].rstDice1.SetActive(true);
		historyResults[historyIdx].rstDice2.SetActive(true);
		historyResults[historyIdx].rstDice3.SetActive(true);
	}

	public void KratipSetup()
	{
		Init();
	}

	public void CloseKratip()
	{
		goClose.SetActive(true);
		goOpen.SetActive(false);
		goDiceShow1.SetActive(false);
		goDiceShow2.SetActive(false);
		goDiceShow3.SetActive(false);
	}

	public void OpenKratip()
	{
		goClose.SetActive(false);
		goOpen.SetActive(true);
		Vector2 kratipPos = kratipObj.transform.position;
		// X values ignore the bowl's x, while y is offset from it: dice 1 lands left and low, dice
		// 2 centred and high, dice 3 right and low.
		Vector2 dice1Pos = new Vector2(Random.Range(-0.3f, -0.5f), kratipPos.y + Random.Range(-0.24f, -0.04f));
		Vector2 dice2Pos = new Vector2(Random.Range(-0.2f, 0.2f), kratipPos.y + Random.Range(0.26f, 0.46f));
		Vector2 dice3Pos = new Vector2(Random.Range(0.3f, 0.5f), kratipPos.y + Random.Range(-0.24f, -0.04f));
		goDiceShow1.SetActive(true);
		goDiceShow1.transform.position = dice1Pos;
		goDiceShow2.SetActive(true);
		goDiceShow2.transform.position = dice2Pos;
		goDiceShow3.SetActive(true);
		goDiceShow3.transform.position = dice3Pos;
	}

	[System.Serializable]
	public class ResultDice
	{
		public GameObject rstDice1;

		public GameObject rstDice2;

		public GameObject rstDice3;

		public ResultDice(GameObject d1, GameObject d2, GameObject d3)
		{
			rstDice1 = d1;
			rstDice2 = d2;
			rstDice3 = d3;
		}
	}
}
