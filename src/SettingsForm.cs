/*
 * Wraps the settingsPanel child as a form. Showing the form loads the current game settings into
 * the panel. Hiding it saves them back and then raises OnHidden. At start it hides one button if
 * that button is found: the BackButton when used in the main menu, after rescaling, and otherwise
 * the PlayButton.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using SnowmanBalls.Common;
using Common.GUI;

public class SettingsForm: BaseForm
{
	public bool UsedInMainMenu;
	public  SettingsForm()
	{

	}

	// Use this for initialization
	void Start () 
	{
		Transform settingsPanel= this.transform.Find("settingsPanel");
		String buttonName="PlayButton";
		if (UsedInMainMenu) 
		{
			Commons.Gui.RescaleTransform(this.transform);
			buttonName="BackButton";
		}
		Transform close= settingsPanel.Find(buttonName);

		if (close!=null)
		{
			close.gameObject.SetActive(false);
		}

	}


	// Update is called once per frame
	void Update () 
	{
	
	}

	public override void Show()
	{
		SettingsPanel sp= this.transform.Find("settingsPanel").GetComponent<SettingsPanel>();
		sp.Load();
		base.Show();
	}

	public event EventHandler OnHidden;
	public override void Hide()
	{
		SettingsPanel sp= this.transform.Find("settingsPanel").GetComponent<SettingsPanel>();
		sp.Save();
		base.Hide();
		// This is raised after base.Hide, so handlers run with the form already hidden and the
		// settings already saved.
		if (OnHidden!=null)
		{
			OnHidden(this, EventArgs.Empty);
		}
	}
}
