/*
 * Sets the shared static percentage retornoMilionario once, in Start, as 100 minus a retention
 * value that is either fixed, random or read from PlayerPrefs (default 40, giving 60).
 */
using UnityEngine;

public class TorveRoCfg : MonoBehaviour
{
	public int RetencaoEmPorcentagem;
	public int valor1Min;
	public int valor2Max;
	public bool RandomicoEntreValor1MinEValor2max = false;
	public bool ObterOnline = false;

	public static int retornoMilionario;

	void Start ()
	{
		if (!ObterOnline)
		{
			if (!RandomicoEntreValor1MinEValor2max)
			{
				retornoMilionario = 100 - RetencaoEmPorcentagem;
			}
			else
			{
				// Random.Range on ints excludes the upper bound, so 10 and 20 give 81 to 90.
				retornoMilionario = 100 - Random.Range(valor1Min,valor2Max);
			}
		}
		else
		{
			retornoMilionario = 100 - PlayerPrefs.GetInt("hallo-dificul",40);
		}

	}

	void Update ()
	{

	}
}
