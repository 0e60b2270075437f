using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Sequence number of the game's spins, advanced by ChoosingState on each paid spin (free spins
/// are not counted) and kept across sessions.
/// </summary>
public class LottoSeq : MonoBehaviour
{
	public Text txtSeq;

	private void Start()
	{
		txtSeq.text = PlayerPrefs.GetInt("LottoSeq", 0).ToString("D6");
	}

	public void IncSeq()
	{
		int seq = PlayerPrefs.GetInt("LottoSeq", 0) + 1;
		PlayerPrefs.SetInt("LottoSeq", seq);
		txtSeq.text = seq.ToString("D6");
	}
}
