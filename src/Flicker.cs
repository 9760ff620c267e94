/*
 * Makes a sprite or UI text blink while Enabled, staying visible for OnSeconds and hidden for
 * OffSeconds in turn. When Enabled is false the target is forced back on, and a positive
 * AutoDisableTimeLength turns Enabled off that many seconds after it was last set true. Setting
 * Enabled raises EnabledChanged every time, whatever the value.
 */
using System;
using Commons;
using UnityEngine;
using UnityEngine.UI;

public class Flicker : MonoBehaviour
{
    readonly TimeTracker flickerTracker = new TimeTracker();
    readonly TimeTracker enabledTracker = new TimeTracker();
    SpriteRenderer sr;
    public float AutoDisableTimeLength;
    public System.EventHandler EnabledChanged;

    public float OffSeconds = 0.1f;
    public float OnSeconds = 0.5f;
    Text txt;
    public bool isEnabled;

    public bool Enabled
    {
        get { return isEnabled; }
        set
        {
            isEnabled = value;
            if (value)
            {
                // Setting true restarts the auto-disable timer, even if it was already true.
                enabledTracker.Reset();
            }
            if (EnabledChanged != null)
            {
                EnabledChanged(this, System.EventArgs.Empty);
            }
        }
    }

    // Use this for initialization
    private void Start()
    {
        sr = GetComponent<SpriteRenderer>();
        if (sr == null)
        {
            txt = GetComponent<Text>();
        }
    }

    // Update is called once per frame
    private void Update()
    {
        if (!Enabled)
        {
            // Leaves the target visible when blinking stops, even if it was hidden mid-blink.
            EnsureRenderEnabled();
            return;
        }
        if (Enabled && AutoDisableTimeLength > 0)
        {
            if (enabledTracker.TotalSeconds > AutoDisableTimeLength)
            {
                Enabled = false;
                EnsureRenderEnabled();
            }
        }

        var changeState = false;
        // With OnSeconds 0.5 and OffSeconds 0.1 the target is shown for half a second, then hidden
        // for a tenth, each span measured from the last toggle.
        var renderEnabled = sr != null ? sr.enabled : txt.enabled;
        if (renderEnabled && flickerTracker.TotalSeconds >= OnSeconds)
        {
            changeState = true;
        }
        else if (!renderEnabled && flickerTracker.TotalSeconds >= OffSeconds)
        {
            changeState = true;
        }
        if (changeState) //reset
        {
            flickerTracker.Reset();
            if (sr != null)
            {
                sr.enabled = !sr.enabled;
            }
            else
            {
                txt.enabled = !txt.enabled;
            }
        }
    }

    private void EnsureRenderEnabled()
    {
        if (sr != null)
        {
            if (!sr.enabled) sr.enabled = true;
        }
        else
        {
            if (!txt.enabled)
                txt.enabled = true;
        }
    }
}
