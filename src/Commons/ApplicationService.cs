/*
 * Keeps game-wide state on one static Instance: the pause flag, debug and progress objects, and
 * loading of the scene whose build index follows the active one.
 */
using UnityEngine.SceneManagement;

namespace Commons
{
    /// <summary>
    /// Game-wide state, there from its first use.
    /// </summary>
    public class ApplicationService
    {
        public static readonly ApplicationService Instance = new ApplicationService();

        public bool GamePaused;
        public DebugSettings DebugSettings = new DebugSettings();
        public GameProgress GameProgress = new GameProgress();

        public void LoadNextLevel()
        {
            SceneManager.LoadScene(SceneManager.GetActiveScene().buildIndex + 1);
        }
    }

    public class DebugSettings
    {
    }

    public class GameProgress
    {
    }
}
