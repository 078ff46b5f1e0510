/// <summary>
/// Keys for localised texts. Each field holds its own name as its value and is passed to a GetText
/// lookup. The result popups use the Single and HotSeat keys, and the HotSeat_PlayerWon_1 key is
/// looked up with the winner faction's name as an extra argument.
/// </summary>
public static class Texts {
	public static string ProfileScreen_SvarogDesc = "ProfileScreen_SvarogDesc";
	public static string ProfileScreen_NyjaDesc = "ProfileScreen_NyjaDesc";
	public static string ProfileScreen_DevanaDesc = "ProfileScreen_DevanaDesc";
	public static string ProfileScreen_VelesDesc = "ProfileScreen_VelesDesc";
	public static string GameResultsPopup_Single_PlayerWon = "GameResultsPopup_Single_PlayerWon";
	public static string GameResultsPopup_Single_PlayerLost = "GameResultsPopup_Single_PlayerLost";
	public static string GameResultsPopup_HotSeat_PlayerWon_1 = "GameResultsPopup_HotSeat_PlayerWon_1";
	public static string GameResultsPopup_HotSeat_PlayerLost = "GameResultsPopup_HotSeat_PlayerLost";
	public static string InfoBanner_Single_PickCapital = "InfoBanner_Single_PickCapital";
	public static string InfoBanner_HotSeat_PickCapital_1 = "InfoBanner_HotSeat_PickCapital_1";
	public static string InfoBanner_BoostSpawn_1 = "InfoBanner_BoostSpawn_1";
	public static string PickScreen_Single_SvarogDesc = "PickScreen_Single_SvarogDesc";
	public static string PickScreen_Single_DevanaDesc = "PickScreen_Single_DevanaDesc";
	public static string PickScreen_Single_NyjaDesc = "PickScreen_Single_NyjaDesc";
	public static string PickScreen_Single_VelesDesc = "PickScreen_Single_VelesDesc";
}
