/*
 * Each path here returns one displacement per call. CombinedPath adds up the steps of all its
 * child paths and resets them together. PathSegment splits one segment vector into pieces of step
 * percent each. PathSegmentContainer plays its segments in order, moves on when the current one
 * reports Finished and, if loop is set, starts over after the last one.
 */
using UnityEngine;

public class CombinedPath : PathBase
{
    public PathBase[] Paths { get; set; }

    public override void Reset()
    {
        if (Paths == null)
        {
            return;
        }

        foreach (var path in Paths)
        {
            path.Reset();
        }
    }

    public override Vector2 GetNextStep()
    {
        if (Paths == null)
        {
            return new Vector2();
        }

        var res = new Vector2();
        foreach (var path in Paths)
        {
            Vector2 r = path.GetNextStep();
            res.x += r.x;
            res.y += r.y;
        }

        return res;
    }
}


namespace Common
{
    using UnityEngine;

    public class PathSegment : PathProps
    {
        public Vector2 segment;
        public float step;
        public float count;
        float dx;
        float dy;

        public bool Finished { get { return count >= 100; } }

        public virtual void Reset()
        {
            count = 0;
            // Each call moves step/100 of the segment and adds step to count: segment (50,0) with
            // step 10 gives (5,0) ten times. If step doesn't divide 100, the last call overshoots;
            // step 30 finishes after four calls, covering 120%.
            dx = segment.x / 100 * step;
            dy = segment.y / 100 * step;
        }

        public virtual Vector2 GetNextStep()
        {
            count += step;
            return new Vector2(dx, dy);
        }
    }

    public class PathSegmentContainer : PathProps
    {
        public PathSegment[] segments;
        int count = 0;
        public bool loop = true;
        public int firstMoveSleepSegmentsCount = 0;

        public virtual void Reset()
        {
            // The first Reset starts at segment 0. Any later Reset, such as a loop restart, skips
            // the first firstMoveSleepSegmentsCount segments.
            count = count > 0 ? firstMoveSleepSegmentsCount : 0;
            foreach (var segment in segments)
            {
                segment.Reset();
            }
        }

        public virtual Vector2 GetNextStep()
        {
            if (segments == null)
            {
                return Defines.Vector2Zero;
            }

            if (count >= segments.Length)
            {
                if (loop)
                {
                    Reset();
                }
                else
                {
                    return Defines.Vector2Zero;
                }
            }
            var r = segments[count].GetNextStep();
            if (segments[count].Finished)
            {
                count++;
            }
            return r;
        }

    }
}
