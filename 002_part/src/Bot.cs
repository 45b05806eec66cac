/*
 * Drives a four-wheel car body along a path of waypoints under code control, and makes its engine,
 * gearbox, tyre smoke, skid marks and tyre sounds follow the physics. Start looks up the waypoint
 * parent, wheel colliders, wheel meshes, smoke and skid children by fixed child paths, and picks a
 * random power offset and a parked steer angle. Each FixedUpdate first sets steering, gas and
 * brake, either from the current waypoint or, once Finish is set, by parking on the handbrake and
 * copying the player car's power plus the offset. It then turns those inputs into wheel torque and
 * engine pitch, and starts GearUp or GearDown coroutines that hold Clutch while a shift runs.
 * Last, it updates per-wheel grip and effects and copies each collider pose onto its visible
 * wheel.
 */
using UnityEngine;
[System.Serializable]
public class Bot : MonoBehaviour
{
    /// <summary>
    /// Sets defaults: all drive torque goes to the rear axle (DriveWheelsFR 1), 30% of brake torque
    /// goes to the rear (BrakeWheelsFR 0.3), and an upshift holds the clutch for 0.2 seconds.
    /// </summary>
    public Bot()
    {
        this.DriveWheelsFR = 1;
        this.BrakeWheelsFR = 0.30f;
        this.ShiftTime = 0.2f;
    }
    public  virtual  void Start()
    {
        // Each child of the object tagged "Way" is a waypoint, visited in child order through the
        // index w.
        this.Way = GameObject.FindGameObjectWithTag("Way");
        // The int overload of Random.Range excludes the upper bound, so the offset is in -20..29;
        // it is added to the player's HP while parked.
        this.HPthis = UnityEngine.Random.Range(-20, 30);
        // The child paths are fixed; the prefab must have FL, FR, RL and RR children, each holding
        // Collider, Wheel, Smoke and Skid, or GetComponent is reached on a missing child.
        this.FL = this.transform.Find("FL/Collider").GetComponent<WheelCollider>();
        this.FR = this.transform.Find("FR/Collider").GetComponent<WheelCollider>();
        this.RL = this.transform.Find("RL/Collider").GetComponent<WheelCollider>();
        this.RR = this.transform.Find("RR/Collider").GetComponent<WheelCollider>();
        this.FLWheel = this.transform.Find("FL/Wheel");
        this.FRWheel = this.transform.Find("FR/Wheel");
        this.RLWheel = this.transform.Find("RL/Wheel");
        this.RRWheel = this.transform.Find("RR/Wheel");
        this.FLSmoke = this.transform.Find("FL/Smoke").GetComponent<ParticleSystem>();
        this.FRSmoke = this.transform.Find("FR/Smoke").GetComponent<ParticleSystem>();
        this.RLSmoke = this.transform.Find("RL/Smoke").GetComponent<ParticleSystem>();
        this.RRSmoke = this.transform.Find("RR/Smoke").GetComponent<ParticleSystem>();
        this.FLSkid = this.transform.Find("FL/Skid").GetComponent<TrailRenderer>();
        this.RLSkid = this.transform.Find("RL/Skid").GetComponent<TrailRenderer>();
        this.FRSkid = this.transform.Find("FR/Skid").GetComponent<TrailRenderer>();
        this.RRSkid = this.transform.Find("RR/Skid").GetComponent<TrailRenderer>();
        // MaxAngle is a float, so the float overload is used and the result is then truncated;
        // with MaxAngle 30 it picks from -10 to 10. While parked this value is multiplied by
        // MaxAngle again and clamped, so any value of 1 or more in size gives full lock (for
        // example 5 * 30 = 150, clamped to 30).
        this.EndAngle = (int)UnityEngine.Random.Range(this.MaxAngle / -3, this.MaxAngle / 3);
        // Start leaves Finish true, so FixedUpdate takes the parked branch until Finish is set to
        // false.
        this.Finish = true;
    }
    public  virtual  void FixedUpdate()
    {
        var hitFL = default(UnityEngine.WheelHit);
        var hitFR = default(UnityEngine.WheelHit);
        var hitRL = default(UnityEngine.WheelHit);
        var hitRR = default(UnityEngine.WheelHit);
        // Driving branch: the Pilot child is turned toward the target, and its local yaw is read
        // as the steering input.
        if(!this.Finish)
        {
            // localEulerAngles.y is in 0..360, so left turns show up near 360 and right turns near
            // 0. The angle is divided by 1.5 * MaxAngle; with MaxAngle 30, a yaw of 30 gives Angle
            // 0.667, a wheel target of 20 degrees.
            if(this.Pilot.transform.localEulerAngles.y < 120)
            {
                this.Angle = this.Pilot.transform.localEulerAngles.y / (this.MaxAngle * 1.50f);
            }
            if(this.Pilot.transform.localEulerAngles.y > 240)
            {
                // A yaw of 330 gives -(30) / 45 = -0.667, the mirror of the case above.
                this.Angle = -(360 - this.Pilot.transform.localEulerAngles.y) / (this.MaxAngle * 1.50f);
            }
            // This range overlaps the two above (90..120 and 240..270) and runs last, so it
            // decides there. For targets behind the car it yields a large negative Angle, which
            // the clamp later turns into full lock.
            if(this.Pilot.transform.localEulerAngles.y >= 90 && this.Pilot.transform.localEulerAngles.y <= 270)
            {
                this.Angle = -(this.Pilot.transform.localEulerAngles.y) / (this.MaxAngle * 1.50f);
            }
            // The yaw used above comes from the LookAt of the previous step, since LookAt only
            // runs after Angle is set.
            this.Target = this.Way.transform.GetChild(this.w).gameObject;
            Pilot.transform.LookAt(this.Target.transform);
            // Within 7 units the next waypoint becomes current; reaching the last child sets
            // Finish, which switches to the parked branch on the next step.
            if(UnityEngine.Vector3.Distance(this.transform.position, this.Target.transform.position) < 7)
            {
                if(this.w < this.Way.transform.childCount - 1)
                {
                    this.w++;
                }
                else
                {
                    this.Finish = true;
                }
            }
            // Above 80 speed units the bot brakes when the target is closer than Speed / 6; at
            // speed 120 that is 20 units. Gas and Brake are always opposite here.
            if(this.Speed > 80)
            {
                if(UnityEngine.Vector3.Distance(this.transform.position, this.Target.transform.position) < this.Speed / 6)
                {
                    this.Gas = false;
                    this.Brake = true;
                }
                else
                {
                    this.Gas = true;
                    this.Brake = false;
                }
            }
            else
            {
                this.Gas = true;
                this.Brake = false;
            }
        }
        else
        {
            // Parked branch: the bot's power follows the player's Car HP plus HPthis each step,
            // and only while a Player-tagged object exists.
            if(GameObject.FindGameObjectWithTag("Player") != null)
            {
                this.PlayerHP = (GameObject.FindGameObjectWithTag("Player").GetComponent("Car") as Car).HP;
                this.HP = this.PlayerHP + this.HPthis;
            }
            this.Gas = false;
            // EBrake stays set and Gas cleared, so the gas branch below is not entered and the
            // rear wheels get the fixed 500 handbrake torque.
            this.EBrake = true;
            this.Angle = this.EndAngle;
        }
        // The blow-off sound object is only active on turbo cars; GearUp plays it on each upshift.
        BOV.gameObject.SetActive(this.Turbo);
        // RPM is read from a driven wheel: rear when at least half the torque goes to the rear,
        // otherwise front.
        if(this.DriveWheelsFR >= 0.50f)
        {
            this.RPM = this.RL.rpm;
        }
        else
        {
            this.RPM = this.FL.rpm;
        }
        // Speed is the rigidbody speed in m/s times 8, rounded; 10 m/s gives 80. The gear table,
        // shift points and braking distance all use this unit.
        this.Speed = UnityEngine.Mathf.Round(GetComponent<Rigidbody>().velocity.magnitude * 8);
        this.localVel = this.transform.InverseTransformDirection(GetComponent<Rigidbody>().velocity);
        // Steering eases 10% per physics step toward Angle * MaxAngle and is clamped to plus or
        // minus MaxAngle, so Angle is a fraction of full lock.
        FL.steerAngle = UnityEngine.Mathf.Clamp(UnityEngine.Mathf.Lerp(FL.steerAngle, this.Angle * this.MaxAngle, 0.10f), -this.MaxAngle, this.MaxAngle);
        FR.steerAngle = UnityEngine.Mathf.Clamp(UnityEngine.Mathf.Lerp(FR.steerAngle, this.Angle * this.MaxAngle, 0.10f), -this.MaxAngle, this.MaxAngle);
        // During a shift the engine sound falls toward low pitch and half volume and no wheel gets
        // drive torque. Brake torque is not written here, so the wheels keep the last values set.
        if(this.Clutch)
        {
            GetComponent<AudioSource>().volume = UnityEngine.Mathf.Lerp(GetComponent<AudioSource>().volume, 0.50f, 0.30f);
            GetComponent<AudioSource>().pitch = UnityEngine.Mathf.Lerp(GetComponent<AudioSource>().pitch, 0.10f, 0.02f);
            FL.motorTorque = 0;
            FR.motorTorque = 0;
            RL.motorTorque = 0;
            RR.motorTorque = 0;
            this.CurrentHP = 0;
        }
        else
        {
            GetComponent<AudioSource>().pitch = UnityEngine.Mathf.Lerp(GetComponent<AudioSource>().pitch, this.EngineSound, 0.10f);
            // The gear factor 4 / (G + 2) gives 2 in first gear, 1.33 in second and 1 from third
            // on, so lower gears push harder. Front wheels get the share 1 - DriveWheelsFR and
            // rear wheels DriveWheelsFR.
            FL.motorTorque = this.CurrentHP * UnityEngine.Mathf.Clamp(4f / (this.G + 2), 1, 4) * (1 - this.DriveWheelsFR);
            FR.motorTorque = this.CurrentHP * UnityEngine.Mathf.Clamp(4f / (this.G + 2), 1, 4) * (1 - this.DriveWheelsFR);
            RL.motorTorque = this.CurrentHP * UnityEngine.Mathf.Clamp(4f / (this.G + 2), 1, 4) * this.DriveWheelsFR;
            RR.motorTorque = this.CurrentHP * UnityEngine.Mathf.Clamp(4f / (this.G + 2), 1, 4) * this.DriveWheelsFR;
            // These use Brakes as left by the previous step, since Brakes is only updated below;
            // the EBrake and no-brake branches then write the rear wheels again directly.
            FL.brakeTorque = this.Brakes * (1 - this.BrakeWheelsFR);
            FR.brakeTorque = this.Brakes * (1 - this.BrakeWheelsFR);
            RL.brakeTorque = this.Brakes * this.BrakeWheelsFR;
            RR.brakeTorque = this.Brakes * this.BrakeWheelsFR;
            // Rev limiter: when pitch is near its top and Speed has reached the current gear's top
            // speed Gears[G], power is cut, brakes go to 200 and reverse is cleared.
            if(GetComponent<AudioSource>().pitch >= 0.990f && this.Speed >= this.Gears[this.G])
            {
                this.CurrentHP = 0;
                this.Brakes = 200;
                this.R = false;
            }
            else
            {
                if(this.Gas)
                {
                    this.Brakes = 0;
                    GetComponent<AudioSource>().volume = UnityEngine.Mathf.Lerp(GetComponent<AudioSource>().volume, 1, 0.50f);
                    // Power grows with engine pitch: with HP 200 and EngineSound 0.5, (0.3 + 0.5)
                    // * 200 = 160. It stays between 10 and HP.
                    this.CurrentHP = UnityEngine.Mathf.Clamp((0.30f + this.EngineSound) * this.HP, 10, this.HP);
                    // Launch case in first gear below speed 16: pitch eases toward 0.8 / (1 + (1 +
                    // Speed) / 20), about 0.76 at standstill and 0.44 at speed 15, since wheel RPM
                    // is still too low to set it.
                    if(this.G == 0 && this.Speed < 16)
                    {
                        this.EngineSound = UnityEngine.Mathf.Lerp(this.EngineSound, 0.80f / (1 + (1 + this.Speed) / 20), 0.20f);
                    }
                    else
                    {
                        // Pitch is wheel RPM scaled by the gear's top speed: |RPM| / 13 /
                        // Gears[G], kept in 0.1..1. With Gears[G] 100, an RPM of 1300 gives 1.
                        this.EngineSound = UnityEngine.Mathf.Clamp(UnityEngine.Mathf.Abs(this.RPM) / 13 / (this.Gears[this.G] * 1f), 0.10f, 1);
                    }
                }
                else
                {
                    this.EngineSound = UnityEngine.Mathf.Clamp(UnityEngine.Mathf.Abs(this.RPM) / 13 / (this.Gears[this.G] * 1f), 0.10f, 1);
                    GetComponent<AudioSource>().volume = UnityEngine.Mathf.Lerp(GetComponent<AudioSource>().volume, 0.50f, 0.20f);
                    if(this.R)
                    {
                        // Reverse mirrors the forward power formula with a negative sign, kept
                        // between -HP and -10.
                        this.CurrentHP = UnityEngine.Mathf.Clamp((0.30f + this.EngineSound) * -this.HP, -this.HP, -10);
                    }
                    else
                    {
                        this.CurrentHP = 0;
                    }
                    // The handbrake clears Brakes, so the front wheels lose brake torque from the
                    // next step on, and the rear wheels get 500 now.
                    if(this.EBrake)
                    {
                        this.Brakes = 0;
                        RL.brakeTorque = 500;
                        RR.brakeTorque = 500;
                    }
                    else
                    {
                        if(this.Brake)
                        {
                            // Brakes eases 40% per step toward BrakesTorque; the int cast
                            // truncates, so from 0 toward 1000 it goes 400, 640, 784.
                            this.Brakes = (int)UnityEngine.Mathf.Lerp(this.Brakes, this.BrakesTorque, 0.40f);
                        }
                        else
                        {
                            this.Brakes = 0;
                            RL.brakeTorque = 0;
                            RR.brakeTorque = 0;
                        }
                    }
                }
            }
            // Pitch is capped by snapping it back to 0.85 once it reaches 0.99, after the limiter
            // above has seen it.
            if(GetComponent<AudioSource>().pitch >= 0.990f)
            {
                GetComponent<AudioSource>().pitch = 0.85f;
            }
        }
        // Automatic shifting is skipped during a shift and in reverse.
        if(!this.Clutch && !this.R)
        {
            // Upshift near full pitch once Speed is within 1/1.1 of the gear top; for Gears[G] 110
            // that is speed 100. GearUp sets Clutch at once, so this is not started again on the
            // next step.
            if(GetComponent<AudioSource>().pitch >= 0.970f && this.Speed >= this.Gears[this.G] / 1.10f && this.G < this.Gears.Length - 1)
            {
                this.StartCoroutine(GearUp());
            }
            // Downshift at low pitch once Speed falls to two thirds of the current gear top; for
            // Gears[G] 150 that is speed 100 or less.
            if(GetComponent<AudioSource>().pitch < 0.50f && this.Speed <= this.Gears[this.G] / 1.50f && this.G > 0)
            {
                this.StartCoroutine(GearDown());
            }
        }
        // Grounded wheels have their sideways grip reset each step, 1.5 front and 2 rear, so the
        // rear holds better than the front. A wheel in the air fades its tyre sound toward
        // silence.
        if(FL.GetGroundHit(out hitFL))
        {
            var s = FL.sidewaysFriction;
            s.stiffness = 1.50f;
            FL.sidewaysFriction = s;
        }
        else
        {
            FL.GetComponent<AudioSource>().volume = UnityEngine.Mathf.Lerp(FL.GetComponent<AudioSource>().volume, 0, 0.20f);
        }
        if(FR.GetGroundHit(out hitFR))
        {
            var s = FR.sidewaysFriction;
            s.stiffness = 1.50f;
            FR.sidewaysFriction = s;
        }
        else
        {
            FR.GetComponent<AudioSource>().volume = UnityEngine.Mathf.Lerp(FR.GetComponent<AudioSource>().volume, 0, 0.20f);
        }
        if(RL.GetGroundHit(out hitRL))
        {
            var s = RL.sidewaysFriction;
            s.stiffness = 2;
            RL.sidewaysFriction = s;
        }
        else
        {
            RL.GetComponent<AudioSource>().volume = UnityEngine.Mathf.Lerp(RL.GetComponent<AudioSource>().volume, 0, 0.20f);
        }
        if(RR.GetGroundHit(out hitRR))
        {
            var s = RR.sidewaysFriction;
            s.stiffness = 2;
            RR.sidewaysFriction = s;
        }
        else
        {
            RR.GetComponent<AudioSource>().volume = UnityEngine.Mathf.Lerp(RR.GetComponent<AudioSource>().volume, 0, 0.20f);
        }
        // The skid trail follows the contact point, raised 0.02 along its up axis to sit just
        // above the surface. Smoke, marks and tyre sound only appear on colliders tagged "Road";
        // elsewhere the mark fades out.
        if(FL.GetGroundHit(out hitFL))
        {
            FLSkid.transform.position = hitFL.point + FLSkid.transform.up * 0.020f;
            if(hitFL.collider.tag == "Road")
            {
                // Slip above 0.5 emits smoke on about half the steps, with particle speed equal to
                // the slip.
                if(UnityEngine.Mathf.Abs(hitFL.forwardSlip) > 0.50f)
                {
                    FLSmoke.startSpeed = UnityEngine.Mathf.Abs(hitFL.forwardSlip) * 1;
                    if(UnityEngine.Random.Range(0, 2) == 1)
                    {
                        FLSmoke.Emit(1);
                    }
                    var color = FLSkid.material.color;
                    color.a = UnityEngine.Mathf.Lerp(FLSkid.material.color.a, 0.50f, 0.15f);
                    FLSkid.material.color = color;
                    FL.GetComponent<AudioSource>().volume = UnityEngine.Mathf.Lerp(FL.GetComponent<AudioSource>().volume, UnityEngine.Mathf.Abs(hitFL.forwardSlip * 2), 0.15f);
                }
                else
                {
                    var color = FLSkid.material.color;
                    color.a = UnityEngine.Mathf.Lerp(FLSkid.material.color.a, 0, 0.15f);
                    FLSkid.material.color = color;
                    FL.GetComponent<AudioSource>().volume = UnityEngine.Mathf.Lerp(FL.GetComponent<AudioSource>().volume, 0, 0.10f);
                }
                // The sideways check runs after the forward one, so its branch has the last say on
                // mark alpha and volume in a step; a wheel slipping only forward is raised and
                // then partly faded again in the same step.
                if(UnityEngine.Mathf.Abs(hitFL.sidewaysSlip) > 0.50f)
                {
                    FLSmoke.startSpeed = UnityEngine.Mathf.Abs(hitFL.sidewaysSlip) * 1;
                    if(UnityEngine.Random.Range(0, 2) == 1)
                    {
                        FLSmoke.Emit(1);
                    }
                    var color = FLSkid.material.color;
                    color.a = UnityEngine.Mathf.Lerp(FLSkid.material.color.a, 0.50f, 0.15f);
                    FLSkid.material.color = color;
                    FL.GetComponent<AudioSource>().volume = UnityEngine.Mathf.Lerp(FL.GetComponent<AudioSource>().volume, UnityEngine.Mathf.Abs(hitFL.sidewaysSlip), 0.15f);
                }
                else
                {
                    var color = FLSkid.material.color;
                    color.a = UnityEngine.Mathf.Lerp(FLSkid.material.color.a, 0, 0.15f);
                    FLSkid.material.color = color;
                    FL.GetComponent<AudioSource>().volume = UnityEngine.Mathf.Lerp(FL.GetComponent<AudioSource>().volume, 0, 0.10f);
                }
            }
            else
            {
                var color = FLSkid.material.color;
                color.a = UnityEngine.Mathf.Lerp(FLSkid.material.color.a, 0, 0.15f);
                FLSkid.material.color = color;
            }
        }
        else
        {
            var color = FLSkid.material.color;
            color.a = UnityEngine.Mathf.Lerp(FLSkid.material.color.a, 0, 0.15f);
            FLSkid.material.color = color;
        }
        if(FR.GetGroundHit(out hitFR))
        {
            FRSkid.transform.position = hitFR.point + FRSkid.transform.up * 0.020f;
            if(hitFR.collider.tag == "Road")
            {
                if(UnityEngine.Mathf.Abs(hitFR.forwardSlip) > 0.50f)
                {
                    FRSmoke.startSpeed = UnityEngine.Mathf.Abs(hitFR.forwardSlip) * 1;
                    if(UnityEngine.Random.Range(0, 2) == 1)
                    {
                        FRSmoke.Emit(1);
                    }
                    var color = FRSkid.material.color;
                    color.a = UnityEngine.Mathf.Lerp(FRSkid.material.color.a, 0.50f, 0.15f);
                    FRSkid.material.color = color;
                    FR.GetComponent<AudioSource>().volume = UnityEngine.Mathf.Lerp(FR.GetComponent<AudioSource>().volume, UnityEngine.Mathf.Abs(hitFR.forwardSlip * 2), 0.15f);
                }
                else
                {
                    var color = FRSkid.material.color;
                    color.a = UnityEngine.Mathf.Lerp(FRSkid.material.color.a, 0, 0.15f);
                    FRSkid.material.color = color;
                    FR.GetComponent<AudioSource>().volume = UnityEngine.Mathf.Lerp(FR.GetComponent<AudioSource>().volume, 0, 0.10f);
                }
                if(UnityEngine.Mathf.Abs(hitFR.sidewaysSlip) > 0.50f)
                {
                    FRSmoke.startSpeed = UnityEngine.Mathf.Abs(hitFR.sidewaysSlip) * 1;
                    if(UnityEngine.Random.Range(0, 2) == 1)
                    {
                        FRSmoke.Emit(1);
                    }
                    var color = FRSkid.material.color;
                    color.a = UnityEngine.Mathf.Lerp(FRSkid.material.color.a, 0.50f, 0.15f);
                    FRSkid.material.color = color;
                    FR.GetComponent<AudioSource>().volume = UnityEngine.Mathf.Lerp(FR.GetComponent<AudioSource>().volume, UnityEngine.Mathf.Abs(hitFR.sidewaysSlip), 0.15f);
                }
                else
                {
                    var color = FRSkid.material.color;
                    color.a = UnityEngine.Mathf.Lerp(FRSkid.material.color.a, 0, 0.15f);
                    FRSkid.material.color = color;
                    FR.GetComponent<AudioSource>().volume = UnityEngine.Mathf.Lerp(FR.GetComponent<AudioSource>().volume, 0, 0.10f);
                }
            }
            else
            {
                var color = FRSkid.material.color;
                color.a = UnityEngine.Mathf.Lerp(FRSkid.material.color.a, 0, 0.15f);
                FRSkid.material.color = color;
            }
        }
        else
        {
            var color = FRSkid.material.color;
            color.a = UnityEngine.Mathf.Lerp(FRSkid.material.color.a, 0, 0.15f);
            FRSkid.material.color = color;
        }
        if(RL.GetGroundHit(out hitRL))
        {
            RLSkid.transform.position = hitRL.point + RLSkid.transform.up * 0.020f;
            if(hitRL.collider.tag == "Road")
            {
                // The rear threshold is 0.45, a little below the front 0.5. Particle count grows
                // with speed: at speed 120, 1 + 120 / 50 gives 3 after truncation. Unlike the
                // front, the mark only darkens on the steps that emit.
                if(UnityEngine.Mathf.Abs(hitRL.forwardSlip) > 0.45f)
                {
                    RLSmoke.startSpeed = UnityEngine.Mathf.Abs(hitRL.forwardSlip) * 1;
                    if(UnityEngine.Random.Range(0, 2) == 1)
                    {
                        RLSmoke.Emit((int)(1 + this.Speed / 50));
                        var color = RLSkid.material.color;
                        color.a = UnityEngine.Mathf.Lerp(RLSkid.material.color.a, 0.50f, 0.15f);
                        RLSkid.material.color = color;
                    }
                    RL.GetComponent<AudioSource>().volume = UnityEngine.Mathf.Lerp(RL.GetComponent<AudioSource>().volume, UnityEngine.Mathf.Abs(hitRL.forwardSlip * 2), 0.15f);
                }
                else
                {
                    var color = RLSkid.material.color;
                    color.a = UnityEngine.Mathf.Lerp(RLSkid.material.color.a, 0, 0.15f);
                    RLSkid.material.color = color;
                    RL.GetComponent<AudioSource>().volume = UnityEngine.Mathf.Lerp(RL.GetComponent<AudioSource>().volume, 0, 0.10f);
                }
                if(UnityEngine.Mathf.Abs(hitRL.sidewaysSlip) > 0.50f)
                {
                    RLSmoke.startSpeed = UnityEngine.Mathf.Abs(hitRL.sidewaysSlip) * 1;
                    if(UnityEngine.Random.Range(0, 2) == 1)
                    {
                        RLSmoke.Emit((int)(1 + this.Speed / 50));
                        var color = RLSkid.material.color;
                        color.a = UnityEngine.Mathf.Lerp(RLSkid.material.color.a, 0.50f, 0.15f);
                        RLSkid.material.color = color;
                    }
                    RL.GetComponent<AudioSource>().volume = UnityEngine.Mathf.Lerp(RL.GetComponent<AudioSource>().volume, UnityEngine.Mathf.Abs(hitRL.sidewaysSlip), 0.15f);
                }
                else
                {
                    var color = RLSkid.material.color;
                    color.a = UnityEngine.Mathf.Lerp(RLSkid.material.color.a, 0, 0.15f);
                    RLSkid.material.color = color;
                    RL.GetComponent<AudioSource>().volume = UnityEngine.Mathf.Lerp(RL.GetComponent<AudioSource>().volume, 0, 0.10f);
                }
            }
            else
            {
                var color = RLSkid.material.color;
                color.a = UnityEngine.Mathf.Lerp(RLSkid.material.color.a, 0, 0.15f);
                RLSkid.material.color = color;
            }
        }
        else
        {
            var color = RLSkid.material.color;
            color.a = UnityEngine.Mathf.Lerp(RLSkid.material.color.a, 0, 0.15f);
            RLSkid.material.color = color;
        }
        if(RR.GetGroundHit(out hitRR))
        {
            RRSkid.transform.position = hitRR.point + RRSkid.transform.up * 0.020f;
            if(hitRR.collider.tag == "Road")
            {
                if(UnityEngine.Mathf.Abs(hitRR.forwardSlip) > 0.45f)
                {
                    RRSmoke.startSpeed = UnityEngine.Mathf.Abs(hitRR.forwardSlip) * 1;
                    if(UnityEngine.Random.Range(0, 2) == 1)
                    {
                        RRSmoke.Emit((int)(1 + this.Speed / 50));
                        var color = RRSkid.material.color;
                        color.a = UnityEngine.Mathf.Lerp(RRSkid.material.color.a, 0.50f, 0.15f);
                        RRSkid.material.color = color;
                    }
                    RR.GetComponent<AudioSource>().volume = UnityEngine.Mathf.Lerp(RR.GetComponent<AudioSource>().volume, UnityEngine.Mathf.Abs(hitRR.forwardSlip * 2), 0.15f);
                }
                else
                {
                    var color = RRSkid.material.color;
                    color.a = UnityEngine.Mathf.Lerp(RRSkid.material.color.a, 0, 0.15f);
                    RRSkid.material.color = color;
                    RR.GetComponent<AudioSource>().volume = UnityEngine.Mathf.Lerp(RR.GetComponent<AudioSource>().volume, 0, 0.10f);
                }
                if(UnityEngine.Mathf.Abs(hitRR.sidewaysSlip) > 0.50f)
                {
                    RRSmoke.startSpeed = UnityEngine.Mathf.Abs(hitRR.sidewaysSlip) * 1;
                    if(UnityEngine.Random.Range(0, 2) == 1)
                    {
                        RRSmoke.Emit((int)(1 + this.Speed / 50));
                        var color = RRSkid.material.color;
                        color.a = UnityEngine.Mathf.Lerp(RRSkid.material.color.a, 0.50f, 0.15f);
                        RRSkid.material.color = color;
                    }
                    RR.GetComponent<AudioSource>().volume = UnityEngine.Mathf.Lerp(RR.GetComponent<AudioSource>().volume, UnityEngine.Mathf.Abs(hitRR.sidewaysSlip), 0.15f);
                }
                else
                {
                    var color = RRSkid.material.color;
                    color.a = UnityEngine.Mathf.Lerp(RRSkid.material.color.a, 0, 0.15f);
                    RRSkid.material.color = color;
                    RR.GetComponent<AudioSource>().volume = UnityEngine.Mathf.Lerp(RR.GetComponent<AudioSource>().volume, 0, 0.10f);
                }
            }
            else
            {
                var color = RRSkid.material.color;
                color.a = UnityEngine.Mathf.Lerp(RRSkid.material.color.a, 0, 0.15f);
                RRSkid.material.color = color;
            }
        }
        else
        {
            var color = RRSkid.material.color;
            color.a = UnityEngine.Mathf.Lerp(RRSkid.material.color.a, 0, 0.15f);
            RRSkid.material.color = color;
        }
        // Each visible wheel is placed from its collider's pose, after the torque and steering for
        // this step are set.
        this.ApplyLocalPositionToVisuals(FL);
        this.ApplyLocalPositionToVisuals(FR);
        this.ApplyLocalPositionToVisuals(RL);
        this.ApplyLocalPositionToVisuals(RR);
    }
    /// <summary>
    /// The visible wheel is found as the "Wheel" sibling of the collider, under the same parent, so
    /// the FLWheel-style fields are not used here. GetWorldPose gives the suspension position and
    /// the spin and steer rotation.
    /// </summary>
    public  virtual  void ApplyLocalPositionToVisuals(WheelCollider collider)
    {
        var visualWheel = collider.transform.parent.transform.Find("Wheel");
        var position = default(UnityEngine.Vector3);
        var quat = default(UnityEngine.Quaternion);
        collider.GetWorldPose(out position, out quat);
        visualWheel.transform.position = position;
        visualWheel.transform.rotation = quat;
    }
    /// <summary>
    /// Clutch blocks drive torque and new shifts while the wait runs. G is checked again after the
    /// wait, since it is public and may have changed.
    /// </summary>
    public  virtual  System.Collections.IEnumerator GearUp()
    {
        BOV.volume = 0.60f;
        BOV.Play();
        this.Clutch = true;
        yield return new WaitForSeconds(this.ShiftTime);
        if(this.G < this.Gears.Length - 1)
        {
            this.G++;
        }
        this.Clutch = false;
    }
    /// <summary>
    /// A downshift waits half the upshift time and plays no blow-off sound.
    /// </summary>
    public  virtual  System.Collections.IEnumerator GearDown()
    {
        this.Clutch = true;
        yield return new WaitForSeconds(this.ShiftTime / 2);
        if(this.G > 0)
        {
            this.G--;
        }
        this.Clutch = false;
    }
    /// <summary>
    /// Peak engine power; the torque on the wheels is derived from it each step.
    /// </summary>
    public  int HP;
    /// <summary>
    /// Power actually applied this step: positive forward, negative in reverse, 0 while shifting or
    /// coasting.
    /// </summary>
    public  float CurrentHP;
    public  int BrakesTorque;
    /// <summary>
    /// Brake torque sent to the wheels, split between axles by BrakeWheelsFR.
    /// </summary>
    public  int Brakes;
    /// <summary>
    /// Share of drive torque sent to the rear wheels, 0..1.
    /// </summary>
    public  float DriveWheelsFR;
    public  float BrakeWheelsFR;
    /// <summary>
    /// Rigidbody speed in m/s times 8, rounded.
    /// </summary>
    public  float Speed;
    /// <summary>
    /// Engine sound pitch target in 0.1..1; it also scales power.
    /// </summary>
    public  float EngineSound;
    public  bool Turbo;
    public  AudioSource BOV;
    public  WheelCollider FL;
    public  WheelCollider RL;
    public  WheelCollider FR;
    public  WheelCollider RR;
    public  Transform FLWheel;
    public  Transform RLWheel;
    public  Transform FRWheel;
    public  Transform RRWheel;
    public  TrailRenderer FLSkid;
    public  TrailRenderer RLSkid;
    public  TrailRenderer FRSkid;
    public  TrailRenderer RRSkid;
    public  ParticleSystem FLSmoke;
    public  ParticleSystem RLSmoke;
    public  ParticleSystem FRSmoke;
    public  ParticleSystem RRSmoke;
    public  float Angle;
    public  float MaxAngle;
    /// <summary>
    /// Top speed of each gear, in Speed units; indexed by G, so it must have at least one entry.
    /// </summary>
    public  int[] Gears;
    public  int G;
    public  float ShiftTime;
    public  bool Clutch;
    /// <summary>
    /// Reverse; only cleared here by the rev limiter.
    /// </summary>
    public  bool R;
    public  Vector3 localVel;
    public  bool EBrake;
    public  bool Brake;
    public  bool Gas;
    public  bool Finish;
    public  float RPM;
    public  GameObject Pilot;
    public  GameObject Target;
    public  GameObject Way;
    /// <summary>
    /// Index of the current waypoint child under Way.
    /// </summary>
    public  int w;
    /// <summary>
    /// Parked steering value, used as Angle once Finish is set.
    /// </summary>
    public  int EndAngle;
    public  int HPthis;
    public  int PlayerHP;
}
