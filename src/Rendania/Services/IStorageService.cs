/*
 * Declares uploading text content as a named file into a named bucket.
 */
namespace Rendania.Services {
    public interface IStorageService : IService {
        void PostObject(string content, string fileName, string bucketName);
    }
}
