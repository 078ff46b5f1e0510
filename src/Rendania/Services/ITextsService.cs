/*
 * Looks up texts by key, optionally with string insertions.
 */
namespace Rendania.Services {
    public interface ITextsService : IService{
        string GetText(string key);
        string GetText(string key, params string[] insertions);
    }
}
