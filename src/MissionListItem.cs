// A catalogue entry; Setting.activeMissions holds copies that carry the player's progress.
public class MissionListItem
{
	public CoreMission mission;
	public int number1;
	public int number2;
	public GameModes mode;
	public int hasDone;
	public int hasRewardGiven;
}
