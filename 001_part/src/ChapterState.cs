// Same numbers as GLOBAL.BOM_ChapterLock: 0 locked, 1 unlocked, 2 lore read.
public enum ChapterState
{
	Locked,
	Unlocked,
	ReadLore
}
