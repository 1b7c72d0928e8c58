/// <summary>
/// Holds two static, read-only tables of mission data: CoreList, the mission templates, and
/// MissionList, the concrete missions built from those templates. Each MissionListItem picks a
/// template by its position in CoreList and adds number1, sometimes number2, and a GameModes value.
/// Nothing here runs logic: both tables are built once by static field initializers. C# runs those
/// initializers in textual order, so CoreList is filled before MissionList reads from it. The
/// template text carries tokens such as [MODE], [X], [GK], [MT] and [R], and this class never
/// replaces them.
/// </summary>
public class Mission
{
	/// <summary>
	/// The template table is indexed by position. Entries 1 to 35 each set missionID to their own
	/// index, so CoreList[n] is the template whose missionID is n. MissionList relies on this by
	/// indexing the array directly, so inserting or reordering entries would shift the template
	/// that every MissionList entry points to; new templates belong at the end. hasTemp2 = 1 is set
	/// on templates 25 through 28, the ones with a second token ([GK], [MT] or [R]) beside [X].
	/// hasTemp1 = 1 is set on 29 through 31. readonly fixes only the array reference, so its slots
	/// can still be reassigned.
	/// </summary>
	public static readonly CoreMission[] CoreList = new CoreMission[]{ 
		new CoreMission(){ 
			// This first entry assigns no missionID, so that field keeps CoreMission's default.
			// The index-equals-missionID pattern of the later entries holds here only if that
			// default is 0. MissionList uses this template repeatedly with different thresholds.
			// For example, its first entry pairs it with number1 = 600 in GameModes.Arcade, and a
			// later entry pairs it with 200 in GameModes.NotMiss.
			text = "[MODE] MODUNDA [X] PUANI GEÇ"
		},
		new CoreMission(){ 
			missionID = 1, 
			text = "[MODE] MODUNDA TAM [X] PUAN YAP"
		},
		new CoreMission(){ 
			missionID = 2, 
			text = "[MODE] MODUNDA [X] GOL AT"
		},
		new CoreMission(){ 
			missionID = 3,
			text = "[MODE] MODUNDA ÜST ÜSTE [X] GOL AT"
		},
		new CoreMission(){ 
			missionID = 4, 
			text = "[MODE] MODUNDA \"30\"'DAN [X] GOL AT"
		},
		new CoreMission(){ 
			missionID = 5, 
			text = "[MODE] MODUNDA \"60\"'DAN [X] GOL AT"
		},
		new CoreMission(){ 
			missionID = 6, 
			text = "[MODE] MODUNDA \"90\"'DAN [X] GOL AT"
		},
		new CoreMission(){ 
			missionID = 7, 
			text = "[MODE] MODUNDA \"30\"'DAN ÜST ÜSTE [X] GOL AT"
		},
		new CoreMission(){ 
			missionID = 8, 
			text = "[MODE] MODUNDA \"60\"'DAN ÜST ÜSTE [X] GOL AT"
 		},
		new CoreMission(){ 
			missionID = 9, 
			text = "[MODE] MODUNDA \"90\"'DAN ÜST ÜSTE [X] GOL AT"
		},
		new CoreMission(){ 
			missionID = 10, 
			text = "[MODE] MODUNDA [X] KEZ DİREĞE ÇARPTIR "
		},
        new CoreMission()
		{ missionID = 11,
            text = "[MODE] MODUNDA [X] KEZ ÜST ÜSTE DİREĞE ÇARPTIR"
		},
		new CoreMission(){ 
			missionID = 12, 
			text = "[MODE] MODUNDA [X] KEZ DİREĞE ÇARPTIRARAK GOL AT"
		},
		new CoreMission(){ 
			missionID = 13, 
			text = "[MODE] MODUNDA [X] TANE x2 BONUSU TOPLA"
		},
		new CoreMission(){ 
			missionID = 14, 
			text = "[MODE] MODUNDA [X] TANE x4 BONUSU TOPLA"
		},
		new CoreMission(){ 
			missionID = 15, 
			text = "[MODE] MODUNDA [X] TANE TOP BONUSU KAZAN"
		},
		new CoreMission(){ 
			missionID = 16, 
			text = "[MODE] MODUNDA [X] TANE ZAMAN BONUSU KAZAN"
		},
		new CoreMission(){ 
			missionID = 17, 
			text = "[MODE] MODUNDA SARI HEDEFE [X] GOL AT"
		},
		new CoreMission(){ 
			missionID = 18, 
			text = "[MODE] MODUNDA SARI HEDEFE ÜST ÜSTE [X] GOL AT"
		},
		new CoreMission(){ 
			missionID = 19, 
			text = "[MODE] MODUNDA KIRMIZI HEDEFE [X] GOL AT"
		},
		new CoreMission(){ 
			missionID = 20, 
			text = "[MODE] MODUNDA KIRMIZI HEDEFE ÜST ÜSTE [X] GOL AT"
		},
		new CoreMission(){ 
			missionID = 21, 
			text = "[MODE] MODUNDA MAVİ HEDEFE [X] GOL AT"
		},
		new CoreMission(){ 
			missionID = 22, 
			text = "[MODE] MODUNDA MAVİ HEDEFE ÜST ÜSTE [X] GOL AT"
		},
		new CoreMission(){ 
			missionID = 23, 
			text = "[MODE] MODUNDA [X] KEZ BARAJA ÇARPTIR"
		},
		new CoreMission(){ 
			missionID = 24, 
			text = "[MODE] MODUNDA ÜST ÜSTE [X] KEZ BARAJA ÇARPTIR"
		},
		new CoreMission(){ 
			missionID = 25, 
			text = "[MODE] MODUNDA [GK]. KALECİYE [X] GOL AT",
			hasTemp2 = 1
		},
		new CoreMission(){ 
			missionID = 26, 
			text = "TOP SURME MODUNDA [MT]  [X] GOL AT",
			hasTemp2 = 1
		},
		new CoreMission(){ 
			missionID = 27, 
			text = "TOP SURME MODUNDA [MT] METREDEN [X] KEZ DİREĞE ÇARPTIR",
			hasTemp2 = 1
		},
		new CoreMission(){ 
			missionID = 28, 
			text = "MULTIPLAYER MODUNDA [R]. ODADA [X] PUAN YAP",
			hasTemp2 = 1
		},
		new CoreMission(){ 
			missionID = 29, 
			text = "MULTIPLAYER MODUNDA [X] MAÇ KAZAN",
			hasTemp1 = 1
 		},
		new CoreMission(){ 
			missionID = 30, 
			text = "MULTIPLAYER MODUNDA ÜST ÜSTE [X] MAÇ KAZAN",
			hasTemp1 = 1
		},
		new CoreMission(){ 
			missionID = 31, 
			text = "MULTIPLAYER MODUNDA FACEBOOK ARKADAŞLARINLA [X] MAÇ YAP",
			hasTemp1 = 1
		},
		new CoreMission(){ 
			missionID = 32, 
			text = "FACEBOOK'TA BEĞEN"
		},
		new CoreMission(){ 
			missionID = 33, 
			text = "GOOGLE+ İLE PAYLAŞ"
		},
		new CoreMission(){ 
			missionID = 34, 
			text = "FACEBOOK'TAN [X] ARKADAŞINI DAVET ET"
		},
		new CoreMission(){ 
			missionID = 35, 
			text = "PLAY STORE'DA UYGULAMAYA 5 YILDIZ VER"
		}
	};

