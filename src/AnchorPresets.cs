/// <summary>
/// Ten anchor choices: nine grid positions from TopLeft to BottomRight, plus BottomStretch.
/// </summary>
public enum AnchorPresets : int
{
    TopLeft,
    TopCenter,
    TopRight,
	
    MiddleLeft,
    MiddleCenter,
    MiddleRight,
	
    BottomLeft,
    BottonCenter,
    BottomRight,
    BottomStretch
}
