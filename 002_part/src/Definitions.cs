/*
 * Maps object indices to name suffixes by array position, so the index is the only key and entries
 * must keep their order. Positions 4 and 6 both hold "_Crown", so those two indices resolve to the
 * same name.
 */
using System;

public class Definitions
{
	public static String[] ObjString = new String[] {
		"_Master",
		"_Missing",
		"_Abrasion",
		"_Preparation",
		"_Crown",
		"_CrownWithCeramic",
		"_Crown",
		"_AdhesivBridge",

		"_CrownHemisecMesial",
		"_CrownHemisecDistal",
		"_BridgeHemisecMesial",
		"_BridgeHemisecDistal",
		
		"_ReplacedTooth",
		"_RodshiftingMesial",
		"_RodshiftingDistal",
		"_RSSShifting",

		"_BendBraceSingleMesial",
		"_BendBraceSingleDistal",
		
		"_CastBraceSingleMesial",
		"_CastBraceSingleDistal",

		"_CastBraceDualMesial",
		"_CastBraceDualDistal",
		
		"_RootBracer",
		
		"_Bolt",
		
		"_ScrewSingleShort",
		"_ScrewSingleMedium",
		"_ScrewSingleLong",
		
		"_ScrewDoubleShort",
		"_ScrewDoubleMedium",
		"_ScrewDoubleLong",
		
		"_CylinderSingleShort",
		"_CylinderSingleMedium",
		"_CylinderSingleLong",
		
		"_CylinderDoubleShort",
		"_CylinderDoubleMedium",
		"_CylinderDoubleLong",
		
		"_PostCrownassembly",
		"_PostBarassembly",
		"_PostBallheadAttachment",
		
		"_BracketOut",
		"_BracketIn",
		
		"_DoublebracketOut",
		"_DoublebracketIn",
		
		"_BandOut_Mesial",
		"_BandIn_Mesial",
		
		"_BandOut_Distal",
		"_BandIn_Distal"
	};
	
	/// <summary>
	/// Plain array lookup with no range check: a negative index, or one past the last entry, throws
	/// IndexOutOfRangeException.
	/// </summary>
	public static string GetObjNameByObjIndex ( int iObjIndex )
	{
		return ObjString[ iObjIndex ];
	}
}
