/*
 * Two per-frame transform effects: Rotator spins its object about z by a fixed angle each frame,
 * and Scaler grows or shrinks the local x and y scale in one of three modes. Both change by a
 * fixed amount per frame, so their speed follows the frame rate.
 */
using UnityEngine;

namespace Commons.Effects
{
    public class Rotator : MonoBehaviour {
        public float rotStep = 10f;
        // Use this for initialization
        void Start () {
        
        }
    
        // Update is called once per frame
        void Update () {
            transform.Rotate(0f,0f, rotStep);
        }
    }


    public class Scaler : MonoBehaviour
    {
        public enum ScaleType
        {
            FlipFlop,
            Up,
            Down
        } 

        private float currentChange;
        public ScaleType scaleType;

        public float minScaleDown;
        public float step = 0.005f;
        public float maxFlipFlopChange = 0.1f;
        public float maxScaleUp = 1f;
        

        // Use this for initialization
        void Start()
        {
            
        }

        // Update is called once per frame
        void Update()
        {
            var scale = transform.localScale;

            if (scaleType == ScaleType.FlipFlop)
            {
                {
                    scale.x = scale.x + step;
                    scale.y = scale.y + step;

                    // currentChange tracks the net growth: with step 0.005 and maxFlipFlopChange
                    // 0.1 the scale grows for about 20 frames, step changes sign, and it shrinks
                    // for about 20 frames back to where it began before turning again.
                    currentChange = currentChange + step;
                    if (currentChange >= maxFlipFlopChange)
                    {
                        step = step * -1f;
                    }

                    if (currentChange <= 0)
                    {
                        step = step * -1f;
                    }
                }
            }
            else
            {
                // Up and Down share one step value, with factor giving its sign; each axis stops
                // on its own once it reaches maxScaleUp or minScaleDown, checked before the step
                // is added.
                var factor = scaleType == ScaleType.Up ? 1 : -1;
                
                if ((scaleType == ScaleType.Up && scale.x < maxScaleUp) ||
                    (scaleType == ScaleType.Down && scale.x > minScaleDown))
                {
                    scale.x += factor * step;
                }

                if ((scaleType == ScaleType.Up && scale.y < maxScaleUp) ||
                    (scaleType == ScaleType.Down && scale.y > minScaleDown))
                {
                    scale.y +=  factor * step;
                }
                
           }

            transform.localScale = scale;
        }
    }
}
