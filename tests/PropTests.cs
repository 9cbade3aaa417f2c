/*
 * Plays level 1 and checks its props in two ways: the travel range of each moving prop, sampled
 * over many engine steps, and what each prop does when the bottle touches or leaves it. Position
 * reads an object's world position by path, so a child carried by a moving parent shows that
 * parent's motion. Touches can be sent together and judged after a wait, since each prop answers
 * on its own.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>Jobs 11 and 12: the level props of the host's level scene.</summary>
public class PropTests
{
    static Vector3 Position(string path)
    {
        return Run.At(path).transform.position;
    }

    [Fact]
    public void PlatformsShuttleAndCarryTheBottle()
    {
        Run.Fresh();
        Run.Do("click start", "click 1");
        // Maps each prop's name to the lowest and highest value seen on the axis it moves along.
        Dictionary<string, (float low, float high)> seen = new Dictionary<string, (float, float)>();
        // The props run for 4 s before sampling begins.
        Run.Do("wait 4");
        for (int i = 0; i < 400; i++)
        {
            Engine.Step();
            foreach (string name in new[] { "boardMove", "boardMoveSecond", "carLevel2", "level5xcq", "level7xcq" })
            {
                // Boards move up and down and are sampled on y; the others are sampled on x.
                float at = name.StartsWith("board") ? Position(name).y : Position(name).x;
                (float low, float high) = seen.GetValueOrDefault(name, (at, at));
                seen[name] = (System.Math.Min(low, at), System.Math.Max(high, at));
            }
        }
        // Rounding to one decimal absorbs a step's overshoot; boardMove, for example, must travel
        // from y 0 to y 3.
        Assert.Equal((0f, 3f), (Round(seen["boardMove"].low), Round(seen["boardMove"].high)));
        Assert.Equal((1f, 4f), (Round(seen["boardMoveSecond"].low), Round(seen["boardMoveSecond"].high)));
        Assert.Equal((16.5f, 18.5f), (Round(seen["carLevel2"].low), Round(seen["carLevel2"].high)));
        Assert.Equal((16f, 18f), (Round(seen["level5xcq"].low), Round(seen["level5xcq"].high)));
        Assert.Equal((18f, 20f), (Round(seen["level7xcq"].low), Round(seen["level7xcq"].high)));

        Run.Do("touch carTrigger", "wait 0.1");
        // Touching the car's trigger makes the bottle the car's child, so it rides along; parting
        // clears the parent again.
        Assert.Equal("carLevel2", Run.Player.transform.parent.name);
        Run.Do("part carTrigger");
        Assert.Null(Run.Player.transform.parent);
        Run.Do("touch kite", "touch End kite");
        Assert.Equal("kite", Run.Player.transform.parent.name);
        float x = Run.Player.transform.position.x;
        Run.Do("wait 1");
        // The kite carries the bottle about 2 units to the left in one second, allowing 0.1 either
        // way.
        Assert.InRange(Run.Player.transform.position.x, x - 2.1f, x - 1.9f);
        Run.Do("part kite");
        Assert.Null(Run.Player.transform.parent);
        Run.Do("touch level5xcq");
        Assert.Equal("level5xcq", Run.Player.transform.parent.name);
    }

    static float Round(float f)
    {
        // Math.Round rounds a midpoint to even, so 2.25 gives 2.2; the values are cast to double
        // first.
        return (float)System.Math.Round(f, 1);
    }

    [Fact]
    public void PropsAnswerTheBottle()
    {
        Run.Fresh();
        // Every prop is touched in one go, then the props run together for half a second.
        Run.Do("click start", "click 1", "touch desk", "touch car", "touch planeTrigger", "touch endFly", "touch lampCollider",
            "touch hat", "touch clock", "touch wood", "touch frameDown", "touch photoFrame", "touch frameMove",
            "touch groundTrigger bottle", "touch End level9CC", "wait 0.5");
        Assert.True(Position("fly").x < 6f);
        Assert.True(Position("secondPlane").x < 36f);
        Assert.True(Position("level9CC").x > 38f);
        Assert.True(Position("frameDown").y < 1f);
        Assert.Equal(2f, Run.Player.GetComponent<Rigidbody2D>().velocity.x);
        Assert.Equal("frame", Run.Player.transform.parent.name);
        // While the bottle rides the frame, the photo frame's motor is off and its collider is
        // solid.
        Assert.False(Run.At("photoFrame").GetComponent<HingeJoint2D>().useMotor);
        Assert.False(Run.At("photoFrame").GetComponent<BoxCollider2D>().isTrigger);
        Run.Do("part frameDown", "wait 2");
        Assert.Equal(18.5f, Position("car").x);
        Assert.Equal(42f, Position("End").x, 0.01f);
        // 328 to 330 is a turn of 30 to 32 degrees below 0, wrapped by the stub's eulerAngles.
        Assert.InRange(Run.At("lamp").transform.eulerAngles.z, 328f, 330f);
        Assert.InRange(Run.At("hat").transform.eulerAngles.z, 328f, 330f);
        Assert.True(Run.At("photoFrame").GetComponent<BoxCollider2D>().isTrigger);
        // The bottle object is gone 2 s after being touched by groundTrigger.
        Assert.Null(Run.At("bottle"));
        float[] turned = { Run.At("clock").transform.eulerAngles.z, Run.At("wood").transform.eulerAngles.z };
        Run.Do("wait 1");
        // The clock and the wood keep turning 50 degrees per second toward lower angles, measured
        // within 0.1.
        Assert.Equal(turned[0] - 50f, Run.At("clock").transform.eulerAngles.z, 0.1f);
        Assert.Equal(turned[1] - 50f, Run.At("wood").transform.eulerAngles.z, 0.1f);
        Assert.NotNull(Run.At("frameDown"));
        Run.Do("wait 2");
        // frameDown lasts more than 2 s and less than 4 s after parting.
        Assert.Null(Run.At("frameDown"));
        Assert.Null(Run.At("fly"));
        Assert.Null(Run.At("secondPlane"));

        // A fresh start, for a separate scenario with the bookcase and the fly.
        Run.Fresh();
        Run.Do("click start", "click 1", "touch bookcase", "touch fly", "wait 1.9");
        Assert.True(Position("fly").x < 6f);
        Assert.False(Run.Player.GetComponent<Collider2D>().isTrigger);
        Run.Do("wait 0.2");
        // The bottle's collider turns into a trigger between 1.9 s and 2.1 s after touching the
        // fly.
        Assert.True(Run.Player.GetComponent<Collider2D>().isTrigger);
    }
}
