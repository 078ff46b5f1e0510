namespace Rendania.Services
{
    /// <summary>
    /// Error reporting service; no implementation is needed yet.
    /// </summary>
    public interface IErrorHandlerService : IService
    {
    }
}
