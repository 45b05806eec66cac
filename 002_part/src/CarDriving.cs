/*
 * Runs the physics step of the local car. From the touch flags it computes speed, steering angle,
 * engine pitch and per-wheel motor and brake torque, changes gear through coroutines and sets tyre
 * friction from slip. It also adds drift points and moves the wheel meshes to the collider poses.
 * Connected copies driven by other clients are made kinematic and take wheel height and rotation
 * from NetPlayer. The other RPCs put the owner's rims, colors, neon, body kit and suspension on
 * such a copy, and OnPhotonPlayerConnected sends the same set to a player who joins later. Tuning
 * values are read from PlayerPrefs keyed by the car object's name.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public partial class Car : MonoBehaviour
{
    public void FixedUpdate()
    {
        if (Connected)
        {
            // Turns the name tag toward the object tagged MainCamera on every step. That object
            // must exist.
            PlayerInfo.transform.LookAt(GameObject.FindGameObjectWithTag("MainCamera").transform);
        }
        if (MyCar)
        {
            // These are filled only by the drift block below.
            WheelHit hitFL = new WheelHit(), hitFR = new WheelHit(), hitRL = new WheelHit(), hitRR = new WheelHit();

            // Engine upgrades are read from prefs on every step. For example, Block 2, Exhaust 1,
            // ECU 0 and Turbo 1 give 12 + 4 + 0 + 20 = 36 extra HP.
            UpgradeHP = PlayerPrefs.GetInt(gameObject.name + "Block") * 6 + PlayerPrefs.GetInt(gameObject.name + "Exhaust") * 4 + PlayerPrefs.GetInt(gameObject.name + "ECU") * 6 + PlayerPrefs.GetInt(gameObject.name + "Turbo") * 20;
            // The integer level is quartered: Tires 3 gives 0.75, which is also used as the
            // steering upgrade.
            UpgradeGrip = (float)PlayerPrefs.GetInt(gameObject.name + "Tires") / 4;
            UpgradeSteering = UpgradeGrip;
            if (!BonusCar)
                Turbo = PlayerPrefs.GetInt(gameObject.name + "Turbo") > 0;
            BOV.gameObject.SetActive(Turbo);

            if (DriveWheelsFR >= 0.5f)
                RPM = RL.rpm;
            else RPM = FL.rpm;

            // Above speed 5 the timer counts up to 2 seconds; after that the camera yaw is reset
            // to 0 on every step. The timer is not reset here.
            if (Speed > 5)
                if (CamRotTimer < 2)
                    CamRotTimer += Time.deltaTime;
                else
                {
                    Vector3 camAngles = CAM.transform.localEulerAngles;
                    camAngles.y = 0;
                    CAM.transform.localEulerAngles = camAngles;
                }
            if (Tacho != null)
            {
                // The needle angle follows the engine pitch: pitch 1 gives -100 degrees and pitch
                // 0.1 gives 98.
                float pointer = 120 - GetComponent<AudioSource>().pitch * 220;
                Vector3 pointerAngles = Tacho.transform.Find("Pointer").GetComponent<RectTransform>().localEulerAngles;
                pointerAngles.z = pointer;
                Tacho.transform.Find("Pointer").GetComponent<RectTransform>().localEulerAngles = pointerAngles;
                // Shows the Speed of the previous step, because Speed is updated just below. Speed
                // 100 shows "110 KM/H".
                Tacho.transform.Find("Speed").GetComponent<Text>().text = (Speed * 1.1f).ToString("F0") +  " KM/H";
            }
            // For example, 12.5 m/s gives Speed 100.
            Speed = Mathf.Round(GetComponent<Rigidbody>().velocity.magnitude * 8);

            localVel = transform.InverseTransformDirection(GetComponent<Rigidbody>().velocity);
            // Steering input plus a counter-steer term from sideways velocity, weakened as speed
            // rises. With MaxAngle 30, Xaxis 0, localVel.x 0.2 and Speed 50: the second term is
            // 16, the divisor is 1 + 50/3, about 17.67, so Angle is about 0.91.
            Angle = Mathf.Clamp(Xaxis * MaxAngle, -MaxAngle, MaxAngle) + Mathf.Clamp(localVel.x * 80, -MaxAngle, MaxAngle) / (1 + Speed / (1 + Mathf.Abs(localVel.x * 10)));

            if (!Garage)
            {
                // Each step moves 21% of the way toward Angle, which eases the steering. In the
                // garage the wheels are not steered.
                FL.steerAngle = Mathf.Clamp(Mathf.Lerp(FL.steerAngle, Angle, 0.21f), -MaxAngle, MaxAngle);
                // FR eases from its own angle, the same way as FL.
                FR.steerAngle = Mathf.Clamp(Mathf.Lerp(FR.steerAngle, Angle, 0.21f), -MaxAngle, MaxAngle);
            }
            // During a shift, no wheel gets torque and the engine pitch sinks slowly toward 0.1.
            if (Clutch)
            {
                GetComponent<AudioSource>().volume = Mathf.Lerp(GetComponent<AudioSource>().volume, 0.5f, 0.3f);
                GetComponent<AudioSource>().pitch = Mathf.Lerp(GetComponent<AudioSource>().pitch, 0.1f, 0.02f);
                FL.motorTorque = 0;
                FR.motorTorque = 0;
                RL.motorTorque = 0;
                RR.motorTorque = 0;
                CurrentHP = 0;
            }
            else
            {
                GetComponent<AudioSource>().pitch = Mathf.Lerp(GetComponent<AudioSource>().pitch, EngineSound, 0.1f);

                // Lower gears get extra torque: G 0 gives a factor of 2, G 1 about 1.33, and G 2
                // or above 1. DriveWheelsFR then splits it, so 1 drives the rear wheels only.
                FL.motorTorque = CurrentHP * Mathf.Clamp(4f / (G + 2), 1, 4) * (1 - DriveWheelsFR);
                FR.motorTorque = CurrentHP * Mathf.Clamp(4f / (G + 2), 1, 4) * (1 - DriveWheelsFR);
                RL.motorTorque = CurrentHP * Mathf.Clamp(4f / (G + 2), 1, 4) * DriveWheelsFR;
                RR.motorTorque = CurrentHP * Mathf.Clamp(4f / (G + 2), 1, 4) * DriveWheelsFR;

                // Brake torque uses Brakes from the previous step, since the branches below change
                // Brakes after this. With Brakes 200 and a rear share of 0.3, each front wheel
                // gets 140 and each rear wheel 60.
                FL.brakeTorque = Brakes * (1 - BrakeWheelsFR);
                FR.brakeTorque = Brakes * (1 - BrakeWheelsFR);
                RL.brakeTorque = Brakes * BrakeWheelsFR;
                RR.brakeTorque = Brakes * BrakeWheelsFR;

                // Rev limiter: at full pitch and top speed for the gear, power is cut and 200 of
                // brake is applied from the next step.
                if (GetComponent<AudioSource>().pitch >= 0.99f && Speed >= Gears[G])
                {
                    CurrentHP = 0;
                    Brakes = 200;
                    R = false;
                }
                else if (Gas)
                {
                    Brakes = 0;
                    GetComponent<AudioSource>().volume = Mathf.Lerp(GetComponent<AudioSource>().volume, 1f, 0.5f);
                    // Power rises with engine pitch and stays between 10 and the full HP. For
                    // example, HP 200, upgrades 36 and EngineSound 0.5 give 0.85 × 236, about
                    // 200.6.
                    CurrentHP = Mathf.Clamp((0.35f + EngineSound) * (HP + UpgradeHP), 10, (HP + UpgradeHP));
                    // In first gear below speed 16, the pitch eases toward a curve: 0.8/1.05,
                    // about 0.76, at speed 0 and 0.8/1.8, about 0.44, at speed 15. Otherwise it
                    // comes from wheel RPM: 520 RPM with a gear top of 50 gives 40/50 = 0.8.
                    if (G == 0 && Speed < 16)
                        EngineSound = Mathf.Lerp(EngineSound, 0.8f / (1 + (1 + Speed) / 20), 0.2f);
                    else EngineSound = Mathf.Clamp(Mathf.Abs(RPM) / 13 / (Gears[G] * 1f), 0.1f, 1);

                }
                else
                {
                    if (!Finish && !Brake)
                        EngineSound = Mathf.Clamp(Mathf.Abs(RPM) / 13 / (Gears[G] * 1f), 0.1f, 1);
                    GetComponent<AudioSource>().volume = Mathf.Lerp(GetComponent<AudioSource>().volume, 0.5f, 0.2f);
                    // Reverse power works only while Speed is at most the gear top minus 10.
                    // Reversing sets G to 0, so Gears[0] - 10 caps the reverse speed.
                    if (R)
                        if (Speed <= Gears[G] - 10)
                            CurrentHP = -Mathf.Clamp((0.35f + EngineSound) * (HP + UpgradeHP), 10, (HP + UpgradeHP));
                        else CurrentHP = 0;
                    else CurrentHP = 0;
                    // The handbrake sets 500 on the rear wheels directly, replacing this step's
                    // split, and clears Brakes.
                    if (EBrake)
                    {
                        Brakes = 0;
                        RL.brakeTorque = 500;
                        RR.brakeTorque = 500;
                    }
                    else if (Brake)
                    {
                        if (Speed < 16)
                            EngineSound = Mathf.Lerp(EngineSound, 0.8f / (1 + (1 + Speed) / 20), 0.2f);
                        else EngineSound = Mathf.Clamp(Mathf.Abs(RPM) / 13 / (Gears[G] * 1f), 0.1f, 1);
                        // Braking ramps up 40% of the remaining gap each step, cut to an integer.
                        // With BrakesTorque 1000 it goes 400, 640, 784.
                        Brakes = (int)Mathf.Lerp(Brakes, BrakesTorque, 0.4f);
                    }
                    else
                    {
                        Brakes = 0;
                        RL.brakeTorque = 0;
                        RR.brakeTorque = 0;
                    }
                }
            }

            // Gear up when pitch is at least 0.97 and Speed is at least the gear top divided by
            // 1.1. Gear down when pitch is below 0.5 and Speed is at most the gear top divided by
            // 1.5. With a gear top of 55 that is 50 and about 36.7. The coroutine sets Clutch
            // before its first wait, so the next step starts no second shift.
            if (AutoGearBox && !Clutch && !R)
            {
                if (GetComponent<AudioSource>().pitch >= 0.97f && Speed >= Gears[G] / 1.1f)
                    if (G < Gears.Length - 1)
                        StartCoroutine(GearUp());
                if (GetComponent<AudioSource>().pitch < 0.5f && Speed <= Gears[G] / 1.5f)
                    if (G > 0)
                        StartCoroutine(GearDown());
            }

            // Forward stiffness is half of base grip plus tyre upgrade: Grip 1 with Tires 2 gives
            // 0.75.
            WheelFrictionCurve flFriction = FL.forwardFriction;
            flFriction.stiffness = (Grip + UpgradeGrip) / 2;
            FL.forwardFriction = flFriction;
            WheelFrictionCurve frFriction = FR.forwardFriction;
            frFriction.stiffness = (Grip + UpgradeGrip) / 2;
            FR.forwardFriction = frFriction;
            WheelFrictionCurve rlFriction = RL.forwardFriction;
            rlFriction.stiffness = (Grip + UpgradeGrip) / 2;
            RL.forwardFriction = rlFriction;
            WheelFrictionCurve rrFriction = RR.forwardFriction;
            rrFriction.stiffness = (Grip + UpgradeGrip) / 2;
            RR.forwardFriction = rrFriction;

            // Runs only in drift mode with a Score object present. ScoreBank shows a tenth of the
            // total, matching what SaveMoney adds.
            if (Drift && GameObject.Find("Score") != null)
            {
                GameObject.Find("Score").GetComponent<Text>().text = DriftScoreAll.ToString("F0");
                GameObject.Find("ScoreBank").GetComponent<Text>().text = "+" + (DriftScoreAll / 10f).ToString("F0") + " $";
                // The single | runs both calls, so both rear hits are filled. A rear wheel
                // slipping sideways beyond 0.45 counts as drifting; losing the slip ends the drift
                // and clears the current score. With neither rear wheel grounded, Drifting keeps
                // its value.
                if (RL.GetGroundHit(out hitRL) | RR.GetGroundHit(out hitRR))
                    if (Mathf.Abs(hitRL.sidewaysSlip) > 0.45f || Mathf.Abs(hitRR.sidewaysSlip) > 0.45f)
                        Drifting = true;
                    else
                    {
                        Drifting = false;
                        DriftScore = 0;
                    }
                // Above speed 25, each drifting step adds the sideways speed cut to an integer:
                // 3.7 adds 3. The rate therefore depends on the fixed timestep.
                if (Speed > 25 && Drifting)
                {
                    DriftScore += (int)Mathf.Abs(localVel.x);
                    DriftScoreAll += (int)Mathf.Abs(localVel.x);
                }
                // DriftPoints must have been found in Start whenever Drift is set.
                DriftPoints.gameObject.SetActive(Drifting);
                DriftPoints.text = DriftScore + "!";
            }
            ApplyLocalPositionToVisuals(FL);
            ApplyLocalPositionToVisuals(FR);
            ApplyLocalPositionToVisuals(RL);
            ApplyLocalPositionToVisuals(RR);

            // Degrees per step come from rpm: 600 rpm at a 0.02-second step spins the mesh 72
            // degrees.
            FLWheel.Rotate(FL.rpm / 60 * 360 * Time.deltaTime, 0, 0);
            FRWheel.Rotate(FR.rpm / 60 * 360 * Time.deltaTime, 0, 0);
            RLWheel.Rotate(RL.rpm / 60 * 360 * Time.deltaTime, 0, 0);
            RRWheel.Rotate(RR.rpm / 60 * 360 * Time.deltaTime, 0, 0);

            Vector3 flAngles = FLWheel.localEulerAngles;
            // The front meshes get yaw equal to the steer angle minus their own z euler angle.
            flAngles.y = FL.steerAngle - FLWheel.localEulerAngles.z;
            FLWheel.localEulerAngles = flAngles;
            Vector3 frAngles = FRWheel.localEulerAngles;
            frAngles.y = FR.steerAngle - FRWheel.localEulerAngles.z;
            FRWheel.localEulerAngles = frAngles;

            SetFriction(FL);
            SetFriction(FR);
            SetFriction(RL);
            SetFriction(RR);
        }
        // Copies driven elsewhere are kinematic, so local physics does not move them.
        if (Connected)
            GetComponent<Rigidbody>().isKinematic = !MyCar;

        // Every connected instance sends this each step; receivers apply it only to copies they do
        // not own.
        if (Connected)
            GetComponent<PhotonView>().RPC("NetPlayer", PhotonTargets.Others, FLWheel.transform.localPosition.y, RLWheel.transform.localPosition.y, FLWheel.transform.localRotation.y, RLWheel.transform.localRotation.x);
    }

    /// <summary>
    /// Sets both stiffnesses from this step's slip and drives smoke, tyre sound and skid marks. The
    /// wheel's parent needs children named Smoke and Skid, and the collider needs an AudioSource.
    /// </summary>
    public void SetFriction(WheelCollider wheel)
    {
        WheelHit hit = new WheelHit();
        wheel.GetGroundHit(out hit);

        WheelFrictionCurve sf = wheel.sidewaysFriction;
        WheelFrictionCurve ff = wheel.forwardFriction;

        // Sideways grip drops with sideways speed and with forward slip, and the slip effect
        // weakens as speed rises. With no sideways speed, no slip and Speed 40 it is 1.5/1.5 = 1.
        // With forward slip 0.5 it is 1.5/3.5, about 0.43.
        sf.stiffness = 1.5f / (1 + (Mathf.Abs(localVel.x) / 100)) / (1 + (1 + Mathf.Abs(hit.forwardSlip) * 8) / (1 + Speed / 40));
        // Forward grip drops with sideways slip: a slip of 0.5 gives 1.5/2.5 = 0.6.
        ff.stiffness = 1.5f / (1 + Mathf.Abs(hit.sidewaysSlip * 3));

        wheel.forwardFriction = ff;
        wheel.sidewaysFriction = sf;

        // Rear wheels show slip effects from a sideways slip of 0.3, front wheels from 0.5; both
        // use 0.55 for forward slip. While slipping, one smoke particle is emitted per step, and
        // the sound and skid tint ease up. Otherwise they fade out, the skid tint faster.
        if (wheel != FL && wheel != FR)
            if (Mathf.Abs(hit.forwardSlip) > 0.55f || Mathf.Abs(hit.sidewaysSlip) > 0.3f)
            {
                wheel.transform.parent.Find("Smoke").GetComponent<ParticleSystem>().Emit(1);
                wheel.GetComponent<AudioSource>().volume = Mathf.Lerp(wheel.GetComponent<AudioSource>().volume, 1, 0.15f);
                wheel.transform.parent.Find("Skid").GetComponent<TrailRenderer>().material.SetColor("_TintColor", Color.Lerp(wheel.transform.parent.Find("Skid").GetComponent<TrailRenderer>().material.GetColor("_TintColor"), new Color(0, 0, 0, 0.5f), 0.1f));
            }
            else
            {
                wheel.GetComponent<AudioSource>().volume = Mathf.Lerp(wheel.GetComponent<AudioSource>().volume, 0, 0.15f);
                wheel.transform.parent.Find("Skid").GetComponent<TrailRenderer>().material.SetColor("_TintColor", Color.Lerp(wheel.transform.parent.Find("Skid").GetComponent<TrailRenderer>().material.GetColor("_TintColor"), new Color(0, 0, 0, 0), 0.2f));
            }
        else
            if (Mathf.Abs(hit.forwardSlip) > 0.55f || Mathf.Abs(hit.sidewaysSlip) > 0.5f)
            {
                wheel.transform.parent.Find("Smoke").GetComponent<ParticleSystem>().Emit(1);
                wheel.GetComponent<AudioSource>().volume = Mathf.Lerp(wheel.GetComponent<AudioSource>().volume, 1, 0.15f);
                wheel.transform.parent.Find("Skid").GetComponent<TrailRenderer>().material.SetColor("_TintColor", Color.Lerp(wheel.transform.parent.Find("Skid").GetComponent<TrailRenderer>().material.GetColor("_TintColor"), new Color(0, 0, 0, 0.5f), 0.1f));
            }
            else
            {
                wheel.GetComponent<AudioSource>().volume = Mathf.Lerp(wheel.GetComponent<AudioSource>().volume, 0, 0.15f);
                wheel.transform.parent.Find("Skid").GetComponent<TrailRenderer>().material.SetColor("_TintColor", Color.Lerp(wheel.transform.parent.Find("Skid").GetComponent<TrailRenderer>().material.GetColor("_TintColor"), new Color(0, 0, 0, 0), 0.2f));
            }
    }

    /// <summary>
    /// Only the position is copied; spin and steer are applied to the mesh in FixedUpdate.
    /// </summary>
    public void ApplyLocalPositionToVisuals(WheelCollider collider)
    {
        Transform visualWheel = collider.transform.parent.transform.Find("Wheel");
        Vector3 position;
        Quaternion rotation;
        collider.GetWorldPose(out position, out rotation);

        visualWheel.transform.position = position;
    }


    /// <summary>
    /// Adds a tenth of DriftScoreAll, cut to an integer: 1234 adds 123. DriftScoreAll is not
    /// cleared here, so each call adds it again.
    /// </summary>
    public void SaveMoney()
    {
        PlayerPrefs.SetInt("Money", PlayerPrefs.GetInt("Money") + (int)(DriftScoreAll / 10f));
    }

    /// <summary>
    /// Plays the blow-off sound and holds the clutch for ShiftTime. G is checked again after the
    /// wait before it goes up.
    /// </summary>
    public IEnumerator GearUp()
    {
        BOV.volume = 0.6f;
        BOV.Play();
        Clutch = true;
        yield return new WaitForSeconds(ShiftTime);
        if (G < Gears.Length - 1)
            G++;
        Clutch = false;
    }
    /// <summary>
    /// Holds the clutch for half of ShiftTime, with no blow-off sound.
    /// </summary>
    public IEnumerator GearDown()
    {
        Clutch = true;
        yield return new WaitForSeconds(ShiftTime / 2);
        if (G > 0)
            G--;
        Clutch = false;
    }

    /// <summary>
    /// The front pair shares fpos and frot, and the rear pair shares rpos and rrot. The engine
    /// pitch of the receiving copy is set to 0.
    /// </summary>
    [PunRPC]
    public void NetPlayer(float fpos, float rpos, float frot, float rrot)
    {
        if (!GetComponent<PhotonView>().isMine)
        {
            float x = fpos;
            Vector3 y = FLWheel.transform.localPosition;
            y.y = x;
            FLWheel.transform.localPosition = y;
            x = fpos;
            y = FRWheel.transform.localPosition;
            y.y = x;
            FRWheel.transform.localPosition = y;
            x = rpos;
            y = RLWheel.transform.localPosition;
            y.y = x;
            RLWheel.transform.localPosition = y;
            x = rpos;
            y = RRWheel.transform.localPosition;
            y.y = x;
            RRWheel.transform.localPosition = y;

            x = frot;
            Quaternion z = FLWheel.transform.localRotation;
            z.y = x;
            FLWheel.transform.localRotation = z;
            x = frot;
            z = FRWheel.transform.localRotation;
            z.y = x;
            FRWheel.transform.localRotation = z;
            x = rrot;
            z = RLWheel.transform.localRotation;
            z.x = x;
            RLWheel.transform.localRotation = z;
            x = rrot;
            z = RRWheel.transform.localRotation;
            z.x = x;
            RRWheel.transform.localRotation = z;

            GetComponent<AudioSource>().pitch = 0;
        }
    }

    /// <summary>
    /// Does the same as SetRims for a copy owned by another client.
    /// </summary>
    [PunRPC]
    public void NetRims(int rim)
    {
        if (!GetComponent<PhotonView>().isMine)
        {
            for (int i = 0; i < FLWheel.childCount; i++)
            {
                if (i == rim)
                {
                    FLWheel.Find("w" + i).gameObject.SetActive(true);
                    FRWheel.Find("w" + i).gameObject.SetActive(true);
                    RLWheel.Find("w" + i).gameObject.SetActive(true);
                    RRWheel.Find("w" + i).gameObject.SetActive(true);
                }
                else
                {
                    FLWheel.Find("w" + i).gameObject.SetActive(false);
                    FRWheel.Find("w" + i).gameObject.SetActive(false);
                    RLWheel.Find("w" + i).gameObject.SetActive(false);
                    RRWheel.Find("w" + i).gameObject.SetActive(false);
                }
            }
        }
    }

    /// <summary>
    /// Start skips PaintParts for remote copies, so it is built here with the same layout before
    /// the body materials are tinted.
    /// </summary>
    [PunRPC]
    public void NetCarColor(float r, float g, float b)
    {
        if (!GetComponent<PhotonView>().isMine)
        {
            if (transform.Find("Model").gameObject.GetComponent<Renderer>() != null)
            {
                PaintParts = new GameObject[transform.Find("Model").childCount + 1 + transform.Find("BodyKit").childCount];
                PaintParts[0] = transform.Find("Model").gameObject;
                for (int i = 0; i < transform.Find("Model").childCount; i++)
                    PaintParts[i + 1] = transform.Find("Model").GetChild(i).gameObject;
                for (int i = 0; i < transform.Find("BodyKit").childCount; i++)
                    PaintParts[i + transform.Find("Model").childCount + 1] = transform.Find("BodyKit").GetChild(i).gameObject;
            }
            else
            {
                PaintParts = new GameObject[transform.Find("Model").childCount + transform.Find("BodyKit").childCount];
                for (int i = 0; i < transform.Find("Model").childCount; i++)
                    PaintParts[i] = transform.Find("Model").GetChild(i).gameObject;
                for (int i = 0; i < transform.Find("BodyKit").childCount; i++)
                    PaintParts[i + transform.Find("Model").childCount] = transform.Find("BodyKit").GetChild(i).gameObject;
            }
            for (int i = 0; i < PaintParts.Length; i++)
            {
                for (int j = 0; j < PaintParts[i].GetComponent<Renderer>().materials.Length; j++)
                    if (PaintParts[i].GetComponent<Renderer>().materials[j].name.Contains("Body"))
                    {
                        float x = r;
                        Color y = PaintParts[i].GetComponent<Renderer>().materials[j].color;
                        y.r = x;
                        PaintParts[i].GetComponent<Renderer>().materials[j].color = y;
                        x = g;
                        y = PaintParts[i].GetComponent<Renderer>().materials[j].color;
                        y.g = x;
                        PaintParts[i].GetComponent<Renderer>().materials[j].color = y;
                        x = b;
                        y = PaintParts[i].GetComponent<Renderer>().materials[j].color;
                        y.b = x;
                        PaintParts[i].GetComponent<Renderer>().materials[j].color = y;
                    }
            }
        }
    }
    [PunRPC]
    public void NetRimsColor(float r, float g, float b)
    {
        // Looks up the wheels and rebuilds Rims here, in the same FL, RL, FR, RR block layout as
        // SetRimColor.
        if (!GetComponent<PhotonView>().isMine)
        {
            FLWheel = transform.Find("FL/Wheel");
            FRWheel = transform.Find("FR/Wheel");
            RLWheel = transform.Find("RL/Wheel");
            RRWheel = transform.Find("RR/Wheel");
            Rims = new GameObject[FLWheel.childCount * 4];
            for (int i = 0; i < FLWheel.childCount; i++)
            {
                Rims[i] = FLWheel.GetChild(i).gameObject;
                Rims[FLWheel.childCount + i] = RLWheel.GetChild(i).gameObject;
                Rims[FLWheel.childCount * 2 + i] = FRWheel.GetChild(i).gameObject;
                Rims[FLWheel.childCount * 3 + i] = RRWheel.GetChild(i).gameObject;
            }

            for (int i = 0; i < Rims.Length; i++)
            {
                if (Rims[i].GetComponent<Renderer>() != null)
                {
                    for (int j = 0; j < Rims[i].GetComponent<Renderer>().materials.Length; j++)
                        if (Rims[i].GetComponent<Renderer>().materials[j].name.Contains("Rim"))
                            Rims[i].GetComponent<Renderer>().materials[j].color = new Color(r, g, b);
                }
                for (int j = 0; j < Rims[i].transform.childCount; j++)
                    if (Rims[i].transform.GetChild(j).GetComponent<Renderer>() != null)
                    {
                        for (int k = 0; k < Rims[i].transform.GetChild(j).GetComponent<Renderer>().materials.Length; k++)
                            if (Rims[i].transform.GetChild(j).GetComponent<Renderer>().materials[k].name.Contains("Rim"))
                                Rims[i].transform.GetChild(j).GetComponent<Renderer>().materials[k].color = new Color(r, g, b);
                    }
            }
        }
    }

    /// <summary>
    /// As in SetNeonColor, a remote car with alpha 0 shows the plain shadow instead of the neon.
    /// </summary>
    [PunRPC]
    public void NetNeon(float r, float g, float b, float a)
    {
        // Looks up Shadow and the neon objects here instead of relying on Start.
        if (!GetComponent<PhotonView>().isMine)
        {
            Neons = new GameObject[2];
            Shadow = transform.Find("Shadow").gameObject;
            Neon.r = r;
            Neon.g = g;
            Neon.b = b;
            Neon.a = a;
            Neons[0] = transform.Find("Neon").gameObject;
            Neons[1] = transform.Find("Neon").GetChild(0).gameObject;
            if (Neon.a == 0)
            {
                Neons[0].SetActive(false);
                Shadow.SetActive(true);
            }
            else
            {
                Neons[0].SetActive(true);
                Shadow.SetActive(false);
                for (int i = 0; i < Neons.Length; i++)
                    Neons[i].GetComponent<Projector>().material.color = Neon;
            }
        }
        else
            if (MyCar)
        {
            // On the owner's copy it only reloads Neon from prefs and leaves the objects as they
            // are.
            Neon.r = PlayerPrefs.GetFloat(gameObject.name + "NeonColorR");
            Neon.g = PlayerPrefs.GetFloat(gameObject.name + "NeonColorG");
            Neon.b = PlayerPrefs.GetFloat(gameObject.name + "NeonColorB");
            Neon.a = PlayerPrefs.GetFloat(gameObject.name + "NeonColorA");
        }
    }

    [PunRPC]
    public void NetTuning(int fr, int rr, int ss, int w)
    {
        // Does the same as SetBodyKit, using the received indices.
        if (!GetComponent<PhotonView>().isMine)
        {
            for (int i = 0; i < transform.Find("BodyKit").childCount; i++)
                transform.Find("BodyKit").GetChild(i).gameObject.SetActive(false);
            if (transform.Find("BodyKit").transform.Find("F" + fr) != null)
                transform.Find("BodyKit").transform.Find("F" + fr).gameObject.SetActive(true);
            if (transform.Find("BodyKit").transform.Find("R" + rr) != null)
                transform.Find("BodyKit").transform.Find("R" + rr).gameObject.SetActive(true);
            if (transform.Find("BodyKit").transform.Find("SL" + ss) != null)
            {
                transform.Find("BodyKit").transform.Find("SR" + ss).gameObject.SetActive(true);
                transform.Find("BodyKit").transform.Find("SL" + ss).gameObject.SetActive(true);
            }
            if (transform.Find("BodyKit").transform.Find("W" + w) != null)
                transform.Find("BodyKit").transform.Find("W" + w).gameObject.SetActive(true);
        }
    }

    /// <summary>
    /// Photon calls this when a player joins. After a 0.01-second wait the owner sends its info and
    /// tuning to that player only.
    /// </summary>
    public IEnumerator OnPhotonPlayerConnected(PhotonPlayer newPlayer)
    {
        yield return new WaitForSeconds(0.01f);
        if (MyCar)
        {
            GetComponent<PhotonView>().RPC("NetPlayerInfo", newPlayer, PlayerPrefs.GetString("Nick"), PlayerPrefs.GetInt("Level"), PlayerPrefs.GetInt("Money"), PlayerPrefs.GetString("Status"));

            if (!BonusCar)
            {
                GetComponent<PhotonView>().RPC("NetSuspensionSetup", newPlayer, PlayerPrefs.GetFloat(gameObject.name + "Camber"), PlayerPrefs.GetFloat(gameObject.name + "WheelBase"));
                GetComponent<PhotonView>().RPC("NetRims", newPlayer, PlayerPrefs.GetInt(gameObject.name + "Rim"));
                GetComponent<PhotonView>().RPC("NetCarColor", newPlayer, PlayerPrefs.GetFloat(gameObject.name + "ColorR"), PlayerPrefs.GetFloat(gameObject.name + "ColorG"), PlayerPrefs.GetFloat(gameObject.name + "ColorB"));
                GetComponent<PhotonView>().RPC("NetRimsColor", newPlayer, PlayerPrefs.GetFloat(gameObject.name + "RimColorR"), PlayerPrefs.GetFloat(gameObject.name + "RimColorG"), PlayerPrefs.GetFloat(gameObject.name + "RimColorB"));
                GetComponent<PhotonView>().RPC("NetNeon", newPlayer, PlayerPrefs.GetFloat(gameObject.name + "NeonColorR"), PlayerPrefs.GetFloat(gameObject.name + "NeonColorG"), PlayerPrefs.GetFloat(gameObject.name + "NeonColorB"), PlayerPrefs.GetFloat(gameObject.name + "NeonColorA"));
                GetComponent<PhotonView>().RPC("NetTuning", newPlayer, PlayerPrefs.GetInt(gameObject.name + "FB"), PlayerPrefs.GetInt(gameObject.name + "RB"), PlayerPrefs.GetInt(gameObject.name + "SS"), PlayerPrefs.GetInt(gameObject.name + "W"));
            }
        }
    }

    /// <summary>
    /// Reads all suspension settings from prefs; Start calls it for the local non-bonus car.
    /// </summary>
    public void SetSuspensionSetup()
    {
        // Camber tilts the wheel parents around Z, positive on the left and negative on the right:
        // Camber 3 gives FL 3 and FR -3.
        float x = PlayerPrefs.GetFloat(gameObject.name + "Camber");
        Vector3 y = FL.transform.parent.transform.localEulerAngles;
        y.z = x;
        FL.transform.parent.transform.localEulerAngles = y;

        x = -PlayerPrefs.GetFloat(gameObject.name + "Camber");
        y = FR.transform.parent.transform.localEulerAngles;
        y.z = x;
        FR.transform.parent.transform.localEulerAngles = y;

        x = PlayerPrefs.GetFloat(gameObject.name + "Camber");
        y = RL.transform.parent.transform.localEulerAngles;
        y.z = x;
        RL.transform.parent.transform.localEulerAngles = y;

        x = -PlayerPrefs.GetFloat(gameObject.name + "Camber");
        y = RR.transform.parent.transform.localEulerAngles;
        y.z = x;
        RR.transform.parent.transform.localEulerAngles = y;

        // Spring stiffness is 55000 plus 25000 per Shocks level: Shocks 2 gives 105000.
        x = 55000 + PlayerPrefs.GetFloat(gameObject.name + "Shocks") * 25000;
        JointSpring jsf = FL.suspensionSpring;
        jsf.spring = x;
        FL.suspensionSpring = jsf;

        x = 55000 + PlayerPrefs.GetFloat(gameObject.name + "Shocks") * 25000;
        jsf = FR.suspensionSpring;
        jsf.spring = x;
        FR.suspensionSpring = jsf;

        x = 55000 + PlayerPrefs.GetFloat(gameObject.name + "Shocks") * 25000;
        jsf = RL.suspensionSpring;
        jsf.spring = x;
        RL.suspensionSpring = jsf;

        x = 55000 + PlayerPrefs.GetFloat(gameObject.name + "Shocks") * 25000;
        jsf = RR.suspensionSpring;
        jsf.spring = x;
        RR.suspensionSpring = jsf;

        // Travel is 0.07 plus Springs/17: Springs 1.7 gives 0.17.
        FL.suspensionDistance = 0.07f + PlayerPrefs.GetFloat(gameObject.name + "Springs") / 17;
        FR.suspensionDistance = 0.07f + PlayerPrefs.GetFloat(gameObject.name + "Springs") / 17;
        RL.suspensionDistance = 0.07f + PlayerPrefs.GetFloat(gameObject.name + "Springs") / 17;
        RR.suspensionDistance = 0.07f + PlayerPrefs.GetFloat(gameObject.name + "Springs") / 17;

        // WheelBase sets the sideways X offset, negative on the left: WheelBase 3 puts the wheels
        // at ±0.1.
        x = -(PlayerPrefs.GetFloat(gameObject.name + "WheelBase") / 30);
        y = FL.transform.localPosition;
        y.x = x;
        FL.transform.localPosition = y;

        x = PlayerPrefs.GetFloat(gameObject.name + "WheelBase") / 30;
        y = FR.transform.localPosition;
        y.x = x;
        FR.transform.localPosition = y;

        x = -(PlayerPrefs.GetFloat(gameObject.name + "WheelBase") / 30);
        y = RL.transform.localPosition;
        y.x = x;
        RL.transform.localPosition = y;

        x = PlayerPrefs.GetFloat(gameObject.name + "WheelBase") / 30;
        y = RR.transform.localPosition;
        y.x = x;
        RR.transform.localPosition = y;
    }

    /// <summary>
    /// Only camber and the X offset are sent, so remote copies keep the spring and travel values of
    /// the prefab.
    /// </summary>
    [PunRPC]
    public void NetSuspensionSetup(float camber, float wheelbase)
    {
        if (!GetComponent<PhotonView>().isMine)
        {
            float x = camber;
            Vector3 y = FL.transform.parent.transform.localEulerAngles;
            y.z = x;
            FL.transform.parent.transform.localEulerAngles = y;

            x = -camber;
            y = FR.transform.parent.transform.localEulerAngles;
            y.z = x;
            FR.transform.parent.transform.localEulerAngles = y;

            x = camber;
            y = RL.transform.parent.transform.localEulerAngles;
            y.z = x;
            RL.transform.parent.transform.localEulerAngles = y;

            x = -camber;
            y = RR.transform.parent.transform.localEulerAngles;
            y.z = x;
            RR.transform.parent.transform.localEulerAngles = y;

            x = -wheelbase / 30;
            y = FL.transform.localPosition;
            y.x = x;
            FL.transform.localPosition = y;

            x = wheelbase / 30;
            y = FR.transform.localPosition;
            y.x = x;
            FR.transform.localPosition = y;

            x = -wheelbase / 30;
            y = RL.transform.localPosition;
            y.x = x;
            RL.transform.localPosition = y;

            x = wheelbase / 30;
            y = RR.transform.localPosition;
            y.x = x;
            RR.transform.localPosition = y;
        }
    }
}
