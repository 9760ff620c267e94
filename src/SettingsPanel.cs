/*
 * Binds three toggles under the Other and Difficulty children to GameSettings.Instance. Load
 * copies the dynamic-backgrounds flag and the difficulty into the toggles, and Save writes them
 * back. The toggles are looked up once and then kept.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

public class SettingsPanel: MonoBehaviour
{
	Toggle useDynamicBackgrounds;
	Toggle difficultyNormal;
	Toggle difficultyEasy;
	public SettingsPanel()
	{

	}

	// Use this for initialization
	void Start () 
	{
		SetMembers();
		Load();
	}

	void SetMembers()
	{
		// A non-null toggle means the lookup has already been done, so the Find calls run only
		// once.
		if (useDynamicBackgrounds!=null)
			return;
		Transform otherPanel=transform.Find("Other");
		Debug.Log ("other = "+ otherPanel);
		useDynamicBackgrounds  = otherPanel.Find("useParticles")
			.GetComponent<Toggle>();

		Transform difficultyPanel=transform.Find("Difficulty");
		Debug.Log ("Difficulty = "+ difficultyPanel);
		difficultyNormal  = difficultyPanel.Find("normal")
			.GetComponent<Toggle>();
		difficultyEasy= difficultyPanel.Find("easy").GetComponent<Toggle>();
	}


	// Update is called once per frame
	void Update () 
	{
		
	}

	public void Load()
	{
		try
		{
			// SettingsForm.Show can call Load before this object's Start has run, so the toggles
			// may still need finding here.
			if (useDynamicBackgrounds==null)
			{
				SetMembers();
			}
			useDynamicBackgrounds.isOn=Assets.Scripts.GameSettings.Instance.UseDynamicBackgrounds;
			// Any level other than Normal is shown as Easy, and exactly one of the two toggles
			// ends up on.
			if 
			(Assets.Scripts.GameSettings.Instance.DifficultyLevel==Assets.Scripts.GameSettings.Difficulty.Normal)
			{
				difficultyNormal.isOn=true;
				difficultyEasy.isOn=false;
			}
			else
			{
				difficultyNormal.isOn=false;
				difficultyEasy.isOn=true;
			}

			Debug.Log(" difficultyNormal.isOn = "+difficultyNormal.isOn);

		}
		catch (Exception ex)
		{
			Debug.Log(ex.Message);
		}
	}

	public void Save()
	{
		// Save has no lookup of its own, so it needs the toggles found by Start or Load first.
		Assets.Scripts.GameSettings.Instance.UseDynamicBackgrounds=useDynamicBackgrounds.isOn;
		// Only the Normal toggle is read: when it is off, Easy is stored whatever the Easy toggle
		// shows.
		Assets.Scripts.GameSettings.Instance.DifficultyLevel=
			difficultyNormal.isOn?Assets.Scripts.GameSettings.Difficulty.Normal:Assets.Scripts.GameSettings.Difficulty.Easy;
	}


}
