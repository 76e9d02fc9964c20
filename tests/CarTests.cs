using System.Linq;
using UnityEngine;
using Xunit;
using static Play;

/// <summary>Driving, skid marks, damage, repair and the roll limit.</summary>
public class CarTests
{
    static carMotor Motor => Get<carMotor>("Player");

    /// <summary>
    /// The suffix is appended to "wheel", so Wheel("RL") finds the object named wheelRL; the same
    /// names with "mesh" appended are the visible wheels.
    /// </summary>
    static WheelCollider Wheel(string name) => Get<WheelCollider>("wheel" + name);

    /// <summary>
    /// The count rises in groups of four vertices, and the first four vertices form one quad, so
    /// the assertions are written as quads times four.
    /// </summary>
    static int SkidVertices => Get<MeshFilter>("Skidmarks").mesh.vertexCount;

    [Fact]
    public void AxesDriveAndSteerTheWheelsOnTheGround()
    {
        Level("1");
        Click("GO!");
        Host.SetAxis("Vertical", 1);
        Host.SetAxis("Horizontal", 1);
        Frames(100);
        // With both axes at 1, the rear wheel is expected to carry 600 × 2.5 = 1500 torque, while
        // the front wheel carries none but steers 25 degrees.
        Assert.Equal(600f * 2.5f, Wheel("RL").motorTorque);
        Assert.Equal(0f, Wheel("FL").motorTorque);
        Assert.Equal(25f, Wheel("FL").steerAngle, 1);
        Assert.Equal(0f, Wheel("RL").steerAngle);
        // Precision 4 compares the values after rounding to four decimals, so the wheel mesh must
        // sit at 0.4 to within about 0.00005.
        Assert.Equal(0.4f, Get<Transform>("wheelFLmesh").position.y, 4);

        // Less lock at speed: at 50 m/s half of it.
        Get<Rigidbody>("Player").velocity = new Vector3(0, 0, 50);
        Frames(100);
        // At a speed of 50 along z, the same full axis gives 12.5 degrees, half of the 25 allowed
        // at rest.
        Assert.Equal(12.5f, Wheel("FL").steerAngle, 1);
        Host.SetAxis("Horizontal", 0);
        Frames(100);
        Assert.Equal(0f, Wheel("FL").steerAngle);

        // Off the ground the wheel hangs at full droop.
        Wheel("FL").transform.position = new Vector3(-1, 5, 1.5f);
        Frames(1);
        // At y = 5 the wheel is far above the ground plane, so the stub's isGrounded is false. The
        // mesh then sits 0.2 below the moved wheel, at 4.8.
        Assert.Equal(4.8f, Get<Transform>("wheelFLmesh").position.y, 4);
    }

    [Fact]
    public void BrakesAgainstTheSpinAndSpaceLocksTheRearWheels()
    {
        Level("1");
        Click("GO!");
        Host.SetWheels(300, 0);
        Host.SetAxis("Vertical", -1);
        Frames(1);
        // With the wheels spinning forward, a reverse axis brakes at 1000 instead of driving.
        Assert.Equal(1000f, Wheel("FL").brakeTorque);
        Host.SetAxis("Vertical", 1);
        Frames(1);
        Assert.Equal(0f, Wheel("FL").brakeTorque);
        // Once the axis returns to 1 the brake is released, and the rear forward stiffness reads
        // 0.93.
        Assert.Equal(0.93f, Wheel("RL").forwardFriction.stiffness, 4);

        Host.Press(KeyCode.Space, 2);
        Frames(1);
        // Holding Space changes only the rear wheels: brake 2300, forward stiffness 0.2 and
        // sideways 0.027. The front wheel keeps no brake and a forward stiffness of 0.73.
        Assert.Equal(2300f, Wheel("RL").brakeTorque);
        Assert.Equal(0.2f, Wheel("RL").forwardFriction.stiffness, 4);
        Assert.Equal(0.027f, Wheel("RL").sidewaysFriction.stiffness, 4);
        Assert.Equal(0f, Wheel("FL").brakeTorque);
        Assert.Equal(0.73f, Wheel("FL").forwardFriction.stiffness, 4);
    }

    [Fact]
    public void GearsShiftAtMaxAndMinPowerAndSetThePitch()
    {
        Level("1");
        Click("GO!");
        Host.SetWheels(500, 0);
        Frames(3);
        Assert.Equal(1, Motor.currentGear);
        Assert.Equal(0.8f, Get<AudioSource>("Player").pitch);
        Host.SetWheels(1000, 0);
        Frames(5);
        // The gear climbs from 1 to 3 within five frames, so the test runs several frames to let
        // the shifting pass through more than one gear.
        Assert.Equal(3, Motor.currentGear);
        Assert.Equal(1.075f, Get<AudioSource>("Player").pitch);
        Host.SetWheels(100, 0);
        Frames(5);
        Assert.Equal(0, Motor.currentGear);
    }

