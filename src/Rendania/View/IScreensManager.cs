/*
 * Navigation contract switching between the main menu and four game-mode screens.
 */
namespace Rendania.View {
    public interface IScreensManager {
        void ShowMenu();
        void ShowSinglePickScreen();
        void ShowHotSeatPickScreen();
        void ShowRankedScreen();
        void ShowCampaignScreen();
    }
}
