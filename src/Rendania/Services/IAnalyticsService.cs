/*
 * Reports menu and restart presses and the game outcome for analytics.
 */
namespace Rendania.Services
{
    public interface IAnalyticsService : IService
    {
        void MenuPushed();

        void RestartPushed();

        void AnalyzeGameResult(bool playerWon);
    }
}
