/*
 * Handles firing and reloading for a gun whose ammo counts live in the shared GlobalVars fields.
 * Start sets those counts. Update reads input on each unpaused frame to spawn a pushed projectile
 * along with flash and sound objects. ReloadFunction runs as a coroutine that waits four seconds
 * before moving rounds from reserve into the clip. The reloading flag is set by the coroutine and
 * read by both methods, and it blocks firing and a second reload until the wait ends.
 */
using System;
[Serializable]
public class ShootScript : UnityEngine.MonoBehaviour
{
    public ShootScript()
    {
        // This is the default force on each projectile, and a value set in the Inspector replaces
        // it.
        Speed = 1600;
    }

    public UnityEngine.Transform Bullet;
    public float Speed;
    public UnityEngine.Transform shootArea;
    public UnityEngine.GameObject muzzleFlash;
    public UnityEngine.GameObject shootingSound;
    public UnityEngine.GameObject reloadingSound;
    public UnityEngine.GameObject noAmmoSound;
    public UnityEngine.GameObject reloadGUI;
    [UnityEngine.HideInInspector]
    public bool reloading;
    [UnityEngine.HideInInspector]
    public UnityEngine.GameObject holdMuzzleFlash;
    [UnityEngine.HideInInspector]
    public UnityEngine.GameObject holdShootingSound;
    [UnityEngine.HideInInspector]
    public UnityEngine.GameObject holdNoAmmoSound;
    [UnityEngine.HideInInspector]
    public UnityEngine.GameObject holdReloadingSound;
    public UnityEngine.Vector3 positionGUI;

    public virtual void Start()
    {
        positionGUI.x = 0.5f;
        positionGUI.y = 0.48f;
        positionGUI.z = 0;
        // These overwrite the shared counts on every start, giving 120 rounds in reserve and a
        // full clip of 30.
        GlobalVars.magazineAmmo = 120;
        GlobalVars.maxMagazineAmmo = 120;
        GlobalVars.currentAmmo = 30;
        GlobalVars.maxCurrentAmmo = 30;
    }

    public virtual void Update()
    {
        if (!GlobalVars.isPaused)
        {
            // GetButtonDown is true only on the frame the button is pressed, so holding it down
            // fires a single shot.
            if (UnityEngine.Input.GetButtonDown("Fire1") && !reloading)
            {
                if (GlobalVars.currentAmmo > 0)
                {
                    // The projectile is spawned two units ahead of the camera along its forward
                    // axis, with the camera's rotation.
                    UnityEngine.Transform instantiatedBullet =
                        ((UnityEngine.Transform)UnityEngine.Object.Instantiate(Bullet, UnityEngine.Camera.main.transform.position + (UnityEngine.Camera.main.transform.forward * 2), UnityEngine.Camera.main.transform.rotation));
                    holdMuzzleFlash = ((UnityEngine.GameObject)UnityEngine.Object.Instantiate(muzzleFlash, shootArea.position, shootArea.rotation));
                    holdShootingSound = ((UnityEngine.GameObject)UnityEngine.Object.Instantiate(shootingSound, shootArea.position, shootArea.rotation));
                    GlobalVars.currentAmmo--;
                    // The push uses the same forward direction scaled by Speed, so with the
                    // default of 1600 the force along forward is 1600.
                    instantiatedBullet.rigidbody.AddForce(UnityEngine.Camera.main.transform.forward * Speed);
                }

                else
                {
                    // Pressing fire with an empty clip starts a reload instead of shooting.
                    StartCoroutine(ReloadFunction());
                }
            }

            if (UnityEngine.Input.GetKeyDown("r"))
            {
                StartCoroutine(ReloadFunction());
            }

            // This keeps the reserve from staying above its maximum, whatever raised it.
            if (GlobalVars.magazineAmmo > GlobalVars.maxMagazineAmmo)
            {
                GlobalVars.magazineAmmo = GlobalVars.maxMagazineAmmo;
            }

            // The flash is re-parented every frame while it exists so that it follows shootArea as
            // the weapon moves.
            if (holdMuzzleFlash != null)
            {
                holdMuzzleFlash.transform.parent = shootArea;
            }

            if (holdShootingSound != null)
            {
                holdShootingSound.transform.parent = shootArea;
            }
        }
    }

    public virtual System.Collections.IEnumerator ReloadFunction()
    {
        // Nothing happens while a reload is running or the clip is already full, so repeated
        // starts have no effect.
        if (!reloading && GlobalVars.currentAmmo != GlobalVars.maxCurrentAmmo)
        {
            // This is the full-reload case, where the reserve holds more than the missing rounds.
            // For example, a clip at 12 of 30 needs 18, and with 120 in reserve this leaves 102 in
            // reserve and 30 in the clip.
            if (GlobalVars.maxCurrentAmmo - GlobalVars.currentAmmo < GlobalVars.magazineAmmo)
            {
                holdReloadingSound =
                    ((UnityEngine.GameObject)UnityEngine.Object.Instantiate(reloadingSound, shootArea.position, shootArea.rotation));
                if (holdReloadingSound != null)
                {
                    holdReloadingSound.transform.parent = shootArea;
                }

                // The flag is set before the wait so that Update stops firing and later reload
                // calls are skipped during the delay.
                reloading = true;
                UnityEngine.Object.Instantiate(reloadGUI, positionGUI, transform.rotation);
                yield return new UnityEngine.WaitForSeconds(4);
                // The amount taken is computed after the wait, from the clip count at that moment.
                GlobalVars.magazineAmmo -= GlobalVars.maxCurrentAmmo - GlobalVars.currentAmmo;
                GlobalVars.currentAmmo = GlobalVars.maxCurrentAmmo;
                reloading = false;
            }

            else if (GlobalVars.magazineAmmo == 0)
            {
                // This is reached only when the reserve is empty; it plays the empty sound and
                // leaves all counts unchanged.
                holdNoAmmoSound = ((UnityEngine.GameObject)UnityEngine.Object.Instantiate(noAmmoSound, shootArea.position, shootArea.rotation));
                if (holdNoAmmoSound != null)
                {
                    holdNoAmmoSound.transform.parent = shootArea;
                }
            }

            else
            {
                // When the reserve is no larger than the gap, all of it goes into the clip. For
                // example, a clip at 12 with 10 in reserve ends at 22 and 0.
                holdReloadingSound =
                    ((UnityEngine.GameObject)UnityEngine.Object.Instantiate(reloadingSound, shootArea.position, shootArea.rotation));
                if (holdReloadingSound != null)
                {
                    holdReloadingSound.transform.parent = shootArea;
                }

                reloading = true;
                yield return new UnityEngine.WaitForSeconds(4);
                GlobalVars.currentAmmo += GlobalVars.magazineAmmo;
                GlobalVars.magazineAmmo = 0;
                reloading = false;
            }
        }
    }

    public virtual void Main()
    {
    }
}
