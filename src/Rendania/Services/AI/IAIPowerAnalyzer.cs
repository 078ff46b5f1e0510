/*
 * Declares producing a power-use analysis for a given faction.
 */
using Rendania.AI.Actions;

namespace Rendania.Services.AI
{
    public interface IAIPowerAnalyzer {
        AIPowerAnalysis GetPowerAnalysis(Faction faction);
    }
}
