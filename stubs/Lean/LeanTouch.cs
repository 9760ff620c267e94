// Small replacement for the Lean touch-input package, not the package: one finger, read from the
// mouse through Input in Update, with only the members that the scripts under src/ call.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace Lean
{
    public class LeanFinger
    {
        public Vector2 ScreenPosition;
    }

    public class LeanTouch : MonoBehaviour
    {
        public static LeanTouch Instance;
        public static readonly List<LeanFinger> Fingers = new List<LeanFinger>();
        public static event Action<LeanFinger> OnFingerDown;
        public static event Action<LeanFinger> OnFingerUp;
        public static event Action<Vector2> OnDrag;

        void Awake()
        {
            Instance = this;
            Fingers.Clear();
        }

        void Update()
        {
            Vector2 position = Input.mousePosition;
            var held = Fingers.Count > 0;
            if (Input.GetMouseButton(0) && !held)
            {
                var finger = new LeanFinger { ScreenPosition = position };
                Fingers.Add(finger);
                OnFingerDown?.Invoke(finger);
            }
            else if (Input.GetMouseButton(0))
            {
                var delta = position - Fingers[0].ScreenPosition;
                Fingers[0].ScreenPosition = position;
                if (delta.x != 0 || delta.y != 0)
                {
                    OnDrag?.Invoke(delta);
                }
            }
            else if (held)
            {
                Fingers[0].ScreenPosition = position;
                OnFingerUp?.Invoke(Fingers[0]);
                Fingers.Clear();
            }
        }
    }
}
