/*
 * Declares two enums: click failure kinds, and level categories numbered upward from one.
 */
using UnityEngine;

namespace ChartboostSDK
{
	public enum CBClickError
	{
		UriInvalid, 
		UriUnrecognized, 
		AgeGateFailure,
		Internal
	}
	
	public enum CBLevelType
	{
		HIGHEST_LEVEL_REACHED = 1,
		CURRENT_AREA,
		CHARACTER_LEVEL,
		OTHER_SEQUENTIAL,
		OTHER_NONSEQUENTIAL
	}	
}
