/*
 * Moves Me toward Hero by Speed each call along the straight line between them. While the counter
 * set from TimeOffset is negative, it only counts up by |Speed| and returns zero, unless
 * AttackIgnoringDistance is set. The first moving step fires OnActivate.
 */
using System;
using Common;
using UnityEngine;
using XYToRTConverter = Common.XYToRTConverter;

public class AttackPath : PathBase
{
    private float currentTime;
    public Action OnActivate;
    private bool onActivateCalled;
    public bool AttackIgnoringDistance;

    public GameObject Hero { get; set; }

    public GameObject Me { get; set; }

    public override void Reset()
    {
        this.currentTime = TimeOffset;
    }

    public override Vector2 GetNextStep()
    {
        if (this.Hero == null)
        {
            return Defines.Vector2Zero;
        }
        if (!AttackIgnoringDistance && currentTime < 0)
        {
            currentTime += Mathf.Abs(Speed);
            return Defines.Vector2Zero;
        }
        if (OnActivate != null && !onActivateCalled)
        {
            // Reset does not clear this flag, so OnActivate fires at most once per instance.
            onActivateCalled = true;
            OnActivate();
        }
        // The right-hand object is the departure point and the sign of speed flips with it, so the
        // step always points toward Hero: Hero (10,0), Me (0,0) and Speed 2 give r 12, t 0 and a
        // step of (2,0).
        Vector3 departurePos = this.Hero.transform.position.x > this.Me.transform.position.x ? this.Hero.transform.position : this.Me.transform.position;
        Vector3 targetPos = this.Hero.transform.position.x > this.Me.transform.position.x ? this.Me.transform.position : this.Hero.transform.position;
        var speed = this.Hero.transform.position.x > this.Me.transform.position.x ? Speed : -Speed;
        var x = departurePos.x - targetPos.x;
        var y = departurePos.y - targetPos.y;
        var r = XYToRTConverter.GetR(x, y) + speed;
        var t = XYToRTConverter.GetT(x, y);
        var rTargetX = XYToRTConverter.GetX(r, t) + departurePos.x;
        var rTargetY = XYToRTConverter.GetY(r, t) + departurePos.y;
        var point = new Vector2(rTargetX - x, rTargetY - y);
        point.x -= departurePos.x;
        point.y -= departurePos.y;
        return point;
    }
}
