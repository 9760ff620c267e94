/*
 * Fades a sprite, UI image or UI text by stepping its colour's alpha a fixed amount per frame
 * while Active, and offers static helpers that set or step alpha on other objects. Start looks for
 * a SpriteRenderer, then an Image, then a Text, and Update steps only the first one found.
 */
using UnityEngine;
using UnityEngine.UI;

namespace Commons.Effects
{
	public class AlphaChanger : MonoBehaviour {

	    private SpriteRenderer sr;
        private Image img;
        private Text txt;
		public bool Active = true;
		/// <summary>
		/// Negative steps fade out and positive ones fade in; the default removes 0.01 alpha per
		/// frame.
		/// </summary>
		public float Step = -0.01f;
		// Use this for initialization
		void Start () {
		    sr = GetComponent<SpriteRenderer>();
            if (sr == null)
            {
                img = GetComponent<Image>();
            }
		    if (sr == null && img == null)
		    {
		        txt = GetComponent<Text>();
		    }
        
		}

		// Update is called once per frame
		void Update () {
			if (Active)
			{

			    if (sr != null)
			    {
			        ChangeAlpha(sr, Step);
			    }else if(img != null){
			        ChangeAlpha(img, Step);
			    }else if(txt != null){
			        ChangeAlpha(txt, Step);
			    }
				
			}
		
		}

		public void SetAlpha(float amount)
		{
            // Looks the SpriteRenderer up again, so the method works even when called before Start
            // has run.
            if (sr == null)
            {
                sr = GetComponent<SpriteRenderer>();
            }
			if (sr == null)
			{
				// Image or Text, as Start picks when there is no SpriteRenderer.
				var graphic = GetComponent<Graphic>();
				var clr = graphic.color;
				clr.a = amount;
				graphic.color = clr;
				return;
			}
			sr.SetAlpha(amount);
		}

		public static void SetAlpha(Transform obj, float amount)
		{
		    var sr = obj.GetComponent<SpriteRenderer>();
			sr.SetAlpha(amount);	
		}

		public static void SetAlpha(MonoBehaviour obj, float amount)
		{
			var sr = obj.GetComponent<SpriteRenderer>();
			sr.SetAlpha(amount);	
		}

        public static void ChangeAlpha(SpriteRenderer sr, float step = 0.01f)
        {
            var clr = sr.color;

            // The bound is checked before the step is added, so alpha can pass the range by less
            // than one step: 0.995 plus 0.01 gives 1.005, and later calls leave it there.
            if ((step < 0 && clr.a > 0) || (step > 0 && clr.a < 1))
            {
                clr.a = clr.a + step;
            }
            sr.color = clr;
        }

        public static void ChangeAlpha(Image sr, float step = 0.01f)
        {
            var clr = sr.color;

            if ((step < 0 && clr.a > 0) || (step > 0 && clr.a < 1))
            {
                clr.a = clr.a + step;
            }
            sr.color = clr;
        }

        public static void ChangeAlpha(Text sr, float step = 0.01f)
        {
            var clr = sr.color;

            if ((step < 0 && clr.a > 0) || (step > 0 && clr.a < 1))
            {
                clr.a = clr.a + step;
            }
            sr.color = clr;
        }
	}


}
