using Rendania.View;
using Rendania.View.Popups;
using UnityEngine.UI;

/// <summary>
/// The game scene's canvas. It registers itself as the controller's GameCanvas on Awake and holds
/// the parts services reach through it.
/// </summary>
public class GameScreen : HexMB
{
    public InfoBanner infoBanner;
    public DirectoryPopup directoryPopup;
    public GoalsPopup goalsPopup;
    public RacesPowerButton powerButton;
    public InputBlocker inputBlocker;
    public Button menuButton;

    private void Awake()
    {
        Controller.GameCanvas = this;
        AddButtonEvent(menuButton, ShowGameMenu);
    }

    public void GameStarted()
    {
        powerButton.Setup();
    }

    /// <summary>
    /// Also reached after the game scene is gone (StopGame from the menu), when there is nothing
    /// left to clean.
    /// </summary>
    public void GameEnded()
    {
        if (Destroyed)
            return;

        powerButton.ClearState();
        infoBanner.Hide();
    }

    private void ShowGameMenu()
    {
        PopupsService.ShowGameMenu();
    }
}
