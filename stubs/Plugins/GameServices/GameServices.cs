// Stands in for the achievement service: GPGSIds (achievement ids by trophy key) and GooglePlayManager.
// Nobody is signed in, so reports and the achievements screen go nowhere.
using System.Collections.Generic;

public static class GPGSIds
{
	public static readonly Dictionary<string, string> trophyDic = MakeTrophyDic();

	private static Dictionary<string, string> MakeTrophyDic()
	{
		Dictionary<string, string> dic = new Dictionary<string, string>();
		for (int i = 1; i <= 45; i++)
		{
			dic["Trophy" + i] = "achievement_trophy" + i;
		}
		return dic;
	}
}

public static class GooglePlayManager
{
	// Nobody is signed in: no achievements screen opens.
	public static void ShowAchievement()
	{
	}
}
