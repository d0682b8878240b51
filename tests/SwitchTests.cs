/*
 * Builds small scenes in code and checks pressure plates through their shared key state on
 * TriggerController.instance. Each test has a ground, a trigger plate bound to a key, and walkers
 * tagged "Player". The walkers are moved on and off the plate one frame at a time. Load must run
 * first so that the objects exist before any walker moves.
 */
using System;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

// The stand-in's scene is static, so tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class SwitchTests
{
    // Loads a scene built by the test and runs its first frame.
    private static void Load(Action build)
    {
        // Clearing first makes the build callback the only scene, index 0, which is the one loaded
        // next.
        Engine.Scenes.Clear();
        Engine.Scenes.Add(build);
        SceneManager.LoadScene(0);
        Engine.Frame();
    }

    private static T Add<T>(string name, Vector3 position) where T : Component, new()
    {
        GameObject go = new GameObject(name);
        go.transform.position = position;
        return go.AddComponent<T>();
    }

    private static void Ground()
    {
        Add<TriggerController>("TriggerController", Vector3.zero);
        // The box is centred at y -0.5 and is 1 high, so its top face lies at y 0, where the
        // walkers stand.
        Engine.Set(Add<BoxCollider>("Ground", new Vector3(0, -0.5f, 0)), "size", new Vector3(50, 1, 50));
    }

    private static T Plate<T>(int key) where T : RedstoneController, new()
    {
        // A 2 by 2 plate centred at z 3 spans z 2 to 4 and x -1 to 1. A walker at x 0 or 0.5 and z
        // 3 is on it; at z 8 it is off.
        BoxCollider box = Add<BoxCollider>("Plate", new Vector3(0, 0.05f, 3));
        box.isTrigger = true;
        box.size = new Vector3(2, 0.1f, 2);
        T plate = box.gameObject.AddComponent<T>();
        Engine.Set(plate, "key", key);
        return plate;
    }

    private static CharacterController Walker(float x)
    {
        CharacterController walker = Add<CharacterController>("Walker", new Vector3(x, 0, 0));
        walker.center = new Vector3(0, 1, 0);
        walker.gameObject.tag = "Player";
        return walker;
    }

    // Moves the walker to z and runs a frame.
    private static void WalkTo(CharacterController walker, float z)
    {
        // Move takes a displacement, not a target. From z 0 the walker moves +3 to reach 3, then
        // from 3 it moves +5 to reach 8.
        walker.Move(new Vector3(0, 0, z - walker.transform.position.z));
        Engine.Frame();
    }

    [Fact]
    public void PressOncePlateOpensItsDoorAndStaysOn()
    {
        Animator door = null;
        CharacterController walker = null;
        Load(() =>
        {
            Ground();
            Plate<PressOncePlate>(3);
            door = Add<Animator>("Door", new Vector3(10, 0, 0));
            DuoStateMotor motor = door.gameObject.AddComponent<DuoStateMotor>();
            Engine.Set(motor, "animator", door);
            KeyMotor keyMotor = door.gameObject.AddComponent<KeyMotor>();
            Engine.Set(keyMotor, "key", 3);
            Engine.Set(keyMotor, "slave", motor);
            walker = Walker(0);
        });
        Engine.Frame();
        Assert.False(door.GetBool("State"));

        WalkTo(walker, 3);
        Assert.True(TriggerController.instance.GetStateOfKey(3));
        WalkTo(walker, 8);
        // The door is checked only after this extra frame.
        Engine.Frame();
        Assert.True(TriggerController.instance.GetStateOfKey(3));
        Assert.True(door.GetBool("State"));
    }

    [Fact]
    public void ContinuousPlateIsOnWhileAnyoneStandsOnIt()
    {
        CharacterController a = null, b = null;
        Load(() =>
        {
            Ground();
            Plate<ContinuousPlate>(4);
            a = Walker(0);
            b = Walker(0.5f);
        });
        WalkTo(a, 3);
        Assert.True(TriggerController.instance.GetStateOfKey(4));
        WalkTo(a, 8);
        Assert.False(TriggerController.instance.GetStateOfKey(4));

        // Both walkers stand on the plate, so the key stays on when a leaves and turns off only
        // after b leaves too.
        WalkTo(a, 3);
        WalkTo(b, 3);
        WalkTo(a, 8);
        Assert.True(TriggerController.instance.GetStateOfKey(4));
        WalkTo(b, 8);
        Assert.False(TriggerController.instance.GetStateOfKey(4));
    }
}
