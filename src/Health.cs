/*
 * Tracks the player's health, drives a bleeding overlay from it, and runs death and respawn.
 * MinusHealth lowers health; at zero it calls Dead and starts a ten-second OfflineAutoRespawn,
 * which refills health and calls Relive. Each hit clears Restore and starts a five-second check
 * that can turn regeneration back on, and LateUpdate regenerates while Restore is set.
 * RefreshDamage instead overwrites health with a supplied value.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
public class Health : MonoBehaviour
{
        private float baseW = 1280f;
        private float baseH = 720f;

        private Vector2 scale;
        private float Y = 0;

        public UnityEngine.UI.Image BleadingUIEffect;
        public float PlayerTotalHealth = 150f;
        public float PlayerHealth = 150f;
        public float BloodColor = 0;
        public bool Restore = false;
        public float RestoreTime = 20;
        private Texture[] DamagePos;
        public AudioClip PlayerHitted;
        public DamageIndicator damageIndicator;
        /// <summary>
        /// Set on death and cleared by OfflineAutoRespawn. While it is set, MinusHealth does not
        /// lower health and DelayAndCheckRestore does not enable Restore.
        /// </summary>
        private bool IsDead;
        private float LastDamagedTime;

        public GameObject GearManagerObj;

        public GameObject AnimObjFall;
        public GameObject AnimObjRun;

        public Camera CameraObj;
        public GameObject DeadBody;

        public bool EquipWhenDead = false;
        public GameObject EquipmentObject;

        public GameObject TouchScreenButtom;

        void Awake()
        {
            scale.x = Screen.width / baseW;
            scale.y = Screen.height / baseH;

			if (damageIndicator == null) {
				damageIndicator = GetComponent<DamageIndicator> ();
			}

        }

        void LateUpdate()
        {
            if (Restore == true && PlayerHealth < PlayerTotalHealth)
            {
                // Regenerates a fixed 150 per second regardless of PlayerTotalHealth, and the last
                // frame can push health slightly above the total.
                PlayerHealth += (150) * Time.deltaTime;
            }

            //for blood Effect
            BloodColor = 1 - (PlayerHealth / PlayerTotalHealth);
            // BloodColor is the overlay alpha: 75 of 150 health gives 0.5, and full health gives
            // 0. The overlay is only updated while the alpha is below 1.
            if (BloodColor < 1)
            {
                BleadingUIEffect.color = new Color(1f, 1f, 1f, BloodColor);
            }

        }

        void HealthRestore()
        {
            Restore = true;
        }

        public void RefreshDamage(float NewHealth, Vector3 RefreshSourcePos)
        {
            Restore = false;
            //fixing dead and health refresh crash
            if (NewHealth <= 0f)
            {
                // Health reported as zero or less is kept at 1, so this method never triggers
                // death.
                NewHealth = 1f;
            }

            if (NewHealth < PlayerHealth)
            {
				damageIndicator.GetIndicatedPos (RefreshSourcePos);
            }

            PlayerHealth = NewHealth;
        }

        //SP version and sever issue bypass, normal version
        public void MinusHealth(int MinusNum, Vector3 DamageSourcePos)
        {

            Debug.Log("Gotted Health Minus : " + MinusNum);

            // Hits taken while dead change neither health nor the indicator, but they still reset
            // the regeneration timer below.
            if (!IsDead)
            {
                PlayerHealth = PlayerHealth - MinusNum;
             	
               damageIndicator.GetIndicatedPos(DamageSourcePos);
            }

            //Gotted Hit
            if (PlayerHealth <= 0 && !IsDead)
            {

                IsDead = true;
                // Health is held at 1 rather than 0 while dead; the respawn sets it back to
                // PlayerTotalHealth.
                PlayerHealth = 1f;
                Dead();
                //auto reborn after 10 seconds
                StartCoroutine(OfflineAutoRespawn());
            }

            Restore = false;
            LastDamagedTime = Time.time;
            StartCoroutine(DelayAndCheckRestore());
        }

        //Single Offline Reborn

        IEnumerator OfflineAutoRespawn() {
            yield return new WaitForSeconds(10f);

            IsDead = false;
            PlayerHealth = PlayerTotalHealth;
            Relive();
        }

        //healed if noone attack u
        IEnumerator DelayAndCheckRestore()
        {
            yield return new WaitForSeconds(5f);
            // An earlier hit's coroutine fails this check once a later hit moves LastDamagedTime.
            // With hits at 0 and 2 seconds, the first coroutine wakes at 5 and sees 3 seconds, so
            // it fails. The second wakes at 7 and sees 5 seconds, so it enables Restore.
            if (Time.time - LastDamagedTime > 4.5f && !IsDead)
            {
                Restore = true;
            }
        }

        //reset other components
        void ResetReborn()
        {
            //reset other components
            WeaponRifle.Loading = false;
            WeaponManager.IsShooting = false;
            //gear manager 
            GearManagerObj.SendMessage("ResetGear");
            //animation
            AnimObjFall.GetComponent<Animation>().Play("Fall");
            AnimObjFall.GetComponent<Animation>()["Fall"].speed = -1;
            AnimObjFall.GetComponent<Animation>()["Fall"].time = 0;
            AnimObjRun.GetComponent<Animation>().Play("KeepDonothing");
            AnimObjRun.GetComponent<Animation>()["KeepDonothing"].speed = -1;
            AnimObjRun.GetComponent<Animation>()["KeepDonothing"].time = 0;
            AnimObjFall.GetComponent<Animation>()["Fall"].speed = 1;
            //make controller moved
            CharacterController Controller = GetComponent<CharacterController>();
            Controller.Move(transform.forward * 2 * Time.deltaTime);

            Debug.Log("Reborn Resetted if everything go right");
        }

        public void Dead()
        {
            //disabled camera
            CameraObj.gameObject.SetActive(false);

            //activate Dead obj
            DeadBody.transform.position = this.gameObject.transform.position;
            DeadBody.transform.rotation = this.gameObject.transform.rotation;

            // Velocities are cleared before the body is reactivated, so it does not keep motion
            // from its previous use.
            DeadBody.GetComponent<Rigidbody>().velocity = Vector3.zero;
            DeadBody.GetComponent<Rigidbody>().angularVelocity = Vector3.zero;

            DeadBody.SetActive(true);

            Vector3 NewAngle = DeadBody.transform.eulerAngles;
            // Only the X and Z angles are overwritten; the Y angle copied from the player is kept.
            NewAngle.x = 352;
            NewAngle.z = 353;
            DeadBody.transform.eulerAngles = NewAngle;


            this.gameObject.GetComponent<CharacterController>().enabled = false;
			this.gameObject.GetComponent<TouchScreenInput>().SetActivitiesStatus(false);

            //stop shooting
            WeaponManager.IsShooting = false;

            // SendMessage uses the default RequireReceiver option, so a component on this object
            // must handle ResetVariables or Unity logs an error.
            this.gameObject.SendMessage("ResetVariables");

            // With EquipWhenDead, EquipmentObject is shown and the touch buttons are hidden while
            // dead; Relive reverses both.
            if (EquipWhenDead)
            {
                if (EquipmentObject != null)
                {
                    EquipmentObject.SetActive(true);
                }


                TouchScreenButtom.SetActive(false);
            }
        }

        //NormalVersion
        public void Relive()
        {
            Restore = true;
            CameraObj.gameObject.SetActive(true);
            DeadBody.SetActive(false);
            this.gameObject.GetComponent<CharacterController>().enabled = true;
			this.gameObject.GetComponent<TouchScreenInput>().SetActivitiesStatus(true);

            if (EquipWhenDead)
            {
                if (EquipmentObject != null)
                {
                    EquipmentObject.SetActive(false);
                }


                TouchScreenButtom.SetActive(true);
            }

            // Gear is refilled and set up first; the weapon switch waits 0.5 seconds in
            // DelayChangeWeapon.
            GearManagerObj.GetComponent<WeaponManager>().FullAllGear(0);
            GearManagerObj.GetComponent<WeaponManager>().SetUpGear();
            StartCoroutine(DelayChangeWeapon());
        }

        IEnumerator DelayChangeWeapon()
        {
            yield return new WaitForSeconds(0.5f);
            GearManagerObj.GetComponent<WeaponManager>().MobileChangeWeapon();

        }

}
