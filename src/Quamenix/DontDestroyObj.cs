/*
 * Keeps the GameObject it is attached to alive across scene loads.
 */
using UnityEngine;

namespace Quamenix
{
	public class DontDestroyObj : MonoBehaviour 
	{
		void Awake()
		{
			DontDestroyOnLoad(gameObject);
		}
	}
}
