using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Threading.Tasks;
using Amazon.DynamoDBv2;
using Amazon.DynamoDBv2.DataModel;
using Amazon.DynamoDBv2.DocumentModel;
using Rendania.Model;
using UniRx;

namespace Rendania.Services
{
    /// <summary>
    /// Remote storage of verifiable objects in DynamoDB at the address from GAME_DYNAMODB_URL
    /// (default the local stand-in), signed with the Cognito credentials. The requests run off the
    /// main thread; their callbacks are queued and run on the main thread on the next update.
    /// </summary>
    public class DatabaseService : Service, IDatabaseService
    {
        private const string UrlVariable = "GAME_DYNAMODB_URL";
        private const string DefaultUrl = "http://127.0.0.1:8000";

        private readonly ConcurrentQueue<Action> callbacks = new ConcurrentQueue<Action>();
        private IDisposable updates;
        private IDynamoDBContext context;

        private IDynamoDBContext Context
        {
            get
            {
                if (context == null)
                {
                    var url = Environment.GetEnvironmentVariable(UrlVariable);
                    // No retries and a short timeout, so an unreachable server fails fast.
                    var config = new AmazonDynamoDBConfig
                    {
                        ServiceURL = string.IsNullOrEmpty(url) ? DefaultUrl : url,
                        AuthenticationRegion = Services.CognitoService.Region.SystemName,
                        MaxErrorRetry = 0,
                        Timeout = TimeSpan.FromSeconds(5)
                    };
                    var client = new AmazonDynamoDBClient(Services.CognitoService.Credentials, config);
                    context = new DynamoDBContextBuilder()
                        .WithDynamoDBClient(() => client)
                        .ConfigureContext(c => c.DisableFetchingTableMetadata = true)
                        .Build();
                }
                return context;
            }
        }

        public override void Load(Action callback)
        {
            updates = Services.RXService.EveryUpdate().Subscribe(_ => RunCallbacks());
            base.Load(callback);
        }

        public override void OnDestroy()
        {
            updates?.Dispose();
            context?.Dispose();
            context = null;
        }

        /// <summary>
        /// Saves only when toUpdate.IsValid(stored) allows it, else fails with UpdateVerificationException.
        /// </summary>
        public void Post<T>(T toUpdate, Action onSuccess, Action<Exception> onFailure) where T : class, IVerifiable
        {
            Run(async db =>
            {
                var stored = await db.LoadAsync<T>(toUpdate.Id);
                if (!toUpdate.IsValid(stored))
                    throw new UpdateVerificationException();
                await db.SaveAsync(toUpdate);
                return true;
            }, _ => onSuccess?.Invoke(), onFailure);
        }

        /// <summary>
        /// Null when nothing is stored under the id.
        /// </summary>
        public void Get<T>(string id, Action<T> onSuccess, Action<Exception> onFailure) where T : class, IVerifiable
        {
            Run(db => db.LoadAsync<T>(id), onSuccess, onFailure);
        }

        public void Query<T>(string id, int limit, Action<List<T>> onSuccess, Action<Exception> onFailure) where T : class, IVerifiable
        {
            var query = new QueryOperationConfig { Filter = new QueryFilter("Id", QueryOperator.Equal, id), Limit = limit };
            Run(db => db.FromQueryAsync<T>(query).GetNextSetAsync(), onSuccess, onFailure);
        }

        /// <summary>
        /// The context is made on the calling (main) thread, the work runs on the thread pool, and its
        /// outcome is queued for the main thread (a failure to make the context too).
        /// </summary>
        private void Run<TResult>(Func<IDynamoDBContext, Task<TResult>> work, Action<TResult> onSuccess, Action<Exception> onFailure)
        {
            IDynamoDBContext db;
            try
            {
                db = Context;
            }
            catch (Exception e)
            {
                callbacks.Enqueue(() => onFailure?.Invoke(e));
                return;
            }
            Task.Run(() => work(db)).ContinueWith(task => callbacks.Enqueue(() =>
            {
                if (task.Status == TaskStatus.RanToCompletion)
                    onSuccess?.Invoke(task.Result);
                else
                    onFailure?.Invoke(task.Exception?.GetBaseException() ?? new TaskCanceledException(task));
            }));
        }

        private void RunCallbacks()
        {
            while (callbacks.TryDequeue(out var callback))
                callback();
        }
    }
}
