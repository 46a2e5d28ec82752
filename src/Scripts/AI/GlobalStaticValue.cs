/// <summary>
/// Shared damage values: 20 per bullet and 10 per grenade.
/// </summary>
public class GlobalStaticValue
{
	public static int s_bulletDamage = 20;
	public static int s_grenadeDamage = 10;
}
