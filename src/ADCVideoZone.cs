/*
 * Holds a video zone identifier and zone type, both set at construction.
 */
using UnityEngine;

public class ADCVideoZone
{
	public string zoneId = string.Empty;
	public ADCVideoZoneType zoneType;
	
	public ADCVideoZone(string newZoneId, ADCVideoZoneType newVideoZoneType)
	{
		zoneId   = newZoneId;
		zoneType = newVideoZoneType;
	}
}
