namespace Rendania.Services
{
    /// <summary>
    /// Loads a set of services and reports when all of them are ready.
    /// </summary>
    public interface IServicesLoader
    {
    }
}
