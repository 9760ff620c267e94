using Commons;
using Common.GUI;
using UnityEngine;
using UnityEngine.UI;

namespace SnowmanBalls.Common
{
    /// <summary>
    /// A form that can pause the game while it is shown and that the back key can close.
    /// </summary>
    public class PauseBaseForm : BaseForm
    {
        public bool allowGoBack;
        public bool FullEnginePause;

        /// <summary>
        /// Not a Unity message: the subclass calls it from its Awake.
        /// </summary>
        public void OnAwake()
        {
            gameObject.SetActive(false);
        }

        public void SetTitle(string title)
        {
            transform.Find("title").GetComponent<Text>().text = title;
        }

        /// <summary>
        /// Called each frame by the subclass; Escape is Android's back key.
        /// </summary>
        public void OnUpdate()
        {
            if (allowGoBack && gameObject.activeSelf && Input.GetKeyDown(KeyCode.Escape))
            {
                Hide();
            }
        }

        public override void Show()
        {
            base.Show();
            if (FullEnginePause)
            {
                SetPaused(true);
            }
        }

        public override void Hide()
        {
            base.Hide();
            if (FullEnginePause)
            {
                SetPaused(false);
            }
        }

        void SetPaused(bool paused)
        {
            ApplicationService.Instance.GamePaused = paused;
            Time.timeScale = paused ? 0f : 1f;
        }
    }
}
