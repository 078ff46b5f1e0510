/// <summary>
/// Keys of the values kept through PrefsService.
/// </summary>
public static class Prefs
{
    public const string FrameRate = "FrameRate";
    public const string MusicDisabled = "MusicDisabled";
    public const string SoundDisabled = "SoundDisabled";
    public const string LastRace = "LastRace";
    public const string TutorialEnabled = "TutorialEnabled";
}
