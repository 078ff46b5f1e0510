/*
 * Exposes a readable and writable flag for enabling tutorials.
 */
namespace Rendania.Services {
    public interface ITutorialsService : IService {
        bool TutorialEnabled {get;set;}
    }
}
