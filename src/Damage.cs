/// <summary>
/// Reason codes sent with damage (InGameController.HaveNewDamageSend); 8 is a headshot.
/// </summary>
public class Damage
{
	public static class WeaponTypeID
	{
		// Fell into a kill zone (DeadTrigger).
		public const int Die = 9;
	}
}
