using UnityEngine;

namespace Commons
{
    /// <summary>
    /// Converts screen moves into world distances for the main camera; the last one created is
    /// Instance.
    /// </summary>
    public class CameraHelper
    {
        public static CameraHelper Instance { get; private set; }

        public CameraHelper()
        {
            Instance = this;
        }

        public Vector3 GetWorldDelta(Vector2 pixels)
        {
            return Camera.main.ScreenToWorldPoint(pixels) - Camera.main.ScreenToWorldPoint(Vector3.zero);
        }
    }
}
