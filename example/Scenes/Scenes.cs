public static partial class Scenes
{
	/// <summary>
	/// Program calls this once, before the first command.
	/// </summary>
	public static void RegisterAll()
	{
		RegisterMenus();
		RegisterBattle();
		RegisterNewYork();
	}
}
