/*
 * A scene component that exposes a list of map data strings through a static instance registered
 * in Awake.
 */
using UnityEngine;

using System.Collections.Generic;

public class MapDataStrChamp : MonoBehaviour
{
	private static MapDataStrChamp _instance;
	

	public List<string> mapDataList;

	public MapDataStrChamp ()
	{
	}
	
	public static MapDataStrChamp GetInstance ()
	{
		return _instance;
	}
	
	void Awake ()
	{
		_instance = this;
	}
}
