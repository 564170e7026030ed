/*
 * Forwards the Unity Start and application-quit events to GL.Inst, and each frame turns an Escape
 * press into a single back action. That action is the first that applies of: closing the newest
 * popup, leaving the current battle scene, or closing the building menu. If none applies, it shows
 * the bottom ad banner and a quit confirmation. The answer to that confirmation comes back through
 * QuitGameCallBack.
 */
using System;
using UnityEngine;

[AddComponentMenu("Project/Global/GameStarter")]
public class GameStarter : MonoBehaviour
{
	private void Start()
	{
		GL.Inst.Start();
	}

	private void Update()
	{
		CheckEscapeKey();
	}

	private void OnApplicationQuit()
	{
		GL.Inst.OnApplicationQuit();
	}

	private void CheckEscapeKey()
	{
		if (Input.GetKeyDown(KeyCode.Escape))
		{
			// Popups come first: each Escape press closes only the last one and ends the handling.
			if (GL.Inst.PopupMgr.HasPopup())
			{
				GL.Inst.PopupMgr.CloseLastPopup();
				return;
			}
			if (GL.Inst.SceneMgr.CurrSceneType == GLEnum.SceneType.BattleFieldScene)
			{
				BattleFieldScene battleFieldScene = GL.Inst.SceneMgr.CurrScene as BattleFieldScene;
				BattleLogInfoData battleLogInfoData = DM.Inst.BattleLogInfoData;
				// Leaving the battle needs both a successful scene cast and existing battle log
				// data; otherwise the press falls through to the quit prompt.
				if (battleFieldScene != null && battleLogInfoData != null)
				{
					// Time.timeScale is global, so normal speed is restored before the next scene
					// launches.
					Time.timeScale = 1f;
					battleFieldScene.LaunchNextScene(battleLogInfoData.NextSceneType, true);
					return;
				}
				GL.Inst.GoogleADMgr.ShowBottomBanner();
				GL.Inst.ShowConfirmPopup(GLEnum.MessageStringType.QuitGameConfirmTitle, GLEnum.MessageStringType.QuitGameConfirmMessage, new Action<bool>(QuitGameCallBack));
				return;
			}
			else if (GL.Inst.SceneMgr.CurrSceneType == GLEnum.SceneType.BattleScene)
			{
				BattleScene battleScene = GL.Inst.SceneMgr.CurrScene as BattleScene;
				BattleLogInfoData battleLogInfoData2 = DM.Inst.BattleLogInfoData;
				if (battleScene != null && battleLogInfoData2 != null)
				{
					Time.timeScale = 1f;
					// A battle entered from the battle field goes back there instead of to the
					// logged next scene.
					if (GL.Inst.SceneMgr.PrevSceneType == GLEnum.SceneType.BattleFieldScene)
					{
						battleScene.LaunchNextScene(GLEnum.SceneType.BattleFieldScene, true);
						return;
					}
					battleScene.LaunchNextScene(battleLogInfoData2.NextSceneType, true);
					return;
				}
				else
				{
					GL.Inst.GoogleADMgr.ShowBottomBanner();
					GL.Inst.ShowConfirmPopup(GLEnum.MessageStringType.QuitGameConfirmTitle, GLEnum.MessageStringType.QuitGameConfirmMessage, new Action<bool>(QuitGameCallBack));
					return;
				}
			}
			else
			{
				// IsInit is checked first so MainUIManager.Inst is not read before it is set up.
				if (MainUIManager.IsInit && MainUIManager.Inst.BuildingMenuUI.CanHideMenu())
				{
					MainUIManager.Inst.BuildingMenuUI.CloseMenu();
					return;
				}
				GL.Inst.GoogleADMgr.ShowBottomBanner();
				GL.Inst.ShowConfirmPopup(GLEnum.MessageStringType.QuitGameConfirmTitle, GLEnum.MessageStringType.QuitGameConfirmMessage, new Action<bool>(QuitGameCallBack));
			}
		}
	}

	private void CheckMenuKey()
	{
		if (Input.GetKeyUp(KeyCode.Menu))
		{
			DM.Inst.ConfigData.BGMOn = !DM.Inst.ConfigData.BGMOn;
			DM.Inst.ConfigData.EFMOn = !DM.Inst.ConfigData.EFMOn;
			GL.Inst.SoundMgr.UpdateSoundState();
		}
	}

	private void CheckNumKey()
	{
		if (Input.GetKeyUp(KeyCode.Alpha1))
		{
			Time.timeScale = 1f;
		}
		if (Input.GetKeyUp(KeyCode.Alpha2))
		{
			Time.timeScale = 0.5f;
		}
		if (Input.GetKeyUp(KeyCode.Alpha3))
		{
			Time.timeScale = 2f;
		}
		if (Input.GetKeyUp(KeyCode.Alpha4))
		{
			Time.timeScale = 3f;
		}
		if (Input.GetKeyUp(KeyCode.Alpha0))
		{
			Time.timeScale = 0f;
		}
	}

	private void QuitGameCallBack(bool quit)
	{
		GL.Inst.GoogleADMgr.HideBottomBanner();
		// On a cancel, only the banner shown with the prompt is hidden and the game keeps running.
		if (quit)
		{
			GL.Inst.ApplicationExit();
		}
	}
}
