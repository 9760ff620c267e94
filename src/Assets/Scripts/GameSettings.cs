/*
 * Holds one shared set of settings, dynamic backgrounds on and Normal difficulty by default,
 * through Instance.
 */
namespace Assets.Scripts
{
    public class GameSettings
    {
        public enum Difficulty
        {
            Easy = 0,
            Normal = 1
        }

        public static readonly GameSettings Instance = new GameSettings();

        public bool UseDynamicBackgrounds = true;
        public Difficulty DifficultyLevel = Difficulty.Normal;
    }
}
