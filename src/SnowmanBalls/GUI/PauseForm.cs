/*
 * Pause screen that fully pauses the engine and allows going back. Hiding it reapplies the
 * dynamic-backgrounds setting to the snow and clouds objects. It also offers loading the next
 * level and opening the settings form.
 */
using UnityEngine;
using UnityEngine.UI;
using SnowmanBalls.Common;
using Common.GUI;

namespace SnowmanBalls.GUI
{
	public class PauseForm:PauseBaseForm 
	{
		int playNextLevelInvisibleCounter;
		GameObject snow, clouds;
		public PauseForm()
		{

		}

		void Awake()
		{
			allowGoBack=true;
			FullEnginePause=true;
			OnAwake();
		}

		// Use this for initialization
		void Start()
		{
			SetTitle("GamePaused");
		}

		// Update is called once per frame
		void Update() 
		{
			base.OnUpdate();
		}

		public override void Hide()
		{
			base.Hide();
			// Kept once found: GameObject.Find returns only active objects.
			if (snow == null) snow = GameObject.Find("snow");
			if (clouds == null) clouds = GameObject.Find("clouds");
			snow.SetActive(Assets.Scripts.GameSettings.Instance.UseDynamicBackgrounds);
			clouds.SetActive(Assets.Scripts.GameSettings.Instance.UseDynamicBackgrounds);
		
		}

		public void PlayNextLevel()
		{
			// This calls base.Hide directly, which skips this class's snow and clouds handling,
			// before the next level loads.
			base.Hide();
			Commons.ApplicationService.Instance.LoadNextLevel();
		}

		public void OnPlayNextLevelInvisible()
		{
			playNextLevelInvisibleCounter++;
			// Only the third call finishes the level and hides the form. For example, the fourth
			// call makes the counter 4, so it does nothing.
			if (playNextLevelInvisibleCounter==3)
			{
				Forms.Instance.LevelFinished();
				Hide();
			}
		}


		public void Settings()
		{
			Debug.Log("Settings!!");
			Forms.Instance.Settings();
		}

	}
}
