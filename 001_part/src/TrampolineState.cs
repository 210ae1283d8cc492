// NotReady first: a new trampoline is being drawn, and Trampoline.Update tests it as default(TrampolineState).
public enum TrampolineState
{
	NotReady,
	Ready,
	Set,
	Fading,
	Dead
}
