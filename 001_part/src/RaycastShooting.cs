/*
 * Aims a forward ray from playerCamera each physics step. When it meets an object tagged Zombie,
 * the ray shows the distance at the crosshair and starts AutoFire once the target is within
 * hitDistance. AutoFire and KillObj each roll an accuracy value with aCvalue. A roll of at least
 * half of accuracyMax sends kill to the hit object; otherwise a miss or hit message goes to
 * GameMsg. The Hit field is shared: both FixedUpdate and KillObj overwrite it with their raycasts.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using System.Collections.Generic;

public class RaycastShooting : MonoBehaviour
{
    public Transform playerCamera;
    public RaycastHit Hit;
    float tempaC;
    GameObject gameMsg;
    public float objectDistance;
    float fireDistance;
    public Color textColor1;
    public Color textColor2;
    Text crosshairText;
    public float fireRate = 1.0f;
    public MeshRenderer muzzle;
    public AudioClip gunShot;
    bool isFiring;
    string s = string.Empty;
    GameObject crosshairInfo;
    public string criticalString = "Headshot. +1exp";

    void Start()
    {
        gameMsg = GameObject.Find("GameMsg");
        crosshairInfo = GameObject.Find("CrosshairInfo");
        crosshairText = crosshairInfo.GetComponent<Text>();
        crosshairText.color = textColor1;
        // Only the starting value; FixedUpdate reloads it each step.
        fireDistance = PlayerStats.Instance.hitDistance;
    }

    void FixedUpdate()
    {

        if (Physics.Raycast(playerCamera.position, playerCamera.TransformDirection(Vector3.forward), out Hit, objectDistance))
        {
            if (Hit.collider.tag == "Zombie")
            {
                // The distance is shown rounded to a whole number by the "0" format.
                crosshairText.text = Hit.distance.ToString("0");

                // Reloaded every step, so changes to hitDistance take effect at once.
                fireDistance = PlayerStats.Instance.hitDistance;

                if (Hit.distance <= fireDistance)
                {
                    // isFiring stays true until AutoFire finishes its hitSpeed wait, so at most
                    // one shot fires per hitSpeed seconds.
                    if (isFiring == false)
                    {
                        crosshairText.color = textColor2;
                        // StartCoroutine runs AutoFire up to its first yield right away, so the
                        // shot uses the Hit from this step's raycast.
                        StartCoroutine(AutoFire());
                    }
                }
            }
            else
            {
                // Clears the crosshair text and colour when the ray meets something that is not a
                // zombie.
                crosshairText.text = string.Empty;
                crosshairText.color = textColor1;
            }
        }
        else
        {
            crosshairText.text = string.Empty;
            crosshairText.color = textColor1;
        }
    }
    void KillObj()
    {
        // Every caller takes its shot before sending KillObj, so the last shot leaves 0.
        if (PlayerStats.Instance.shots >= 0)
        {
            // Direction is taken before the roll so the shot follows the current view.
            Vector3 Direction = playerCamera.TransformDirection(Vector3.forward);
            tempaC = PlayerStats.Instance.aCvalue();
            muzzle.enabled = true;
            GetComponent<AudioSource>().PlayOneShot(gunShot, 0.1f);
            // Starts the coroutine by name to hide the muzzle flash again.
            StartCoroutine("Wait");
            // If this ray hits nothing, the shot, flash and sound still happen, but no message is
            // sent.
            if (Physics.Raycast(playerCamera.position, Direction, out Hit, objectDistance))
            {
                PlayerStats.Instance.currentaC = tempaC;
                // For example, with accuracyMax 100, a roll of 50 or more counts as a kill.
                if (tempaC >= PlayerStats.Instance.accuracyMax/2) {
                    gameMsg.SendMessage("GameMsg", true, SendMessageOptions.DontRequireReceiver);
                    // kill goes to whatever collider the ray hit, whatever its tag.
                    Hit.collider.gameObject.SendMessage("kill", SendMessageOptions.DontRequireReceiver);
                }
                else {
                    gameMsg.SendMessage("GameMsg", false, SendMessageOptions.DontRequireReceiver);
                }
            }
        }
    }
    /// <summary>
    /// Fires one automatic shot at the target found in FixedUpdate, then blocks further auto-fire
    /// for hitSpeed seconds.
    /// </summary>
    IEnumerator AutoFire()
    {
        isFiring = true;
        Vector3 Direction = playerCamera.TransformDirection(Vector3.forward);
        tempaC = PlayerStats.Instance.aCvalue();
        
        // With no shots left, nothing fires, but the wait below still runs.
        if (PlayerStats.Instance.shots > 0)
        {
            muzzle.enabled = true;
            PlayerStats.Instance.shots -= 1;
            PlayerStats.Instance.currentaC = tempaC;
            s = tempaC.ToString();
            // A high roll gives a critical kill worth 1 experience and 1 kill. A lower roll sends
            // hitSelf to the target and reports the roll.
            if (tempaC >= PlayerStats.Instance.accuracyMax/2)
            {
                gameMsg.SendMessage("Critical", criticalString);
                PlayerStats.Instance.exp += 1;
                PlayerStats.Instance.killed += 1;
                Hit.collider.gameObject.SendMessage("kill", SendMessageOptions.DontRequireReceiver);
            } else
            {
                Hit.collider.gameObject.SendMessage("hitSelf", SendMessageOptions.DontRequireReceiver);
                gameMsg.SendMessage("Hitvalue", s);
            }
            GetComponent<AudioSource>().PlayOneShot(gunShot, 0.1f);
            StartCoroutine("Wait");
        }
        // Held even without ammo, so FixedUpdate retries no more often than hitSpeed.
        yield return new WaitForSeconds(PlayerStats.Instance.hitSpeed);
        isFiring = false;
    }
    IEnumerator Wait()
    {
        // A zero-second wait still resumes on a later frame, so the muzzle flash stays visible for
        // about one frame.
        yield return new WaitForSeconds(0f);
        muzzle.enabled = false;
    }
}
