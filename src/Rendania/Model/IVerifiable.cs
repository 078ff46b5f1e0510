/*
 * Identified records that decide whether they may replace a given existing record.
 */
using UnityEngine;

namespace Rendania.Model
{
    public interface IVerifiable
    {
        string Id { get;  }
        
        bool IsValid(IVerifiable toReplace);
    }
}
