/*
 * Measures elapsed wall-clock seconds minus paused time. Update must be called regularly: it notes
 * when ApplicationService reports a pause and, on resume, adds that pause's length to
 * pausedSeconds. A pause still running is not subtracted from TotalSeconds yet.
 */
namespace Commons
{
    using System;

    using UnityEngine;

    public class TimeTracker
    {
        public double TotalSeconds => (DateTime.Now - this.start).TotalSeconds - this.pausedSeconds;

        private double pausedSeconds = 0;

        private DateTime start = DateTime.Now;

        /// <summary>
        /// DateTime.MinValue marks "not paused".
        /// </summary>
        private DateTime pauseStart = DateTime.MinValue;

        private void Start()
        {
        }

        public void Update()
        {
            if (ApplicationService.Instance.GamePaused)
            {
                if (this.pauseStart == DateTime.MinValue)
                {
                    this.pauseStart = DateTime.Now;
                }
            }
            else
            {
                if (this.pauseStart != DateTime.MinValue)
                {
                    this.pausedSeconds += (DateTime.Now - this.pauseStart).TotalSeconds;
                    this.pauseStart = DateTime.MinValue;
                }
            }
        }

        public void Reset()
        {
            this.start = DateTime.Now;
            this.pausedSeconds = 0;
            if (this.pauseStart != DateTime.MinValue)
            {
                // If a pause is running, it restarts at the new start, so time paused before Reset
                // isn't counted again.
                this.pauseStart = this.start;
            }
        }
    }
}
