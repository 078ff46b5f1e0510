/*
 * Loads the menu or the game; IController declares the same two methods.
 */
namespace Rendania.Controller
{
    public interface ISceneLoader
    {
        void ShowMenu();
        
        void ShowGame();
    }
}
