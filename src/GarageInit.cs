/*
 * Caches the GarageCarData on the same object; Init does nothing.
 */
using UnityEngine;

public class GarageInit : MonoBehaviour
{
	private GarageCarData carData;
	
	void Awake ()
	{
		carData = GetComponent<GarageCarData>();
	}

	public void Init ()
	{
	}
}
