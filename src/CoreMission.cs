/// <summary>
/// missionID picks the counter GameScript.CheckMissions compares with the item's targets.
/// </summary>
public class CoreMission
{
	public int missionID;
	public string text;
	public int hasTemp1;
	public int hasTemp2;
}
