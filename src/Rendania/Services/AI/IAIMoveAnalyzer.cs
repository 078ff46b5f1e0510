/*
 * Declares analysis of a list of units that yields one AIMoveAnalysis.
 */
using System.Collections.Generic;

namespace Rendania.Services.AI {
    public interface IAIMoveAnalyzer {
        AIMoveAnalysis AnalyzeMove(List<IUnit> units);
    }
}
