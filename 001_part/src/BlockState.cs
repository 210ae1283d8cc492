// NotSelected first: Block.Start applies BS_Current as it finds it, and a new block is not selected.
public enum BlockState
{
	NotSelected,
	Selected,
	Move,
	Destroy
}