	/// <summary>
	/// Lists the concrete missions in order, each built from a CoreList template by index. Every
	/// entry sets number1 and mode. Entries on templates 25, 26 and 27, the hasTemp2 ones, also set
	/// number2; for example, CoreList[25] appears with number1 = 2, number2 = 1 in TimeAttack, and
	/// CoreList[26] with number1 = 5, number2 = 25. Entries on templates 26 and 27, whose text has
	/// no [MODE] token, all use GameModes.Dribbling. This initializer must stay below CoreList,
	/// because static initializers run top to bottom and would otherwise read a null array.
	/// </summary>
	public static readonly MissionListItem[] MissionList = new MissionListItem[]{ 
		new MissionListItem(){ mission = Mission.CoreList[0], number1 = 600, mode = GameModes.Arcade },
		new MissionListItem(){ mission = Mission.CoreList[2], number1 = 2, mode = GameModes.NotMiss},
		new MissionListItem(){ mission = Mission.CoreList[17], number1 = 1, mode = GameModes.TimeAttack},
		new MissionListItem(){ mission = Mission.CoreList[6], number1 = 1, mode = GameModes.Arcade},
			new MissionListItem(){ mission = Mission.CoreList[3], number1 = 3, mode = GameModes.TimeAttack},
			new MissionListItem(){ mission = Mission.CoreList[1], number1 = 120, mode = GameModes.Arcade},
			new MissionListItem(){ mission = Mission.CoreList[3], number1 = 4, mode = GameModes.Arcade},
			new MissionListItem(){ mission = Mission.CoreList[17], number1 = 2, mode = GameModes.TimeAttack},
			new MissionListItem(){ mission = Mission.CoreList[0], number1 = 200, mode = GameModes.NotMiss},
			new MissionListItem(){ mission = Mission.CoreList[5], number1 = 2, mode = GameModes.Arcade},
			new MissionListItem(){ mission = Mission.CoreList[0], number1 = 800, mode = GameModes.Arcade},
			new MissionListItem(){ mission = Mission.CoreList[3], number1 = 3, mode = GameModes.NotMiss},
			new MissionListItem(){ mission = Mission.CoreList[6], number1 = 2, mode = GameModes.Arcade},
			new MissionListItem(){ mission = Mission.CoreList[1], number1 = 300, mode = GameModes.TimeAttack},
			new MissionListItem(){ mission = Mission.CoreList[25], number1 = 2, number2 = 1, mode = GameModes.TimeAttack},
			new MissionListItem(){ mission = Mission.CoreList[3], number1 = 5, mode = GameModes.NotMiss},
			new MissionListItem(){ mission = Mission.CoreList[0], number1 = 1000, mode = GameModes.TimeAttack},
			new MissionListItem(){ mission = Mission.CoreList[10], number1 = 1, mode = GameModes.Arcade},
			new MissionListItem(){ mission = Mission.CoreList[14], number1 = 1, mode = GameModes.Arcade},
			new MissionListItem(){ mission = Mission.CoreList[19], number1 = 3, mode = GameModes.TimeAttack},
			new MissionListItem(){ mission = Mission.CoreList[0], number1 = 1500, mode = GameModes.Arcade},
			new MissionListItem(){ mission = Mission.CoreList[17], number1 = 3, mode = GameModes.TimeAttack},
			new MissionListItem(){ mission = Mission.CoreList[25], number1 = 5, number2 = 1, mode = GameModes.TimeAttack},
			new MissionListItem(){ mission = Mission.CoreList[1], number1 = 820, mode = GameModes.Arcade},
			new MissionListItem(){ mission = Mission.CoreList[10], number1 = 1, mode = GameModes.NotMiss},
			new MissionListItem(){ mission = Mission.CoreList[1], number1 = 340, mode = GameModes.NotMiss},
			new MissionListItem(){ mission = Mission.CoreList[19], number1 = 7, mode = GameModes.TimeAttack},
			new MissionListItem(){ mission = Mission.CoreList[8], number1 = 2, mode = GameModes.NotMiss},
			new MissionListItem(){ mission = Mission.CoreList[12], number1 = 1, mode = GameModes.TimeAttack},
			new MissionListItem(){ mission = Mission.CoreList[10], number1 = 3, mode = GameModes.Arcade},
			new MissionListItem(){ mission = Mission.CoreList[12], number1 = 1, mode = GameModes.Arcade},
			new MissionListItem(){ mission = Mission.CoreList[23], number1 = 2, mode = GameModes.NotMiss},
			new MissionListItem(){ mission = Mission.CoreList[1], number1 = 960, mode = GameModes.TimeAttack},
			new MissionListItem(){ mission = Mission.CoreList[16], number1 = 2, mode = GameModes.TimeAttack},
			new MissionListItem(){ mission = Mission.CoreList[0], number1 = 2200, mode = GameModes.Arcade},
			new MissionListItem(){ mission = Mission.CoreList[25], number1 = 1, number2 = 3, mode = GameModes.TimeAttack},
			new MissionListItem(){ mission = Mission.CoreList[1], number1 = 640, mode = GameModes.NotMiss},
			new MissionListItem(){ mission = Mission.CoreList[9], number1 = 5, mode = GameModes.Arcade},
			new MissionListItem(){ mission = Mission.CoreList[13], number1 = 1, mode = GameModes.NotMiss},
			new MissionListItem(){ mission = Mission.CoreList[18], number1 = 3, mode = GameModes.TimeAttack},
			new MissionListItem(){ mission = Mission.CoreList[1], number1 = 2000, mode = GameModes.Arcade},
			new MissionListItem(){ mission = Mission.CoreList[12] , number1 = 3, mode = GameModes.Arcade},
			new MissionListItem(){ mission = Mission.CoreList[25], number1 = 3, number2 = 2, mode = GameModes.NotMiss},
			new MissionListItem(){ mission = Mission.CoreList[11], number1 = 6, mode = GameModes.TimeAttack},
			new MissionListItem(){ mission = Mission.CoreList[17], number1 = 5, mode = GameModes.TimeAttack},
			new MissionListItem(){ mission = Mission.CoreList[1], number1 = 980, mode = GameModes.NotMiss},
			new MissionListItem(){ mission = Mission.CoreList[12], number1 = 1, mode = GameModes.NotMiss},
			new MissionListItem(){ mission = Mission.CoreList[10], number1 = 4, mode = GameModes.Arcade},
			new MissionListItem(){ mission = Mission.CoreList[21], number1 = 3, mode = GameModes.TimeAttack},
			new MissionListItem(){ mission = Mission.CoreList[0], number1 = 3000, mode = GameModes.TimeAttack},
			new MissionListItem(){ mission = Mission.CoreList[0], number1 = 3200, mode = GameModes.Arcade},
			new MissionListItem(){ mission = Mission.CoreList[3], number1 = 20, mode = GameModes.NotMiss},
			new MissionListItem(){ mission = Mission.CoreList[1], number1 = 1460, mode = GameModes.TimeAttack},
			new MissionListItem(){ mission = Mission.CoreList[4], number1 = 7, mode = GameModes.Arcade},
			new MissionListItem(){ mission = Mission.CoreList[18], number1 = 7, mode = GameModes.TimeAttack},
			new MissionListItem(){ mission = Mission.CoreList[1], number1 = 1680, mode = GameModes.Arcade},
			new MissionListItem(){ mission = Mission.CoreList[6], number1 = 7, mode = GameModes.NotMiss},
			new MissionListItem(){ mission = Mission.CoreList[25], number1 = 5, number2 = 3, mode = GameModes.TimeAttack},
			new MissionListItem(){ mission = Mission.CoreList[0], number1 = 1500, mode = GameModes.NotMiss},
			new MissionListItem(){ mission = Mission.CoreList[8], number1 = 5, mode = GameModes.Arcade},
			new MissionListItem(){ mission = Mission.CoreList[1], number1 = 2040, mode = GameModes.Arcade},
			new MissionListItem(){ mission = Mission.CoreList[25], number1 = 1, number2 = 3, mode = GameModes.NotMiss},
			new MissionListItem(){ mission = Mission.CoreList[10], number1 = 7, mode = GameModes.TimeAttack},
			new MissionListItem(){ mission = Mission.CoreList[0], number1 = 2500, mode = GameModes.TimeAttack},
			new MissionListItem(){ mission = Mission.CoreList[9], number1 = 10, number2 = 4, mode = GameModes.NotMiss},
			new MissionListItem(){ mission = Mission.CoreList[17], number1 = 9, mode = GameModes.TimeAttack},
			new MissionListItem(){ mission = Mission.CoreList[23], number1 = 10, mode = GameModes.Arcade},
			new MissionListItem(){ mission = Mission.CoreList[25], number1 = 5, number2 = 3, mode = GameModes.NotMiss},
			new MissionListItem(){ mission = Mission.CoreList[1], number1 = 1740, mode = GameModes.NotMiss},
			new MissionListItem(){ mission = Mission.CoreList[4], number1 = 8, mode = GameModes.Arcade},
			new MissionListItem(){ mission = Mission.CoreList[13], number1 = 3, mode = GameModes.TimeAttack},
			new MissionListItem(){ mission = Mission.CoreList[25], number1 = 1, number2 = 5, mode = GameModes.Arcade},
			new MissionListItem(){ mission = Mission.CoreList[3], number1 = 25, mode = GameModes.NotMiss},
			new MissionListItem(){ mission = Mission.CoreList[0], number1 = 3000, mode = GameModes.TimeAttack},
			new MissionListItem(){ mission = Mission.CoreList[1], number1 = 3450, mode = GameModes.Arcade},
			new MissionListItem(){ mission = Mission.CoreList[22], number1 = 5, mode = GameModes.TimeAttack},
			new MissionListItem(){ mission = Mission.CoreList[15], number1 = 4, mode = GameModes.Arcade},
			new MissionListItem(){ mission = Mission.CoreList[25], number1 = 5, number2 = 5, mode = GameModes.TimeAttack},
			new MissionListItem(){ mission = Mission.CoreList[1], number1 = 2300, mode = GameModes.NotMiss},
			new MissionListItem(){ mission = Mission.CoreList[11], number1 = 8, mode = GameModes.Arcade},
			new MissionListItem(){ mission = Mission.CoreList[25], number1 = 1, number2 = 4, mode = GameModes.NotMiss},
			new MissionListItem(){ mission = Mission.CoreList[5], number1 = 10, mode = GameModes.Arcade},
			new MissionListItem(){ mission = Mission.CoreList[10], number1 = 11, mode = GameModes.TimeAttack},
			new MissionListItem(){ mission = Mission.CoreList[15], number1 = 3, mode = GameModes.NotMiss},
			new MissionListItem(){ mission = Mission.CoreList[1], number1 = 2680, mode = GameModes.TimeAttack},
			new MissionListItem(){ mission = Mission.CoreList[26], number1 = 5, number2 = 25, mode = GameModes.Dribbling},
			new MissionListItem(){ mission = Mission.CoreList[16], number1 = 5, mode = GameModes.TimeAttack},
			new MissionListItem(){ mission = Mission.CoreList[1], number1 = 5420, mode = GameModes.Arcade},
			new MissionListItem(){ mission = Mission.CoreList[27], number1 = 2, number2 = 20, mode = GameModes.Dribbling},
			new MissionListItem(){ mission = Mission.CoreList[14], number1 = 5, mode = GameModes.NotMiss},
			new MissionListItem(){ mission = Mission.CoreList[27], number1 = 5, number2 = 25, mode = GameModes.Dribbling},
			new MissionListItem(){ mission = Mission.CoreList[1], number1 = 3640, mode = GameModes.TimeAttack},
			new MissionListItem(){ mission = Mission.CoreList[25], number1 = 1, number2 = 6, mode = GameModes.TimeAttack},
			new MissionListItem(){ mission = Mission.CoreList[26], number1 = 15, number2 = 20, mode = GameModes.Dribbling},
			new MissionListItem(){ mission = Mission.CoreList[13], number1 = 7, mode = GameModes.NotMiss},
			new MissionListItem(){ mission = Mission.CoreList[9], number1 = 15, mode = GameModes.NotMiss},
			new MissionListItem(){ mission = Mission.CoreList[0], number1 = 9000, mode = GameModes.Arcade},
			new MissionListItem(){ mission = Mission.CoreList[11], number1 = 12, mode = GameModes.TimeAttack},
			new MissionListItem(){ mission = Mission.CoreList[1], number1 = 6400, mode = GameModes.NotMiss},
			new MissionListItem(){ mission = Mission.CoreList[7], number1 = 15, mode = GameModes.Arcade},
	};
}
