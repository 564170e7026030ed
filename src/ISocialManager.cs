using System;
using UnityEngine.SocialPlatforms;

/// <summary>
/// Achievements and leaderboards of the signed-in social service; SocialBase is the common base.
/// </summary>
public interface ISocialManager
{
	string ErrorMessage { get; }

	void Friends(int index, int count, Action<IUserProfile[]> friendsCallBack);
	void IncreaseMulti(int multiCount);
	void IncreaseHero(int heroCount);
	void SetAchievementCount(SocialConst.AchievementType type, long count);
	void CheckAchievements();
	void Leaderboards(SocialConst.LeaderBoardType type, long score);
	void ShowAchievements();
	void ShowLeaderboard();
}
