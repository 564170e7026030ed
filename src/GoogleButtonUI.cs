/*
 * Wires three social buttons in Awake: video capture, leaderboard and achievements. Each button
 * plays the normal button sound first. Video capture works only when the account's social manager
 * is a GoogleSocial and does nothing otherwise. Leaderboard and achievements call the general
 * SocialMgr.
 */
using UnityEngine;

[AddComponentMenu("Project/Scenes/MainUI/GoogleButtonUI")]
public class GoogleButtonUI : MonoBehaviour 
{
	GameObject m_VideoCaptureBtnObj = null;
    GameObject m_LeaderBoardBtnObj = null;
    GameObject m_AchievementsBtnObj = null;

	GoogleSocial m_GoogleSocial = null;
	
	void Awake()
	{
		// The as-cast gives null when the social manager is of another type, and the capture click
		// checks for that.
		m_GoogleSocial = GL.Inst.AccountMgr.SocialMgr as GoogleSocial;
		FindGameObjects();
		InitScripts();
	}

	void FindGameObjects()
	{
        m_VideoCaptureBtnObj = transform.Find("VideoCapture").gameObject;
        m_LeaderBoardBtnObj = transform.Find("LeaderBoard").gameObject;
        m_AchievementsBtnObj = transform.Find("Achievements").gameObject;
	}

	void InitScripts()
    {
        GL.Inst.InstallButtonMsg(m_VideoCaptureBtnObj, gameObject, "OnVideoCaptureBtnClick");
		GL.Inst.InstallButtonMsg(m_LeaderBoardBtnObj, gameObject, "OnLeaderBoardBtnClick");
		GL.Inst.InstallButtonMsg(m_AchievementsBtnObj, gameObject, "OnAchievementsBtnClick");
    }

	void OnVideoCaptureBtnClick()
	{
		GL.Inst.SoundMgr.PlayGlobalSound(GLEnum.SoundPlayType.OneShot, GLEnum.GlobalSound.EFM_ButtonNormal);
        // With a non-Google social manager, the click only plays the sound.
        if ( m_GoogleSocial != null )
            m_GoogleSocial.CaptureVideo();
	}

    void OnLeaderBoardBtnClick()
    {
		GL.Inst.SoundMgr.PlayGlobalSound(GLEnum.SoundPlayType.OneShot, GLEnum.GlobalSound.EFM_ButtonNormal);
		GL.Inst.AccountMgr.SocialMgr.ShowLeaderboard();
    }

	void OnAchievementsBtnClick()
    {
		GL.Inst.SoundMgr.PlayGlobalSound(GLEnum.SoundPlayType.OneShot, GLEnum.GlobalSound.EFM_ButtonNormal);
		GL.Inst.AccountMgr.SocialMgr.ShowAchievements();
    }
}
