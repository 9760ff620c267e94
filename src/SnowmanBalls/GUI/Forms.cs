using Common.GUI;
using UnityEngine;

namespace SnowmanBalls.GUI
{
    /// <summary>
    /// Holds the level's forms, set in the scene, and shows them on request.
    /// </summary>
    public class Forms : MonoBehaviour
    {
        public static Forms Instance;
        public BaseForm settingsForm;
        public BaseForm levelFinishedForm;

        void Awake()
        {
            Instance = this;
        }

        public void Settings()
        {
            settingsForm.Show();
        }

        public void LevelFinished()
        {
            levelFinishedForm.Show();
        }
    }
}
