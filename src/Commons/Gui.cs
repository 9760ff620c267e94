using UnityEngine;

namespace Commons
{
    public static class Gui
    {
        /// <summary>
        /// The screen aspect, width over height, that the forms are laid out for.
        /// </summary>
        public const float ReferenceAspect = 16f / 9f;

        /// <summary>
        /// Shrinks a form on a screen narrower than the reference, so that it still fits.
        /// </summary>
        public static void RescaleTransform(Transform form)
        {
            var aspect = (float)Screen.width / Screen.height;
            if (aspect < ReferenceAspect)
            {
                form.localScale = form.localScale * (aspect / ReferenceAspect);
            }
        }
    }
}
