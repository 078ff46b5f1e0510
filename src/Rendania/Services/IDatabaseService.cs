/*
 * Asynchronous record store for IVerifiable classes: Post, Get by id, and Query by id with a
 * limit. Each call reports through success and failure callbacks instead of returning a value.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using Rendania.Model;
using TMPro;
using UniRx;
using UnityEngine;

namespace Rendania.Services
{
    public interface IDatabaseService : IService
    {
        void Post<T>(T toUpdate, Action onSuccess, Action<Exception> onFailure) where T : class, IVerifiable;

        void Get<T>(string id, Action<T> onSuccess, Action<Exception> onFailure) where T : class, IVerifiable;

        void Query<T>(string id, int limit, Action<List<T>> onSuccess, Action<Exception> onFailure) where T : class, IVerifiable;
    }
}
