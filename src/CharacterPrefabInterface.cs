using UnityEngine;

/// <summary>
/// The body of another player (spawned by InGameController) or of a bot. It shows what the packets
/// (or the bot's brain) tell it: body animation by action code, gun pitch, fire flash, weapon,
/// jetpack, grenade throw, death and reset, and the minimap dot.
/// </summary>
public class CharacterPrefabInterface : MonoBehaviour
{
	public int PlayerID;//In-game index of the player this body shows.

	public Animation BodyAnim;//Whole body / legs: Idle, WalkForward, WalkBackward, WalkLeft, WalkRight, Run, Jump, CrouchIdle, CrouchForward, CrouchBackward, CrouchLeft, CrouchRight.
	public Animation ArmsAnim;//Upper body: Reload, ThrowGrenade.
	public Transform UpperBody;//Pitched by the camera (or bot gun) angle.
	public Gun_Flash GunFlash;
	public GameObject[] Weapons;//Same order as the player's gear (WeaponManager.GearUsingID).
	public ParticleEmitter[] JetPackFire;
	public GameObject LivingBody;
	public GameObject DeadBody;
	public GameObject TeammateDot;
	public GameObject EnemyDot;

	/// <summary>
	/// anim is LWCharacterController.ActionNow (bots: 2 walk, 19/22 strafe left/right firing, 55 fire standing).
	/// The fire and aim variants share their movement clip; the shots show by SyncronizeFire.
	/// </summary>
	public void UpdatePlayerStatus(int anim, float camPitch, int reload)
	{
		string Clip;
		switch (anim)
		{
			case 2: case 9: Clip = "WalkForward"; break;
			case 3: case 12: Clip = "WalkBackward"; break;
			case 4: case 19: Clip = "WalkLeft"; break;
			case 5: case 22: Clip = "WalkRight"; break;
			case 8: Clip = "Run"; break;
			case 6: Clip = "Jump"; break;
			case 7: case 51: case 53: Clip = "CrouchIdle"; break;
			case 42: case 43: case 44: case 26: case 31: case 32: Clip = "CrouchForward"; break;
			case 38: case 39: case 41: Clip = "CrouchBackward"; break;
			case 34: case 35: case 37: Clip = "CrouchLeft"; break;
			case 46: case 47: case 48: Clip = "CrouchRight"; break;
			default: Clip = "Idle"; break;//0, 1, 55
		}
		if (BodyAnim != null)
			BodyAnim.CrossFade(Clip);
		if (reload == 1 && ArmsAnim != null && !ArmsAnim.isPlaying)
			ArmsAnim.Play("Reload");
		if (UpperBody != null)
		{
			Vector3 Pitch = UpperBody.localEulerAngles;
			Pitch.x = camPitch;
			UpperBody.localEulerAngles = Pitch;
		}
	}

	public void SyncronizeFire()
	{
		if (GunFlash != null)
			StartCoroutine(GunFlash.Flash());
	}

	public void SyncronizeWeapon(int WeaponID)
	{
		for (int i = 0; Weapons != null && i < Weapons.Length; i++)
			Weapons[i].SetActive(i == WeaponID);
	}

	public void JetPackEmited()
	{
		for (int i = 0; JetPackFire != null && i < JetPackFire.Length; i++)
			JetPackFire[i].Emit();
	}

	public void PlayThrowGrenadeAnim()
	{
		if (ArmsAnim != null)
			ArmsAnim.Play("ThrowGrenade");
	}

	public void CharacterDead()
	{
		if (LivingBody != null)
			LivingBody.SetActive(false);
		if (DeadBody != null)
			DeadBody.SetActive(true);
	}

	public void CharacterReset()
	{
		if (DeadBody != null)
			DeadBody.SetActive(false);
		if (LivingBody != null)
			LivingBody.SetActive(true);
	}

	/// <summary>
	/// 1 teammate, 0 enemy.
	/// </summary>
	public void ChangeMiniMapDot(int DotColor)
	{
		if (TeammateDot != null)
			TeammateDot.SetActive(DotColor == 1);
		if (EnemyDot != null)
			EnemyDot.SetActive(DotColor == 0);
	}
}
