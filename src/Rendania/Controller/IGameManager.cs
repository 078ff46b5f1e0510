/*
 * The same three lifecycle hooks that IService also declares: map ready, game start and game end.
 */
namespace Rendania.Controller
{
    public interface IGameManager
    {
        void OnMapReady();

        void OnGameStart();

        void OnGameEnd();

    }
}