    [Fact]
    public void SlidingWheelsGrowSkidStripsAndAGripStartsNewOnes()
    {
        Level("1");
        Click("GO!");
        Host.SetWheels(300, 20);
        Frames(1);
        // The first sliding frame adds no vertices; it only gives the next frame a point to start
        // the strip from.
        Assert.Equal(0, SkidVertices);
        Get<Transform>("wheelFL").position += new Vector3(0, 0, 1);
        Frames(1);
        // Once wheelFL has moved by 1, a single frame adds 16 vertices. Their first quad is 0.3
        // wide and lies 0.02 above the ground plane.
        Assert.Equal(4 * 4, SkidVertices);
        Vector3[] quad = Get<MeshFilter>("Skidmarks").mesh.vertices.Take(4).ToArray();
        Assert.Equal(0.3f, (quad[0] - quad[1]).magnitude, 4);
        Assert.Equal(0.02f, quad[0].y, 4);
        Frames(1);
        Assert.Equal(8 * 4, SkidVertices);

        Host.SetWheels(300, 0);
        Frames(1);
        Host.SetWheels(300, 20);
        Frames(1);
        // One frame of grip ends the strip, so the next sliding frame again adds nothing: 32
        // vertices stay, and only the frame after that brings 48.
        Assert.Equal(8 * 4, SkidVertices);
        Frames(1);
        Assert.Equal(12 * 4, SkidVertices);
    }

    [Fact]
    public void ResetButtonPutsTheCarBackAndTheCarFreezesOnceTheLevelIsOver()
    {
        Level("1");
        Click("GO!");
        Transform car = Get<Transform>("Player");
        car.position = new Vector3(7, 3, 9);
        Click("reset");
        // The reset button puts the car back at (0, 0.5, 0) with a yaw of 90 degrees and leaves
        // the rigidbody free.
        Assert.Equal(new Vector3(0, 0.5f, 0), car.position);
        Assert.Equal(90f, car.eulerAngles.y, 3);
        Assert.Equal((RigidbodyConstraints)0, Get<Rigidbody>("Player").constraints);

        GameObject.Find("Player").tag = "tractor";
        // As a tractor, a single hit on each target wins level 1. After one more frame the car is
        // frozen with FreezePosition, which is 14 in this enum.
        Hit("crate1");
        Hit("shed1");
        Frames(1);
        Assert.Equal(RigidbodyConstraints.FreezePosition, Get<Rigidbody>("Player").constraints);
    }

    [Fact]
    public void AHitDentsTheVerticesNearTheContactInwardByItsForce()
    {
        Level("1");
        Vector3[] before = Get<MeshFilter>("Player").mesh.vertices;
        // GO! is not clicked here, so the dent is expected before the level has started.
        Hit("crate1", 25);
        Vector3[] after = Get<MeshFilter>("Player").mesh.vertices;
        // The corner nearest crate1 is (1, -0.5, 2); 25 of maxCollPower 50 along the normal, times
        // maxDamage 0.6, pushes it in.
        Vector3 car = new Vector3(0, 0.5f, 0), corner = new Vector3(1, 0, 2);
        // Traced with these values, facing is about 0.886, so the expected dent is 25 × 0.886 / 50
        // × 0.6 ≈ 0.266.
        float facing = Vector3.Dot((car - new Vector3(25, 0.5f, 20)).normalized, (car - corner).normalized);
        Assert.Equal(25f * facing / 50 * 0.6f, (before[5] - after[5]).magnitude, 4);
        Assert.True(after[5].x < before[5].x && after[5].z < before[5].z);
        // Every vertex but index 5 must keep its exact position.
        Assert.Equal(before.Where((v, i) => i != 5), after.Where((v, i) => i != 5));
    }

    [Fact]
    public void RepairMorphsTheDentedMeshBackOverAHundredSteps()
    {
        Level("1");
        Hit("crate1", 40);
        // The mesh is captured once, but each read of vertices returns a fresh copy, so later
        // reads see the repair as long as the filter keeps this same Mesh.
        Mesh mesh = Get<MeshFilter>("Player").mesh;
        Vector3[] source = Get<carRepair>("Player").sourceMesh.vertices;
        Click("Repair");
        Frames(50);
        Click("Repair");
        Frames(90);
        // Counted from the second Repair click, 2 + 90 = 92 frames still leave vertex 5 more than
        // 0.01 away. Twenty more frames, 112 in all, bring every vertex and normal within 1e-4.
        Assert.True((mesh.vertices[5] - source[5]).magnitude > 0.01f);
        Frames(20);
        Assert.All(mesh.vertices.Zip(source), p => Assert.True((p.First - p.Second).magnitude < 1e-4f));
        Assert.All(mesh.normals.Zip(Get<carRepair>("Player").sourceMesh.normals), p => Assert.True((p.First - p.Second).magnitude < 1e-4f));
    }

    [Fact]
    public void RollPastTheLimitIsSetBackAndSmallerRollsAreLeftAlone()
    {
        Level("1");
        Transform car = Get<Transform>("Player");
        foreach ((float roll, float kept) in new[] { (60f, 20f), (30f, 30f), (330f, 330f) })
        {
            car.eulerAngles = new Vector3(0, 0, roll);
            Frames(1);
            // A roll of 60 comes back as 20 after one frame. A roll of 30, and 330 (the same tilt
            // the other way), are left as they are.
            Assert.Equal(kept, car.eulerAngles.z, 2);
        }
    }
}
