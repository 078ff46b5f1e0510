/*
 * Time contract: frame delta, current DateTime, a long Time value, and conversions between
 * milliseconds and DateTime.
 */
using System;

namespace Rendania.Services {
    public interface ITimeService : IService
    {
        float DeltaTime { get; }
        DateTime DateTime { get;  }
        long Time { get; }

        long DateTimeToMs(DateTime d);
        DateTime MsToDateTime(long ms);
    }
}
