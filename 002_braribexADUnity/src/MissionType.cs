/// <summary>
/// Mission objectives, visible only inside this assembly; values are implicit from 0 with NONE
/// first, so reordering changes them.
/// </summary>
internal enum MissionType
{
	NONE,
	Completed,
	GemCollected,
	OnTime,
	NotToBeDetected,
	EnemyKilled,
	BuddyRescued,
	NoPropUsed
}
