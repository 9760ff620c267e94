/*
 * Moves an entity in a random diagonal direction at a fixed speed, picking a new random direction
 * every SpeedChangePeriod seconds, or earlier at random.
 */
using Commons;
using UnityEngine;

public class Floater : EntityBase
{
    private float speed = 0.1f;

    public float SpeedChangePeriod = 3f;
    private TimeTracker tr = new TimeTracker();

    protected void OnStart()
    {
        base.OnStart();

        Direction = new Vector2(1, 1);

        SetSpeed();
    }

    Vector2 GetRandomVector(float val)
    {
        Vector2 vectr;
        var rand = RandHelper.GetRandomDouble();
        // Each axis is independently +val or -val, so the result is one of four diagonals.
        vectr.x = rand > 0.5d ? val : -1 * val;
        rand = RandHelper.GetRandomDouble();
        vectr.y = rand > 0.5d ? val : -1 * val;

        return vectr;
    }

    void SetSpeed()
    {
        Speed = new Vector2(speed, speed);

        Direction = GetRandomVector(1);
    }

    protected void OnUpdate()
    {
        base.OnUpdate();

        var r = RandHelper.GetRandomDouble() * 10;

        // After one second, a scaled random draw above 5 also restarts the cycle, so direction
        // changes come at irregular intervals.
        if (tr.TotalSeconds > SpeedChangePeriod || (tr.TotalSeconds > 1 && r > 5)) //restart
        {
            tr.Reset();
            SetSpeed();
        }
    }
}
