using System;
using System.Collections.Generic;
using Rendania.Model;

namespace Rendania.Services
{
    /// <summary>
    /// Remote storage of verifiable objects. The DynamoDB access is not written yet: every call
    /// throws NotImplementedException; loading succeeds.
    /// </summary>
    public class DatabaseService : Service, IDatabaseService
    {
        public void Post<T>(T toUpdate, Action onSuccess, Action<Exception> onFailure) where T : class, IVerifiable
        {
            throw new NotImplementedException("DatabaseService.Post");
        }

        public void Get<T>(string id, Action<T> onSuccess, Action<Exception> onFailure) where T : class, IVerifiable
        {
            throw new NotImplementedException("DatabaseService.Get");
        }

        public void Query<T>(string id, int limit, Action<List<T>> onScucess, Action<Exception> onFailure) where T : class, IVerifiable
        {
            throw new NotImplementedException("DatabaseService.Query");
        }
    }
}
