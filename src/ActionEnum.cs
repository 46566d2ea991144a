/// <summary>
/// Player action kinds; the shown World code resolves only Catch.
/// </summary>
public enum ActionEnum
{
	HunterMode,
	DestroyerMode,
	Web,
	Catch,
	Call,
	Infect,
}
