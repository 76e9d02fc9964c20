/*
 * Builds each scene from code and registers the builders with Host by number. Scene 0 is the menu,
 * 1 and 3 a camera with one script, 2 a bare camera and a Splash object, 4 to 11 the levels and 12
 * free play. The levels share one builder that makes a camera script aimed at the car, the
 * explosion objects, a row of crates and a shed. Every visible object is a box with a generated
 * mesh, which the exploder cuts and collisions take contact points from.
 */
using System.Linq;
using UnityEngine;

/// <summary>
/// The engine's part of the game: builds each scene that the scripts load by number.
/// </summary>
public static class Scenes
{
    public static void Register()
    {
        Host.Register(0, MainMenu);
        Host.Register(1, () => Camera().AddComponent<rotation>());
        Host.Register(2, () => { Camera(); new GameObject("Splash").AddComponent<loadLevel>(); });
        Host.Register(3, () => Camera().AddComponent<lvlslctgui>());
        // Levels 1-8 are scenes 4-11, level n with n crates; free play is scene 12.
        for (int level = 4; level <= 12; level++)
        {
            // Free play, scene 12, gets 3 crates.
            int crates = level < 12 ? level - 3 : 3;
            // crates is declared inside the loop, so each builder captures its own count. The for
            // variable level is one variable shared by all iterations and would read 13 in every
            // builder.
            Host.Register(level, () => Level(crates));
        }
    }

    static void MainMenu()
    {
        // Scene 0 is built again on each return to the menu; gamecontrol's Awake destroys these
        // later copies and keeps the first instance.
        new GameObject("gamecontrol").AddComponent<gamecontrol>();
        Camera().AddComponent<mainmenu2>();
        Effects();
        Destructible("crate", new Vector3(0, 0.5f, 5), 1).AddComponent<smallexplosionator>();
        Box("menucube", new Vector3(2, 0.5f, 5), new Vector3(1, 1, 1)).tag = "menucube";
    }

    static void Level(int crates)
    {
        GameObject camera = Camera();
        Transform car = Car().transform;
        // The shed counts too, so scene 4 has 1 crate and a target of 2.
        int objects = crates + 1;
        // Application.loadedLevel already holds this scene's number here, because Host sets it
        // before calling the builder.
        if (Application.loadedLevel == 12)
        {
            camera.AddComponent<cameraControllerfreeplay>().target = car;
        }
        else if (Application.loadedLevel == 11)
        {
            cameraController2 follow = camera.AddComponent<cameraController2>();
            follow.target = car;
            follow.targetscore = objects;
        }
        else
        {
            cameraController3 follow = camera.AddComponent<cameraController3>();
            follow.target = car;
            follow.targetscore = objects;
        }
        if (Application.loadedLevel < 12)
        {
            new GameObject("payout").AddComponent<payout>();
        }
        Effects();
        GameObject skidmarks = new GameObject("Skidmarks");
        skidmarks.AddComponent<MeshFilter>();
        skidmarks.AddComponent<Skidmarks>();
        // 25 m apart, farther than any blast reaches but the garbage truck's on a shed (20 m).
        for (int i = 1; i <= crates; i++)
        {
            Destructible("crate" + i, new Vector3(25 * i, 0.5f, 20), 1).AddComponent<smallexplosionator>();
        }
        Destructible("shed1", new Vector3(0, 1.5f, 45), 3).AddComponent<menuexplosionator>();
    }

    static GameObject Camera()
    {
        GameObject camera = new GameObject("Main Camera");
        camera.AddComponent<Camera>();
        return camera;
    }

    static void Effects()
    {
        // ExploderObject breaks Exploder-tagged objects within its Radius, 10 by default, of this
        // object, which stays at the origin.
        new GameObject("Exploder").AddComponent<ExploderObject>();
        new GameObject("Boom").tag = "Boom";
    }

    static GameObject Destructible(string name, Vector3 position, float size)
    {
        GameObject destructible = Box(name, position, new Vector3(size, size, size));
        // ExploderObject searches for the Exploder tag; the menucube in scene 0 is tagged
        // otherwise and left out.
        destructible.tag = "Exploder";
        return destructible;
    }

    static GameObject Car()
    {
        string[] tags = { "buggy", "tractor", "garbage", "garbage" };
        GameObject car = Box("Player", new Vector3(0, 0.5f, 0), new Vector3(2, 1, 4));
        // Selection 0 is the buggy, 1 the tractor, and 2 and 3 both the garbage truck.
        car.tag = tags[PlayerPrefs.GetInt("selection")];
        car.AddComponent<Rigidbody>();
        car.AddComponent<AudioSource>();
        carMotor motor = car.AddComponent<carMotor>();
        motor.gears = new[] { 2.5f, 1.7f, 1.2f, 0.9f };
        motor.wheels = new[] { Wheel("FL", -1, 1.5f, true), Wheel("FR", 1, 1.5f, true), Wheel("RL", -1, -1.5f, false), Wheel("RR", 1, -1.5f, false) };
        car.AddComponent<carDamage>().meshes = new[] { car.GetComponent<MeshFilter>() };
        // BoxMesh makes a new Mesh, separate from the one on the car's MeshFilter that carDamage
        // is given.
        car.AddComponent<carRepair>().sourceMesh = BoxMesh(new Vector3(2, 1, 4));
        car.AddComponent<stoprot>();
        return car;
    }

    // Front wheels steer; rear wheels drive and take the handbrake.
    static Wheels Wheel(string name, float x, float z, bool front)
    {
        Wheels wheel = new Wheels();
        wheel.collider = new GameObject("wheel" + name).AddComponent<WheelCollider>();
        // The wheel objects are not made children of the car. At height 0.4, equal to the radius,
        // the wheels touch y = 0.
        wheel.collider.transform.position = new Vector3(x, 0.4f, z);
        wheel.collider.radius = 0.4f;
        wheel.collider.suspensionDistance = 0.2f;
        wheel.wheelPref = new GameObject("wheel" + name + "mesh").transform;
        wheel.steerWheel = front;
        wheel.driveWheel = !front;
        wheel.rearWheel = !front;
        return wheel;
    }

    static GameObject Box(string name, Vector3 position, Vector3 size)
    {
        GameObject box = new GameObject(name);
        box.transform.position = position;
        box.AddComponent<MeshFilter>().mesh = BoxMesh(size);
        return box;
    }

    // Corner i has bit 1 for +x, 2 for +y and 4 for +z; each face is two triangles.
    static Mesh BoxMesh(Vector3 size)
    {
        // For example, corner 3 has bits 1 and 2 set, so it is (+0.5, +0.5, -0.5) scaled by size.
        Vector3[] corners = Enumerable.Range(0, 8)
            .Select(i => Vector3.Scale(new Vector3((i & 1) - 0.5f, (i >> 1 & 1) - 0.5f, (i >> 2 & 1) - 0.5f), size)).ToArray();
        int[] faces = { 0, 1, 3, 2, 4, 5, 7, 6, 0, 1, 5, 4, 2, 3, 7, 6, 0, 2, 6, 4, 1, 3, 7, 5 };
        Mesh mesh = new Mesh();
        mesh.vertices = corners;
        mesh.normals = corners.Select(c => c.normalized).ToArray();
        // Each face's four corners a, b, c, d become triangles a b c and a c d. Face 0 (corners 0
        // 1 3 2) gives 0 1 3 and 0 3 2 on the -z side.
        mesh.triangles = Enumerable.Range(0, 6)
            .SelectMany(f => new[] { 0, 1, 2, 0, 2, 3 }.Select(k => faces[f * 4 + k])).ToArray();
        return mesh;
    }
}
