using System;
using UnityEngine;
using UnityEngine.UI;

public class CfgAutoGen : MonoBehaviour
{
	public Toggle todas;

	public Text txtQntBolasExtras;

	public int qntExtras;

	[NonSerialized]
	public int maxExtras;

	/// <summary>
	/// Set true by cUp and cDn while they change todas.isOn, so a togleMax call during that time
	/// skips overwriting qntExtras; togleMax clears it again.
	/// </summary>
	private bool drq;

	private void OnEnable()
	{
		this.txtQntBolasExtras.text = this.qntExtras.ToString();
		if (this.qntExtras == this.maxExtras)
		{
			this.todas.isOn = true;
		}
		this.drq = false;
	}

	/// <summary>
	/// Turning on sets qntExtras to maxExtras; turning off resets it to 0, not to one below the
	/// maximum.
	/// </summary>
	public void togleMax(bool a)
	{
		if (!this.drq)
		{
			if (a)
			{
				this.qntExtras = this.maxExtras;
				this.txtQntBolasExtras.text = this.maxExtras.ToString();
			}
			else
			{
				this.qntExtras = 0;
				this.txtQntBolasExtras.text = "0";
			}
		}
		this.drq = false;
	}

	public void cUp()
	{
		this.drq = true;
		if (this.qntExtras < this.maxExtras)
		{
			this.qntExtras++;
			this.txtQntBolasExtras.text = this.qntExtras.ToString();
		}
		else
		{
			// At the maximum, further presses only turn todas on.
			this.todas.isOn = true;
		}
		this.drq = false;
	}

	public void cDn()
	{
		this.drq = true;
		if (this.qntExtras > 0)
		{
			this.qntExtras--;
			this.txtQntBolasExtras.text = this.qntExtras.ToString();
		}
		// With maxExtras 5, cDn from 5 gives 4 and turns todas off.
		if (this.qntExtras < this.maxExtras)
		{
			this.todas.isOn = false;
		}
		this.drq = false;
	}

	private void Start()
	{
	}

	private void Update()
	{
	}
}
