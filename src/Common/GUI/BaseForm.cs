using UnityEngine;

namespace Common.GUI
{
    /// <summary>
    /// A form is shown and hidden by activating its object.
    /// </summary>
    public class BaseForm : MonoBehaviour
    {
        public virtual void Show()
        {
            gameObject.SetActive(true);
        }

        public virtual void Hide()
        {
            gameObject.SetActive(false);
        }
    }
}
