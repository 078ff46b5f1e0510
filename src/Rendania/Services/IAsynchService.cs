/*
 * Schedules an Action after a float delay; StopExecution takes the same Action reference.
 */
using System;
using UnityEngine;

namespace Rendania.Services
{
    public interface IAsynchService : IService
    {
        void ExecuteAfter(Action toExecute, float delay);

        void StopExecution(Action toStop);
    }
}
